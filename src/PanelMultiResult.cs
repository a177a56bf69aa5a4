/*
 * Shows the outcome of the last mini-game. The caller sets result before calling Setup. Setup
 * picks a random win or lose message, shows the single or two-player container by game mode and
 * fills each player's card, character and skin from the profile list. It plays win or lose
 * animations and voices according to the mode and result, then prints each player's last mini-game
 * points with an explicit sign.
 */
using UnityEngine;
using Structs;
using SmartLocalization;

public class PanelMultiResult : MonoBehaviour {

    public UIPanel panel;
    public UILabel labInfoResult;

    /// <summary>
    /// Must be assigned before Setup. It is hidden in the inspector, so it comes only from code.
    /// </summary>
    [HideInInspector]
    public ResultGame result;

    [Header("POSITION MULTI")]    
    public GameObject containerMulti;
    public UISprite backP1Multi;
    public UILabel labPlayer1Multi;
    public UISprite backP2Multi;
    public UILabel labPlayer2Multi;
    public Character charP1Multi;
    public Character charP2Multi;
    public UILabel labPointsP1Multi;
    public UILabel labPointsP2Multi;

    [Header("POSITION SINGLE")]
    public GameObject containerSingle;
    public UISprite backP1Single;
    public UILabel labPlayer1Single;
    public Character charP1Single;
    public UILabel labPointsP1Single;    

    public void Setup()
    {
        // Integer Random.Range excludes its maximum, so idMessage is 1 or 2, selecting message
        // keys such as "MParty_MsgWin1" or "MParty_MsgWin2".
        int idMessage = Random.Range(1, 3);
        // Only Lose picks the lose text. Every other result value, including the per-player wins,
        // gets a win message.
        if (result == ResultGame.Lose)
            labInfoResult.text = SmartLocalization.LanguageManager.Instance.GetTextValue("MParty_MsgLose" + idMessage);
        else
            labInfoResult.text = SmartLocalization.LanguageManager.Instance.GetTextValue("MParty_MsgWin" + idMessage);
        
        containerSingle.SetActive(GameManager.Instance.modeGame == ModeGame.Single);
        containerMulti.SetActive(GameManager.Instance.modeGame != ModeGame.Single);

        switch (GameManager.Instance.modeGame)
        {
            case ModeGame.Single:                
                ProfileSerializable profileP1 = GameManager.Instance.multiGameDirector.listProfilesPlayers[GameManager.Instance.multiGameDirector.idProfilePlayer1];
                backP1Single.color = profileP1.colorCard;
                labPlayer1Single.text = profileP1.Name;

                charP1Single.Setup(profileP1.idMainCharacter);
                charP1Single.ChangeSkin(profileP1.idOutfit, profileP1.idHead, profileP1.idAccesory);

                // In Single mode only Success and Lose trigger an animation and voice. Any other
                // result leaves the character as set up.
                if (result == ResultGame.Success)
                {
                    charP1Single.SetAnim("Win1", false, 0f);
                    AudioManager.Instance.soundController.PsCharVoice(profileP1.idMainCharacter, true);
                }
                else if (result == ResultGame.Lose)
                {
                    charP1Single.SetAnim("Loose1", false, 0f);
                    AudioManager.Instance.soundController.PsCharVoice(profileP1.idMainCharacter, false);
                }

                // Zero and positive values get a leading "+" while negatives already carry "-": 0
                // shows "+0", 7 shows "+7" and -3 shows "-3".
                if (profileP1.lastMinigamePoints >= 0)
                    labPointsP1Single.text = "+" + profileP1.lastMinigamePoints;
                else
                    labPointsP1Single.text = profileP1.lastMinigamePoints.ToString();

                break;

            case ModeGame.Cooperative:
            case ModeGame.Versus:
                profileP1 = GameManager.Instance.multiGameDirector.listProfilesPlayers[GameManager.Instance.multiGameDirector.idProfilePlayer1];
                ProfileSerializable profileP2 = GameManager.Instance.multiGameDirector.listProfilesPlayers[GameManager.Instance.multiGameDirector.idProfilePlayer2];

                backP1Multi.color = profileP1.colorCard;                
                labPlayer1Multi.text = profileP1.Name;

                backP2Multi.color = profileP2.colorCard;
                labPlayer2Multi.text = profileP2.Name;

                charP1Multi.Setup(profileP1.idMainCharacter);
                charP1Multi.ChangeSkin(profileP1.idOutfit, profileP1.idHead, profileP1.idAccesory);
                charP2Multi.Setup(profileP2.idMainCharacter);
                charP2Multi.ChangeSkin(profileP2.idOutfit, profileP2.idHead, profileP2.idAccesory);

                //Animaciones de resultado para los dos jugadores

                if ((GameManager.Instance.modeGame == ModeGame.Cooperative && result == ResultGame.Success) || ((GameManager.Instance.modeGame == ModeGame.Versus) && result == ResultGame.WinPlayer1))
                {
                    // P1 wins when co-op succeeds or Versus reports WinPlayer1, and loses on a
                    // co-op Lose or on Versus WinPlayer2. Any other combination leaves P1 without
                    // a result animation or voice.
                    charP1Multi.SetAnim("Win1", false, 0f);
                    AudioManager.Instance.soundController.PsCharVoice(profileP1.idMainCharacter, true);
                }
                else if ((GameManager.Instance.modeGame == ModeGame.Cooperative && result == ResultGame.Lose) || ((GameManager.Instance.modeGame == ModeGame.Versus) && result == ResultGame.WinPlayer2))
                {
                    charP1Multi.SetAnim("Loose1", false, 0f);
                    AudioManager.Instance.soundController.PsCharVoice(profileP1.idMainCharacter, false);
                }

                // P2 mirrors P1: it shares the co-op outcome, but in Versus it wins on WinPlayer2
                // and loses on WinPlayer1, so exactly one Versus player wins for these two result
                // values.
                if ((GameManager.Instance.modeGame == ModeGame.Cooperative && result == ResultGame.Success) || ((GameManager.Instance.modeGame == ModeGame.Versus) && result == ResultGame.WinPlayer2))
                {
                    charP2Multi.SetAnim("Win1", false, 0f);
                    AudioManager.Instance.soundController.PsCharVoice(profileP2.idMainCharacter, true);
                }
                else if ((GameManager.Instance.modeGame == ModeGame.Cooperative && result == ResultGame.Lose) || ((GameManager.Instance.modeGame == ModeGame.Versus) && result == ResultGame.WinPlayer1))
                {
                    charP2Multi.SetAnim("Loose1", false, 0f);
                    AudioManager.Instance.soundController.PsCharVoice(profileP2.idMainCharacter, false);
                }

                // Same signing rule as the single card, applied to each player separately.
                if (profileP1.lastMinigamePoints >= 0)
                    labPointsP1Multi.text = "+" + profileP1.lastMinigamePoints;
                else
                    labPointsP1Multi.text = profileP1.lastMinigamePoints.ToString();

                if (profileP2.lastMinigamePoints >= 0)
                    labPointsP2Multi.text = "+" + profileP2.lastMinigamePoints;
                else
                    labPointsP2Multi.text = profileP2.lastMinigamePoints.ToString();
                break;
        }
    }
}
