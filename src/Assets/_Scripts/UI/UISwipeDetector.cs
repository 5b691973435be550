/*
 * Detects a rightward drag on this object's collider by raycasting from the main camera on each
 * frame the primary mouse button is held, and comparing the hit x with the x where the drag first
 * touched the collider.
 */
using UnityEngine; 

public class UISwipeDetector : MonoBehaviour
{
    public delegate void OnSwipeRight();
    OnSwipeRight m_onSwipeRight = null;

    bool m_swiping = false;
    /// <summary>
    /// World-space x of the first hit on this collider during the current press.
    /// </summary>
    float m_enterSwipingX = 0f;

    public void SetOnSwipeRightDelegate(OnSwipeRight onSwipeRight)
    {
        m_onSwipeRight = onSwipeRight;
    }

    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit = new RaycastHit();
            // Frames where the ray hits nothing leave the swipe state and start point as they are.
            if (Physics.Raycast(ray, out hit) == true)
            {
                // If hit swipe layer
                if (hit.collider == this.collider)
                {
                    if (m_swiping == false)
                    {
                        m_swiping = true;
                        m_enterSwipingX = hit.point.x;
                    }
                    // Check how far user swiped
                    else if (hit.point.x - m_enterSwipingX > 0f)
                    {
                        // Any rightward move counts, with no minimum: e.g. start x 1.0 and a later
                        // hit at 1.01 fires, and it fires again on every later frame that is still
                        // right of the start.
                        if (m_onSwipeRight != null)
                            m_onSwipeRight();
                    }
                }
                // Not hit swipe layer
                else
                {
                    // Sliding onto another collider ends the swipe; coming back starts a new one
                    // from the new x.
                    if (m_swiping == true)
                    {
                        m_swiping = false;
                    }
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
            if (m_swiping == true)
            {
                m_swiping = false;
            }
        
    }
}
