/*
 * Initial clamps the view into the range from minus to plus campExtant and clears any move. The
 * commands set a clamped target x, and Update slides toward it at a fixed speed; on arrival it
 * hands the reached NPC its turn. Only x changes; y and z stay as they are.
 */
using UnityEngine;

// The camp view: it pans sideways, within the camp's extant, to where the player taps or to a tapped NPC,
// which then speaks or opens its menu. It also shows the player's own lines while an NPC speaks.
public class CampMover : MonoBehaviour
{
    public GameObject   m_lineBubble;
    public UILabel      m_lineLabel;

    /// <summary>
    /// World units per second; Update scales it by the frame time.
    /// </summary>
    private const float MOVE_SPEED      = 320f;

    private float       m_campExtant    = 0f;
    private float       m_targetX       = 0f;
    private bool        m_moving        = false;
    private NPC         m_targetNPC     = null;

    public void Initial(float campExtant)
    {
        m_campExtant    = campExtant;
        m_moving        = false;
        m_targetNPC     = null;

        Vector3 pos     = transform.position;
        pos.x           = Mathf.Clamp(pos.x, -m_campExtant, m_campExtant);
        transform.position = pos;

        HideLine();
    }

    public void CommandMoveToLocalPosition(Vector3 point)
    {
        m_targetNPC     = null;
        // A tap on the ground drops any NPC target, so the view stops there without the NPC
        // reacting.
        MoveTo(point.x);
    }

    public void CommandMoveToNPC(NPC npc)
    {
        ParticleKeeper.ShowParticle(ResourcePath.TargetNPCObjectName, npc.transform.position + new Vector3(0f, 0f, -0.1f));

        m_targetNPC     = npc;
        MoveTo(npc.transform.position.x);
    }

    public void StopMove()
    {
        m_moving        = false;
        m_targetNPC     = null;
    }

    private void MoveTo(float x)
    {
        // With an extant of 500, a tap at x 700 moves the view to 500.
        m_targetX       = Mathf.Clamp(x, -m_campExtant, m_campExtant);
        m_moving        = true;
    }

    void Update()
    {
        if (m_moving)
        {
            Vector3 pos     = transform.position;
            transform.position = Vector3.MoveTowards(pos, new Vector3(m_targetX, pos.y, pos.z), MOVE_SPEED * Time.deltaTime);

            // MoveTowards returns the target itself once it is within one step, so this exact
            // compare ends the move.
            if (transform.position.x == m_targetX)
            {
                m_moving    = false;
                if (m_targetNPC != null)
                {
                    NPC npc     = m_targetNPC;
                    // This is cleared before Reached runs, so a new NPC target set during that
                    // call is kept.
                    m_targetNPC = null;
                    npc.Reached(transform.position);
                }
            }
        }
    }

    public void DisplayLine(string line)
    {
        m_lineLabel.text = line;
        m_lineBubble.SetActive(true);
    }

    public void HideLine()
    {
        m_lineBubble.SetActive(false);
    }
}
