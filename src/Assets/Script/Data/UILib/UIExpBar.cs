/*
 * Shows a level label and a bar whose horizontal scale is the fraction of experience earned toward
 * the next level, using GameDef's level tables. Set reports whether the level changed since the
 * last call. The cache starts at 0, so a first call at level 0 returns false.
 */
using UnityEngine;

public class UIExpBar : MonoBehaviour {
    public tk2dSprite m_bar;
    public UILabel m_lvText;

    private int m_levelCache;
    private int m_totalExp;

    public void Show(int totalExp) {
        gameObject.SetActive(true);

        Set(totalExp);
    }

    public bool Set(float totalExp) {
        m_totalExp = (int)totalExp;

        int curLevel = GameDef.CurrentLevelByExp((int)totalExp);
        // The level from GameDef is zero-based here, so level 0 shows as Lv1.
        m_lvText.text = "Lv" + (curLevel + 1).ToString();
        if(curLevel >= 29) {
            m_bar.scale = new Vector3(1.0f, 1.0f, 1.0f);
        } else {
            float percentage = (totalExp - GameDef.RequireTotalExpForLevel(curLevel))/(GameDef.RequireTotalExpForLevel(curLevel + 1) - GameDef.RequireTotalExpForLevel(curLevel));
            m_bar.scale = new Vector3(percentage, 1.0f, 1.0f);
        }

        if(curLevel != m_levelCache) {
            m_levelCache = curLevel;
            return true;
        }

        return false;
    }

    public void Hide() {
        gameObject.SetActive(false);
    }

    public int TotalExp() {
        return m_totalExp;
    }
}
