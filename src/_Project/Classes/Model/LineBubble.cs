using UnityEngine;

/// <summary>
/// A unit's speech bubble: shows a line over the unit for a while.
/// With a fixed bound it slides sideways to stay inside the arena.
/// </summary>
public class LineBubble : MonoBehaviour
{
    public GameObject m_bubbleBody;
    public UILabel m_lineLabel;
    public float m_halfWidth = 60.0f;

    private Vector3 m_defaultLocalPos = Vector3.zero;
    private bool m_useFixedBound;
    private float m_minBound;
    private float m_maxBound;

    void Awake()
    {
        m_bubbleBody.SetActive(false);
    }

    public void SetDefaultLocalPos(Vector3 localPos)
    {
        m_defaultLocalPos = localPos;
        transform.localPosition = localPos;
    }

    public void SetFixedBound(float minBound, float maxBound)
    {
        m_useFixedBound = true;
        m_minBound = minBound;
        m_maxBound = maxBound;
    }

    // unitX: the unit's x in the arena
    public void UpdateFixPosition(float unitX)
    {
        if (m_useFixedBound) {
            float shift = 0.0f;
            if (unitX - m_halfWidth < m_minBound) {
                shift = m_minBound - (unitX - m_halfWidth);
            } else if (unitX + m_halfWidth > m_maxBound) {
                shift = m_maxBound - (unitX + m_halfWidth);
            }
            transform.localPosition = m_defaultLocalPos + new Vector3(shift, 0.0f, 0.0f);
        }
    }

    public void DisplayLine(string line, float duration)
    {
        m_lineLabel.text = line;
        m_bubbleBody.SetActive(true);
        CancelInvoke("HideLine");
        Invoke("HideLine", duration);
    }

    private void HideLine()
    {
        m_bubbleBody.SetActive(false);
    }
}
