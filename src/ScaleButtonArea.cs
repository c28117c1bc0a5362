/*
 * Works like the scale pop but on the RectTransform size. Start records the rect's width and
 * height as the rest size. A pointer down grows sizeDelta until the width reaches 1.1 times that
 * rest width, then eases it back to the rest size; with no click it keeps easing there.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ScaleButtonArea : MonoBehaviour, IPointerDownHandler {
    bool clickState;
    Vector2 area;
    float speed = 10;

    public void OnPointerDown(PointerEventData eventData) {
        clickState = true;
    }
    // Use this for initialization
    void Start() {
        // area is measured only once, so later layout changes to this rect do not update the rest
        // size.
        area = new Vector2(GetComponent<RectTransform>().rect.width, GetComponent<RectTransform>().rect.height);
    }

    // Update is called once per frame
    void Update() {
        if (clickState) {
            if (GetComponent<RectTransform>().rect.width < area.x * 1.1f) {
                // The target is 1.1 times the current sizeDelta, so the growth compounds frame by
                // frame until the width test above fails.
                GetComponent<RectTransform>().sizeDelta = Vector2.Lerp(GetComponent<RectTransform>().sizeDelta, GetComponent<RectTransform>().sizeDelta * 1.1f, Time.deltaTime * speed);
            } else {
                GetComponent<RectTransform>().sizeDelta = Vector2.Lerp(GetComponent<RectTransform>().sizeDelta, area, Time.deltaTime * speed);
                // Clearing the flag after one frame here hands the return to the else branch,
                // which keeps easing toward area.
                clickState = false;
            }
        } else {
            GetComponent<RectTransform>().sizeDelta = Vector2.Lerp(GetComponent<RectTransform>().sizeDelta, area, Time.deltaTime * speed);
        }
    }
}
