/*
 * Shows a yellow turn banner while PlayersBackground is active. Each frame it reads the static
 * PointsControl.trick and gameOver flags. After a delay it slides the text from y -500 to the
 * centre and fades it in. On a trick it names the player who just played as the loser and then
 * sets gameOver. Otherwise it copies the player into nowPlayer, moves count on to the next player
 * (cycling 1 to SetData.setData2), resets itself and hides PlayersBackground, which lets
 * PointsControl accept clicks again.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerTextMove : MonoBehaviour {
    public GameObject PlayersBackground;
    /// <summary>
    /// Starting at 5 rather than 0 lets the first showing skip the 3.5 second wait.
    /// </summary>
    private float timer = 5f;
    private float timer1 = 0f;
    private int count = 1;
    private RectTransform textRect;
    private Text text;
    private float a;
    public Text nowPlayer;

    // Use this for initialization
    void Start() {
        textRect = GetComponent<RectTransform>();
        text = GetComponent<Text>();
        a = 0f;
        text.color = new Color(1,1,0, a);
        text.text = "Player" + count.ToString();
    }

    // Update is called once per frame
    void Update() {
        if (PlayersBackground != null && !PointsControl.gameOver) {
            if (PointsControl.trick) {
                // count has already moved past the player who just played, so count-1 names them;
                // when count is 1 it wraps to setData2+1, e.g. with 2 players count 1 becomes 3
                // and the text reads "Player2 loses".
                if (count - 1 == 0) {
                    count = SetData.setData2 + 1;
                }
                text.text = "Player" + (count-1).ToString() + "\nloses";
            } else {
                text.text = "Player" + count.ToString() + "'s\nturn";
            }
            timer += Time.deltaTime;
            if (timer > 3.5f) {
                textRect.localPosition = Vector2.Lerp(textRect.localPosition, Vector2.zero, Time.deltaTime * 10f);
                // Alpha follows height: y -500 gives 0, y -250 gives 0.5, y 0 gives 1.
                a = (textRect.localPosition.y + 500) / 500;
                text.color = new Color(1, 1, 0, a);
                // Lerp only approaches zero, so a -10 threshold is used to decide the slide has
                // arrived.
                if (textRect.localPosition.y > -10f) {
                    timer1 += Time.deltaTime;
                    if (timer1 > 1.5f) {
                        if (PointsControl.trick) {
                            PointsControl.gameOver = true;
                        } else {
                            nowPlayer.text = "Player" + count.ToString();
                            textRect.localPosition = new Vector2(0, -500);
                            a = 0f;
                            text.color = new Color(1, 1, 0, a);
                            timer = 0f;
                            timer1 = 0f;
                            count++;
                            if (count > SetData.setData2) {
                                count = 1;
                            }
                            // Deactivating the background ends this branch until PointsControl
                            // shows it again after the next sword.
                            PlayersBackground.SetActive(false);
                        }
                    }
                }
            }
        }
    }
}
