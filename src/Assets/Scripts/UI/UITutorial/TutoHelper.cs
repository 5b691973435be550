using UnityEngine;

// Shows a tutorial the first time its point is reached: the prefab Tutorial<num> holds the script Tutorial<num>
// (a TutorialInterface), which pauses the game until its continue button is pressed.
public static class TutoHelper
{
    // Says whether the tutorial was shown (false when it was shown before or there is no such tutorial).
    public static bool CheckAndRunTutorial(int tutoNum)
    {
        SaveTrunk save = SLWiz.GetSave();
        // An already-shown tutorial, or a number with no Tutorial<num> type, returns false and
        // saves nothing. tutoNum must be a valid index into m_tutorialFlags.
        if (save.m_tutorialFlags[tutoNum] || System.Type.GetType("Tutorial" + tutoNum.ToString()) == null)
        {
            return false;
        }

        // The flag is saved before the prefab is created, so this tutorial is never shown twice.
        save.m_tutorialFlags[tutoNum] = true;
        save.SaveTutorialProgress();

        Object.Instantiate(Resources.Load(ResourcePath.TutorialObject + tutoNum.ToString()));

        Debug.Log("[Tutorial] " + tutoNum.ToString());
        return true;
    }
}
