/*
 * Runs a five-second countdown each time the object is enabled. It shows whole seconds and a
 * shrinking fill, reveals the skip button for the last three seconds, and sets the static overNow
 * flag at zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountDown : MonoBehaviour {

    float time = 5;
    public GameObject SkipButton;
    Text m_Text;
    Image m_Image;
    public static bool overNow;
    public static bool stop;
    // Use this for initialization
    void OnEnable() {
        m_Text = GetComponentInChildren<Text>();
        m_Image = transform.GetChild(1).GetComponent<Image>();
        time = 5;
    }

    // Update is called once per frame
    void Update() {
        // While the shared stop flag is set, the timer is frozen.
        if (stop)
        {
            return;
        }
        time -= Time.deltaTime;
        // The cast truncates, so 4.7 seconds shows as 4.
        m_Text.text = string.Empty + (int)time;
        m_Image.fillAmount = (time / 5f);
        SkipButton.SetActive(time <= 3);
        if (time <= 0)
        {
            overNow = true;
        }
    }
}
