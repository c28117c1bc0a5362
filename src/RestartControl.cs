/*
 * Hides both restart buttons and their labels at start. Once PointsControl.gameOver is set, it
 * fades them in white, with alpha a rising by 10 per second, about 0.1 s to full. The buttons stay
 * visible but unclickable until a passes 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class RestartControl : MonoBehaviour {
    public Image reButtonImage, restartButtonImage;
    public Text reButtonText, restartButtonText;
    public Button reButton, restartButton;
    float a;

    void Start() {
        reButtonImage.enabled = false;
        reButtonText.enabled = false;
        restartButtonImage.enabled = false;
        restartButtonText.enabled = false;
        // Disabling only the Button components means a shown button ignores clicks until this code
        // enables them.
        reButton.enabled = false;
        restartButton.enabled = false;
    }

    void Update() {
        if (PointsControl.gameOver) {
            a += Time.deltaTime * 10;
            reButtonImage.enabled = true;
            reButtonText.enabled = true;
            restartButtonImage.enabled = true;
            restartButtonText.enabled = true;
            reButtonImage.color = new Color(1, 1, 1, a);
            reButtonText.color = new Color(1, 1, 1, a);
            restartButtonImage.color = new Color(1, 1, 1, a);
            restartButtonText.color = new Color(1, 1, 1, a);
            if (a > 1) {
                reButton.enabled = true;
                restartButton.enabled = true;
            }
        }
    }
}
