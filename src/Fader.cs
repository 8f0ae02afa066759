using UnityEngine;
using UnityEngine.UI;

public class Fader : MonoBehaviour {
    public Image mImage;
    public Text mText;

    public float time;

    // Start is called before the first frame update
    void Start() {
        // Starts a one-second fade to transparent, once.
        if (mImage != null) mImage.CrossFadeAlpha(0f, 1f, false);
        if (mText != null) mText.CrossFadeAlpha(0f, 1f, false);
    }

    // Update is called once per frame
    void Update() {
        // Only the achievement pop-up is removed, two seconds after it appears.
        if (this.gameObject.name == "Achievement Notification") {
            time += Time.deltaTime;
            if (time >= 2f) Destroy(this.gameObject);
        }
    }
}
