/*
 * Handles picking a point and resolving the sword push. A left click on a "Point"-tagged object is
 * accepted only when the game canvas is on, the restart canvas is off, PlayersBackground is hidden
 * and no sword UI is open. The click turns the point red, stores it in targetPoint, shows its
 * sword and opens the sword scrollbar at 0. When the scrollbar reaches 1, it copies the point's
 * trick into the static trick and retags the point. It then shows judgment and PlayersBackground,
 * which TextMove and PlayerTextMove read.
 */
using UnityEngine;
using UnityEngine.UI;

public class PointsControl : MonoBehaviour {
    public Canvas gameCanvas;
    public Canvas restartCanvas;
    public GameObject swordRect;
    public GameObject judgment;
    public GameObject PlayersBackground;
    public Scrollbar swordScrollbar;
    /// <summary>
    /// Stays -1 until assigned; each Point compares its number against it.
    /// </summary>
    public static int trickPointNumber = -1;
    public static GameObject targetPoint;
    public static bool trick;
    public static bool gameOver;

    // Use this for initialization
    void Start() {
        swordRect.SetActive(false);
        judgment.SetActive(false);
    }

    // Update is called once per frame
    void Update() {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit rayHit;
        if (Physics.Raycast(ray, out rayHit)) {
            // While PlayersBackground is active the turn banner is still running, so clicks are
            // ignored.
            if (Input.GetMouseButtonDown(0) && gameCanvas.enabled && !PlayersBackground.activeSelf) {
                if (!restartCanvas.enabled) {
                    //刀を刺していないポイントにruするしかかれる
                    if (rayHit.transform.tag == "Point" && !swordRect.activeSelf) {
                        //ポイントを赤くする
                        rayHit.transform.GetComponent<SpriteRenderer>().color = Color.red;
                        //刀が刺さっているポイントを指定する
                        targetPoint = rayHit.transform.gameObject;

                        rayHit.transform.GetComponent<Point>().swordState = true;
                        rayHit.transform.GetComponent<Point>().sword.GetComponent<MeshRenderer>().enabled = true;

                        swordRect.SetActive(true);
                        //スクロールを0に初期化
                        swordScrollbar.value = 0;
                    }
                }
            }
        }
        // The exact test against 1 fires only when the scrollbar is pushed fully to its end.
        if (swordScrollbar.value == 1) {
            trick = targetPoint.GetComponent<Point>().trick;
            if (trick) {
                targetPoint.tag = "TrickPoint";
                targetPoint.GetComponent<Point>().swordState = false;
                swordRect.SetActive(false);
                judgment.SetActive(true);
                PlayersBackground.SetActive(true);
                // Resetting to 0 stops this branch from running again on the next frame.
                swordScrollbar.value = 0;
            } else {
                targetPoint.tag = "SafePoint";
                targetPoint.GetComponent<Point>().swordState = false;
                swordRect.SetActive(false);
                judgment.SetActive(true);
                PlayersBackground.SetActive(true);
                swordScrollbar.value = 0;
            }
        }
    }
}
