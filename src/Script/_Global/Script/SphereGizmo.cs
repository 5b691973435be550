/*
 * In the editor, draws a wire sphere of the chosen colour and radius at the object's position to
 * mark it in the scene view.
 */
using UnityEngine;

public class SphereGizmo : MonoBehaviour
{
    public Color m_gizmoColor   = Color.red;
    public float m_gizmoRadius  = 2.0f;

    void OnDrawGizmos()
    {
        Gizmos.color = m_gizmoColor;
        Gizmos.DrawWireSphere( transform.position + new Vector3(0, 0, 0), m_gizmoRadius );
    }
}
