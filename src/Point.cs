/*
 * Holds one point and its sword. The point becomes the trick point when its number matches
 * PointsControl.trickPointNumber. While swordState is set, the sword sits at startPos when the
 * scrollbar is 0 and at endPos when it is 1, with a linear blend between them.
 */
using UnityEngine;
using UnityEngine.UI;

public class Point : MonoBehaviour {
    public bool trick;  //trueならそこにやばい刺激物がある
    public bool swordState;
    public int number;
    public GameObject sword;
    public Scrollbar swordValue;
    public Vector3 startPos; //刀が動かないよう初期位置を保存
    public Vector3 endPos;

    // Use this for initialization
    void Start() {
        swordState = false;
        sword.GetComponent<MeshRenderer>().enabled = false;
        sword.transform.localPosition = startPos;
    }

    // Update is called once per frame
    void Update() {
        if (number == PointsControl.trickPointNumber) {
            // trick is only ever set to true here, never cleared.
            trick = true;
        }
        //刀が差されたら
        if (swordState) {
            sword.transform.localPosition = startPos - (startPos-endPos) * swordValue.value;
        }
    }
}
