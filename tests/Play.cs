// What the tests share: a start of the game past its tutorials, and the screen.
using UnityEngine;

public static class Play
{
    /// <summary>Saves every tutorial as done, as a player who has finished them would have it.</summary>
    public static void FinishTutorials()
    {
        PlayerPrefs.SetInt("CURRENT_TUTORIAL_PHASE", (int)TutorialDirector.TutorialPhase.CanPlay);
        PlayerPrefs.SetInt("CURRENT_TUTORIAL_GEMS_PHASE", (int)TutorialDirector.TutorialGemsPhase.Finished);
        PlayerPrefs.SetInt("CURRENT_TUTORIAL_ACHIEV_PHASE", (int)TutorialDirector.TutorialAchievPhase.Finished);
        PlayerPrefs.SetInt("CURRENT_TUTORIAL_ACC_PHASE", (int)TutorialDirector.TutorialAccPhase.Finished);
        PlayerPrefs.SetInt("CURRENT_TUTORIAL_MEDIUM_PHASE", (int)TutorialDirector.TutorialMediumPhase.Finished);
    }

    /// <summary>Starts the game with the tutorials done and runs it to the main menu.</summary>
    public static void Start()
    {
        FinishTutorials();
        Host.Boot();
    }
}
