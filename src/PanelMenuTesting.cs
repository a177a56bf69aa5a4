/*
 * Debug panel that launches a chosen minigame directly and sets the difficulty level, 1 to 5, held
 * in GameManager. Picking single-player mode preloads the minigame and delays starting the
 * one-player system until the curtain transition is half done, using a one-shot
 * OnFinishHalfTransition handler. Any other mode opens the multiplayer panel instead.
 * OnDisableDebug clears the stored debug flag and reloads the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PanelMenuTesting : MonoBehaviour
{

    public UIPanel panel;

    private void Start()
    {
        // Difficulty is reset to 1 each time the panel starts.
        GameManager.Instance.currentDifficultyLevel = 1;
    }

    void Start1P()
    {
        // The handler unsubscribes itself first, so each subscription made in OnSetMiniGame fires
        // it only once.
        EventsManager.OnFinishHalfTransition -= Start1P;
        GameManager.Instance.menuDirector.ActiveBackgroundMenu(false);
        GameManager.Instance.gameDirector.Start1PlayerSystem();
    }

    public void OnSetMiniGame(int id, Structs.ModeGame modegame)
    {
        AudioManager.Instance.musicController.PMIngame(true);
        GameManager.Instance.idTestMiniGame = id;
        GameManager.Instance.modeGameDebug = modegame;
        // The selected mode is stored as both the debug mode and the live game mode.
        GameManager.Instance.modeGame = modegame;
        if (modegame == Structs.ModeGame.Single)
        {
            UtilsSHP.LoadListOrdered(out GameManager.Instance.gameDirector.listMiniGamesOrdered, GameManager.Instance.gameDirector.listMiniGames);
            GameManager.Instance.gameDirector.PreloadMinigame();
            EventsManager.OnFinishHalfTransition += Start1P;
            TransitionManager.Instance.ShowTranstion(panel, GameManager.Instance.gameDirector.panelGameScene.panel, TransitionManager.TypeTransition.Curtain, 0);
        } else
        {
            GameManager.Instance.menuDirector.panelMultiplayer.Setup();
            GameManager.Instance.menuDirector.ActiveBackgroundMenu(false);
            TransitionManager.Instance.ShowTranstion(panel, GameManager.Instance.menuDirector.panelMultiplayer.panel, TransitionManager.TypeTransition.SlideNormal, 0);
        }
    }

    public void OnDif1()
    {
        GameManager.Instance.currentDifficultyLevel = 1;
    }

    public void OnDif2()
    {
        GameManager.Instance.currentDifficultyLevel = 2;
    }

    public void OnDif3()
    {
        GameManager.Instance.currentDifficultyLevel = 3;
    }

    public void OnDif4()
    {
        GameManager.Instance.currentDifficultyLevel = 4;
    }

    public void OnDif5()
    {
        GameManager.Instance.currentDifficultyLevel = 5;
    }

    public void OnDisableDebug()
    {
        PlayerPrefsX.SetBool("IS_DEBUG", false);
        GameManager.Instance.DebugGame = false;
        // Reloading the active scene restarts it with the debug flag now false.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
