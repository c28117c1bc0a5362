/*
 * Shows the verdict while judgment is active: "Out!!" in red when PointsControl.trick is set,
 * otherwise "Safe" in blue. After 2 s it slides the text up from -500 to the centre, fading in
 * with height. It holds for about 1 s, then resets the text to the bottom, transparent, and
 * deactivates judgment, which ends this sequence.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextMove : MonoBehaviour {
    public GameObject judgment;
    float timer=0, timer1 = 0;
    RectTransform textRect;
    Text text;
    Color color;
    float a;

    // Use this for initialization
    void Start() {
        textRect = GetComponent<RectTransform>();
        text = GetComponent<Text>();
        color = Color.white;
        a = 0f;
        color.a = a;
        text.color = color;
    }

    // Update is called once per frame
    void Update() {
        if (judgment.activeSelf) {
            timer += Time.deltaTime;
            if (PointsControl.trick) {
                text.text = "Out!!";
                // color is rebuilt every frame with full alpha, but it is only applied after 2 s,
                // so the text stays transparent until then.
                color = Color.red;
            } else {
                text.text = "Safe";
                color = Color.blue;
            }
            if (timer > 2f) {
                textRect.localPosition = Vector2.Lerp(textRect.localPosition, Vector2.zero, Time.deltaTime * 10f);
                // Alpha tracks height: y -500 gives 0, y -250 gives 0.5, y 0 gives 1.
                a = (textRect.localPosition.y + 500) / 500;
                color.a = a;
                text.color = color;
                if (textRect.localPosition.y > -10f) {
                    timer1 += Time.deltaTime;
                    if (timer1 > 1f) {
                        textRect.localPosition = new Vector2(0, -500);
                        color = Color.white;
                        a = 0f;
                        color.a = a;
                        // The reset colour has alpha 0, so the next showing starts invisible
                        // whatever its hue.
                        text.color = new Color(0, 0, 1, a);
                        timer = 0f;
                        timer1 = 0f;
                        judgment.SetActive(false);
                    }

                }
            }
        }
    }
}
