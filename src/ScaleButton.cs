/*
 * Gives a UI element a press pop. A pointer down sets clickState, and Update then grows localScale
 * until x reaches 1.1. After that it clears the flag and eases the scale back to 1, which is also
 * what it does every frame with no click.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ScaleButton : MonoBehaviour, IPointerDownHandler {
    bool clickState;
    float speed = 10;

    public void OnPointerDown(PointerEventData eventData) {
        clickState = true;
    }

    void Update() {
        if (clickState) {
            if (transform.localScale.x < 1.1f) {
                // The target is 1.1 times the current scale, so growth compounds each frame until
                // the threshold is crossed.
                transform.localScale = Vector2.Lerp(transform.localScale, transform.localScale * 1.1f, Time.deltaTime * speed);
            } else {
                transform.localScale = Vector2.Lerp(transform.localScale, Vector2.one, Time.deltaTime * speed);
                clickState = false;
            }
        } else {
            transform.localScale = Vector2.Lerp(transform.localScale, Vector2.one, Time.deltaTime *speed);
        }
    }
}
