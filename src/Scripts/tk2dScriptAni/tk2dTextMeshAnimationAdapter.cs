/*
 * Keeps the attached text mesh's color and color2 equal to the public fields, which an animation
 * can key. It applies them at Start and on each fixed update where either color differs.
 */
using UnityEngine;

public class tk2dTextMeshAnimationAdapter : MonoBehaviour
{
    tk2dTextMesh text;
    public Color color = Color.white;
    public Color color2 = Color.white;

    // Use this for initialization
    void Start()
    {
        text = this.GetComponent<tk2dTextMesh>();
        if (text != null)
        {
            text.color = color;
            text.color2 = color2;
            // Commit applies the new colors to the mesh.
            text.Commit();
        }
    }

    void FixedUpdate()
    {
        if (text != null && (text.color != color || text.color2 != color2))
        {
            text.color = color;
            text.color2 = color2;
            text.Commit();
        }
    }
}
