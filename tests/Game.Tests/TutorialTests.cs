// Tutorials: TutoHelper shows each tutorial at its point once, flags it in the save, and the
// tutorial's continue button closes it.
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
    static void PressContinue()
    {
        // Presses the continue button of whichever tutorial is open, then runs 0.4 seconds so it
        // can close before the next Find.
        Find<TutorialInterface>().m_continueBtn.GetComponent<tk2dButton>().Press();
        Run(0.4f);
    }

    [Fact]
    public void TheFirstFightsTutorialsPauseTheGameOnceAndTheirButtonsLeadIntoTheFight()
    {
        SLWiz.GetSave().m_viewProgress = 1;
        Open("Play");
        Assert.True(RunUntil(() => Find<Tutorial3>() != null, 30f));
        // Waits 0.4 seconds before checking that the shown tutorial has set the time scale to
        // zero.
        Run(0.4f);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("Your team marches on its own. When enemies appear the fight begins.", Find<Tutorial3>().m_line0.text);
        PressContinue();
        Assert.NotNull(Find<Tutorial4>());
        PressContinue();
        PressContinue();
        Assert.Null(Find<TutorialInterface>());
        Assert.Equal(1f, Time.timeScale);

        Arena arena = Find<Arena>();
        Unit goblin = arena.GetPlayerUnits()[0].GetAllEnemies()[0];
        // The goblin losing HP shows that the fight began once the tutorials closed.
        Assert.True(RunUntil(() => goblin.CurrentHP() < goblin.MaxHP(), 20f));
        SLWiz.ClearCache();
        Assert.True(new[] { 3, 4, 5 }.All(n => SLWiz.GetSave().m_tutorialFlags[n]));
        // A flagged tutorial must not run again, so the call returns false.
        Assert.False(TutoHelper.CheckAndRunTutorial(3));
    }

    [Fact]
    public void EveryTutorialShowsOnceInALevelAndItsButtonClosesIt()
    {
        SLWiz.GetSave().m_viewProgress = 1;
        Open("Play");
        Assert.True(RunUntil(() => Find<Tutorial3>() != null, 30f));
        // Reads each tutorial subclass's number from its name, for example
        // "Tutorial3".Substring(8) gives 3.
        var numbers = typeof(TutorialInterface).Assembly.GetTypes().Where(type => type.IsSubclassOf(typeof(TutorialInterface)))
            .Select(type => int.Parse(type.Name.Substring(8))).OrderBy(n => n).ToList();
        foreach (int n in numbers)
        {
            // Short-circuits, so a tutorial that is already flagged is not started again.
            Assert.True(SLWiz.GetSave().m_tutorialFlags[n] || TutoHelper.CheckAndRunTutorial(n));
            Run(0.4f);
            while (Find<TutorialInterface>() != null) PressContinue();
        }
        Assert.All(numbers, n => Assert.True(SLWiz.GetSave().m_tutorialFlags[n]));
        Assert.Equal(1f, Time.timeScale);
        Assert.DoesNotContain(Debug.History, line => line.Contains("Error") || line.Contains("Exception"));
    }
}
