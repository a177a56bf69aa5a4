/*
 * Holds the two-player ready check before a mini-game starts. Setup shows both names and the
 * per-player instructions and resets both ready flags. Each player's button sets that player's
 * flag, swaps the button for a waiting marker and calls CheckReady. Once both flags are set, the
 * director's phase moves to Game.
 */
using UnityEngine;

public class PanelMultiReady : MonoBehaviour {

    public UIPanel panel;
    public UILabel labPlayer1;
    public UILabel labPlayer2;
    public UILabel labInfoP1;
    public UILabel labInfoP2;
    public GameObject buttonP1;
    public GameObject buttonP2;
    public GameObject waittingP1;
    public GameObject waittingP2;

    /// <summary>
    /// Cleared only by Setup, so Setup must run before each ready check.
    /// </summary>
    private bool p1Ready;
    private bool p2Ready;

    private void CheckReady()
    {
        if (p1Ready && p2Ready)
        {
            GameManager.Instance.multiGameDirector.phaseGame = MultiGameDirector.PhaseGame.Game;
        }
    }

    public void Setup()
    {
        p1Ready = false;
        p2Ready = false;        
        labPlayer1.text = GameManager.Instance.multiGameDirector.listProfilesPlayers[GameManager.Instance.multiGameDirector.idProfilePlayer1].Name;
        labPlayer2.text = GameManager.Instance.multiGameDirector.listProfilesPlayers[GameManager.Instance.multiGameDirector.idProfilePlayer2].Name;
        // Instruction keys are built from the current mini-game's idAnalitics plus "_Multi1" or
        // "_Multi2", so each mini-game needs both localized entries.
        labInfoP1.text = SmartLocalization.LanguageManager.Instance.GetTextValue(GameManager.Instance.multiGameDirector.currentMiniGame.idAnalitics + "_Multi1");
        labInfoP2.text = SmartLocalization.LanguageManager.Instance.GetTextValue(GameManager.Instance.multiGameDirector.currentMiniGame.idAnalitics + "_Multi2");

        buttonP1.SetActive(true);
        buttonP2.SetActive(true);

        waittingP1.SetActive(false);
        waittingP2.SetActive(false);
    }

    /// <summary>
    /// Hiding the button after the first tap keeps a player from repeating it; the phase change
    /// happens on whichever tap comes second.
    /// </summary>
    public void OnReadyP1()
    {
        p1Ready = true;
        AudioManager.Instance.soundController.PsUiTouchB();

        buttonP1.SetActive(false);
        waittingP1.SetActive(true);
        CheckReady();
    }

    public void OnReadyP2()
    {
        p2Ready = true;
        AudioManager.Instance.soundController.PsUiTouchB();

        buttonP2.SetActive(false);
        waittingP2.SetActive(true);
        CheckReady();
    }
}
