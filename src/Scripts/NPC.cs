using UnityEngine;
using System.Collections.Generic;

// A character (or a thing such as the storage or the board) standing in the camp. Once the camp view has
// reached it (CampMover), it speaks its next dialogue line by line, then opens what its act type names.
public class NPC : MonoBehaviour
{
    public Camp                     m_camp;
    public GameObject               m_tag;
    public UILabel                  m_tagLabel;
    public GameObject               m_lineBubble;
    public UILabel                  m_lineLabel;

    private string                  m_ID                = string.Empty;
    private NPCData                 m_npcData;
    private UnitDefine.UnitFacing   m_facing            = UnitDefine.UnitFacing.Any;
    private tk2dSpriteAnimator      m_bodySpriteAnimator;

    private List<NPCLine>           m_lines             = new List<NPCLine>();
    private int                     m_lineIndex         = 0;
    private int                     m_dialogueIndex     = 0;

    public void Setup(string ID, UnitDefine.UnitFacing facing)
    {
        m_ID        = ID;
        m_facing    = facing;
        m_npcData   = Hermes.GetNPCData(ID);

        GameObject bodySprite = (GameObject)GameObject.Instantiate(Resources.Load(ResourcePath.NPCAniSpritePath + m_npcData.m_aniSpriteName));
        bodySprite.name = ID;
        bodySprite.transform.parent = transform;
        bodySprite.transform.localPosition = Vector3.zero;
        m_bodySpriteAnimator = bodySprite.GetComponent<tk2dSpriteAnimator>();

        m_tagLabel.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.NPC, GameDef.UsingLanguage, ID);

        gameObject.SetActive(true);
        SetFacing(m_facing);
        HideLine();
        ShowTag();
    }

    public string ID()
    {
        return m_ID;
    }

    public void ShowTag()
    {
        m_tag.SetActive(true);
    }

    public void HideTag()
    {
        m_tag.SetActive(false);
    }

    public void ResetFacing()
    {
        SetFacing(m_facing);
    }

    // A thing set up facing Any never turns.
    private void SetFacing(UnitDefine.UnitFacing facing)
    {
        if (m_facing == UnitDefine.UnitFacing.Any)
            return;

        if (facing == UnitDefine.UnitFacing.Right)
            m_bodySpriteAnimator.Sprite.scale = new Vector3(1f, 1f, 1f);
        else if (facing == UnitDefine.UnitFacing.Left)
            m_bodySpriteAnimator.Sprite.scale = new Vector3(-1f, 1f, 1f);
    }

    // Called by the camp view when it has reached this NPC.
    public void Reached(Vector3 viewPosition)
    {
        SetFacing(viewPosition.x < transform.position.x ? UnitDefine.UnitFacing.Left : UnitDefine.UnitFacing.Right);

        // Each talk goes on with the next dialogue of the NPC
        List<List<NPCLine>> dialogues = Hermes.GetNPCLines(GameDef.UsingLanguage, m_ID);
        if (dialogues.Count > 0)
        {
            m_lines = dialogues[m_dialogueIndex % dialogues.Count];
            ++m_dialogueIndex;
        }
        else
        {
            m_lines = new List<NPCLine>();
        }

        if (m_lines.Count > 0)
        {
            m_lineIndex = 0;
            m_camp.StartPlayNPCLine(this);
            NextLine();
        }
        else
        {
            m_camp.OpenUI(m_npcData.m_actType);
        }
    }

    public void NextLine()
    {
        if (m_lineIndex < m_lines.Count)
        {
            m_camp.PlayLine(m_lines[m_lineIndex]);
            ++m_lineIndex;
        }
        else
        {
            m_camp.StopPlayNPCLine();
            m_camp.OpenUI(m_npcData.m_actType);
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
