using UnityEngine;
using UnityEngine.UI;

public class BulletTracer : MonoBehaviour {
    public Sprite filled;
    public Sprite empty;
    Image m_image;
	// Use this for initialization
	void Start () {
        m_image = GetComponent<Image>();
	}
	
	// Update is called once per frame
	void Update () {
        m_image.sprite = Fire.ammoLeft >= int.Parse(gameObject.name) ? filled : empty;
    }
}
