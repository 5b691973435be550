using UnityEngine;

// Shows a tutorial the first time its point is reached: the prefab Tutorial<num> holds the script Tutorial<num>
// (a TutorialInterface), which pauses the game until its continue button is pressed.
public static class TutoHelper
{
    // Says whether the tutorial was shown (false when it was shown before or there is no such tutorial).
    public static bool CheckAndRunTutorial(int tutoNum)
    {
        SaveTrunk save = SLWiz.GetSave();
        System.Type tutorialType = System.Type.GetType("Tutorial" + tutoNum.ToString());
        if (save.m_tutorialFlags[tutoNum] || tutorialType == null)
        {
            return false;
        }

        save.m_tutorialFlags[tutoNum] = true;
        save.SaveTutorialProgress();

        GameObject tutorialObject = Object.Instantiate(Resources.Load(ResourcePath.TutorialObject + tutoNum.ToString())) as GameObject;
        TutorialInterface tutorial = tutorialObject.GetComponent(tutorialType) as TutorialInterface;
        tutorial.m_index = tutoNum;

        // The continue button closes the tutorial.
        tk2dButton continueButton = tutorial.m_continueBtn.GetComponent<tk2dButton>();
        continueButton.targetObject = tutorialObject;
        continueButton.messageName = "Pressed";

        Debug.Log("[Tutorial] " + tutoNum.ToString());
        return true;
    }
}
