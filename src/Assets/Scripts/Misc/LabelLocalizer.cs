/*
 * Swaps the TrueType font of a UILabel on the same GameObject, when one is present.
 */
using UnityEngine;

public class LabelLocalizer : MonoBehaviour
{
    public void ApplyLocalizeFont(Font font)
    {
        UILabel label = gameObject.GetComponent<UILabel>();

        if (label != null)
        {
            label.trueTypeFont = font;
        }
    }
}
