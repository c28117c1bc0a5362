/*
 * Slides a panel between openPos and closePos and fades all child Images and Texts, following
 * whether background is enabled. Start collects the children and makes them transparent and
 * disabled. While open, it enables them and raises alpha by about 1 per second. While closed, it
 * moves the panel back and lowers alpha; once alpha is below 0 it disables them again.
 */
using UnityEngine;
using UnityEngine.UI;

public class moveList : MonoBehaviour {
    public Image background;
    public Image[] listImages;
    public Text[] listText;
    float a = 0;
    public Vector2 openPos, closePos;

    // Use this for initialization
    void Start() {
        // GetComponentsInChildren also returns components on this object itself, and these calls
        // replace whatever the arrays held before.
        listImages = GetComponentsInChildren<Image>();
        listText = GetComponentsInChildren<Text>();
        for (int i = 0; i < listImages.Length; i++) {
            listImages[i].color = new Color(1, 1, 1, 0);
            listImages[i].enabled = false;
        }
        for (int i = 0; i < listText.Length; i++) {
            listText[i].color = new Color(1, 1, 1, 0);
            listText[i].enabled = false;
        }
    }

    // Update is called once per frame
    void Update() {
        if (background.enabled) {
            // A Lerp factor of deltaTime*5 eases the panel, covering a fraction of the remaining
            // distance each frame rather than moving at a fixed speed.
            transform.localPosition = Vector2.Lerp(transform.localPosition, openPos, Time.deltaTime * 5);
            for (int i = 0; i < listImages.Length; i++) {
                listImages[i].enabled = true;
                listImages[i].color = new Color(1, 1, 1, a);
            }
            for (int i = 0; i < listText.Length; i++) {
                listText[i].enabled = true;
                listText[i].color = new Color(1, 1, 1, a);
            }
            // The check runs before the add, so a can end up just above 1 by one frame's step.
            if (a <= 1) a += 1f * Time.deltaTime;
        } else {
            transform.localPosition = Vector2.Lerp(transform.localPosition, closePos, Time.deltaTime * 5);
            for (int i = 0; i < listImages.Length; i++) {
                listImages[i].color = new Color(1, 1, 1, a);
            }
            for (int i = 0; i < listText.Length; i++) {
                listText[i].color = new Color(1, 1, 1, a);
            }
            // The check runs before the subtract, so a ends just below 0; disabling then happens
            // on the following frames while the panel stays closed.
            if (a >= 0) a -= 1f * Time.deltaTime;
            else if (a < 0) {
                for (int i = 0; i < listImages.Length; i++) {
                    listImages[i].enabled = false;
                }
                for (int i = 0; i < listText.Length; i++) {
                    listText[i].enabled = false;
                }
            }
        }
            
    }
}
