using UnityEngine;
using UnityEngine.UI;

public class CheckVideo : MonoBehaviour {

    Button m_button;
    Image m_image;
	// Use this for initialization
	void Start () {
        m_button = GetComponent<Button>();
        m_image = GetComponent<Image>();
    }
	
	// Update is called once per frame
	void Update () {
        m_button.enabled = AdCallerScript.availibleVideo;
        m_image.enabled = AdCallerScript.availibleVideo;
	}
}
