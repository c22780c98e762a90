/*
 * Turns arrow keys and horizontal touch or mouse drags into page moves on UIWorksManager. A drag
 * starts on a touch's Began phase and is measured each frame from startTouch. Once it passes 125
 * pixels the dominant axis decides, and only horizontal drags move a page. Reset then clears the
 * drag, so one gesture moves at most one page.
 */
using UnityEngine;

namespace EvnoTra
{
    public class Swipe : MonoBehaviour
    {
        bool tap;
        bool isDraging;
        Vector2 startTouch, swipeDelta;
        private void Update()
        {
            tap = false;
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                UIWorksManager.Instance.MoveLeft();
            }
            else if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                UIWorksManager.Instance.MoveRight();
            }
            #region Mobile Inputs
            // Only the first touch is followed; ending or cancelling it drops the drag.
            if (Input.touches.Length > 0)
            {
                if (Input.touches[0].phase == TouchPhase.Began)
                {
                    tap = true;
                    isDraging = true;
                    startTouch = Input.touches[0].position;
                }
                else if (Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled)
                {
                    isDraging = false;
                    Reset();
                }
            }
            #endregion
            swipeDelta = Vector2.zero;
            #region rorBugFix
            // While dragging with no touch present, the held left mouse button is measured
            // instead, against the same start point.
            if (isDraging)
            {
                if (Input.touches.Length > 0)
                    swipeDelta = Input.touches[0].position - startTouch;
                else if (Input.GetMouseButton(0))
                    swipeDelta = (Vector2)Input.mousePosition - startTouch;
            }
            #endregion
            // A drag of (-130, 40) has a magnitude of about 136 and a larger x, so it moves right.
            // A drag of (30, 140) is vertical, so the Reset below discards it without any move.
            if (swipeDelta.magnitude > 125)
            {
                float x = swipeDelta.x;
                float y = swipeDelta.y;
                if (Mathf.Abs(x) > Mathf.Abs(y))
                {
                    // Dragging leftward moves right, and dragging rightward moves left.
                    if (x < 0)
                    {
                        UIWorksManager.Instance.MoveRight();
                    }
                    else
                    {
                        UIWorksManager.Instance.MoveLeft();
                    }
                }
                Reset();
            }
        }
        void Reset()
        {
            startTouch = swipeDelta = Vector2.zero;
            isDraging = false;
        }
    }
}
