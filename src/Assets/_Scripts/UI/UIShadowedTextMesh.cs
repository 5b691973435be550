/*
 * Keeps a text mesh and its shadow copy in step: Set, SetStr, SetFont and Clear write the same
 * value to both, skip either one that is null, and commit each change right away. The last string
 * shown is cached so ShowingStr can return it without reading the meshes.
 */
using UnityEngine;

public class UIShadowedTextMesh : MonoBehaviour
{
    public tk2dTextMesh m_textBody;
    public tk2dTextMesh m_textShadow;
    /// <summary>
    /// Updated by Set, SetStr and Clear; SetFont and SetColor leave it as it is.
    /// </summary>
    string m_showingStr = string.Empty;

    public void Set(string str, tk2dFontData fontData)
    {
        if (m_textBody != null)
        {
            m_textBody.text = str;
            m_textBody.font = fontData;
            m_textBody.Commit();
        }

        if (m_textShadow != null)
        {
            m_textShadow.text = str;
            m_textShadow.font = fontData;
            m_textShadow.Commit();
        }

        m_showingStr = str;
    }

    public void SetStr(string str)
    {
        if (m_textBody != null)
        {
            m_textBody.text = str;
            m_textBody.Commit();
        }
        
        if (m_textShadow != null)
        {
            m_textShadow.text = str;
            m_textShadow.Commit();
        }

        m_showingStr = str;
    }

    public void SetFont(tk2dFontData fontData)
    {
        if (m_textBody != null)
        {
            m_textBody.font = fontData;
            m_textBody.Commit();
        }

        if (m_textShadow != null)
        {
            m_textShadow.font = fontData;
            m_textShadow.Commit();
        }
    }

    public void SetColor(Color color)
    {
        // Only the body mesh is recolored and the shadow keeps its own color; m_textBody must be
        // assigned before this is called, since it is not checked for null here.
        m_textBody.color = color; m_textBody.Commit();
    }


    public void Clear()
    {
        if (m_textBody != null)
        {
            m_textBody.text = string.Empty;
            m_textBody.Commit();
        }

        if (m_textShadow != null)
        {
            m_textShadow.text = string.Empty;
            m_textShadow.Commit();
        }

        m_showingStr = string.Empty;
    }

    public string ShowingStr()
    {
        return m_showingStr;
    }
}
