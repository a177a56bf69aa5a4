/*
 * Fills the player-introduction screen from the profiles chosen for the current party, then
 * animates it. ClearScreen uses GameManager's game mode to pick the single or two-player
 * container. It reads each player's profile by index from the director's profile list and applies
 * its card color, name, character and skin. In two-player modes it also sets the versus or co-op
 * icon and idle animations. InitAnimations must run after ClearScreen, because ClearScreen shrinks
 * both name cards to zero scale and the coroutines InitAnimations starts grow them back one after
 * the other.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Structs;

public class PanelMultiInfoPlayers : MonoBehaviour
{
    [Header("POSITION MULTI")]
    public UIPanel panel;
    public GameObject containerMulti;    
    public UISprite backP1Multi;
    public UILabel labPlayer1Multi;
    public UISprite backP2Multi;
    public UILabel labPlayer2Multi;
    public UISprite sprInfo;
    public Character charP1Multi;
    public Character charP2Multi;

    [Header("POSITION SINGLE")]
    public GameObject containerSingle;
    public UISprite backP1Single;
    public UILabel labPlayer1Single;
    public Character charP1Single;

    public void ClearScreen()
    {
        containerMulti.SetActive(GameManager.Instance.modeGame != ModeGame.Single);
        containerSingle.SetActive(GameManager.Instance.modeGame == ModeGame.Single);

        switch (GameManager.Instance.modeGame)
        {
            case ModeGame.Single:                
                // idProfilePlayer1 is used as an index into listProfilesPlayers, so it must lie
                // within that list's range or the lookup throws.
                ProfileSerializable profileP1 = GameManager.Instance.multiGameDirector.listProfilesPlayers[GameManager.Instance.multiGameDirector.idProfilePlayer1];
                backP1Single.color = profileP1.colorCard;
                labPlayer1Single.text = profileP1.Name;

                charP1Single.Setup(profileP1.idMainCharacter);
                charP1Single.ChangeSkin(profileP1.idOutfit, profileP1.idHead, profileP1.idAccesory);
                charP1Single.SetAnim("Single1", false, 0f);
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
                charP2Multi.Setup(profileP2.idMainCharacter);

                charP1Multi.ChangeSkin(profileP1.idOutfit, profileP1.idHead, profileP1.idAccesory);
                charP2Multi.ChangeSkin(profileP2.idOutfit, profileP2.idHead, profileP2.idAccesory);

                if (GameManager.Instance.modeGame == ModeGame.Versus)
                {
                    sprInfo.spriteName = "VSIcon";

                    charP1Multi.SetAnim("VSIdle", false, 0f);
                    charP2Multi.SetAnim("VSIdle", false, 0f);
                }
                else
                {
                    sprInfo.spriteName = "CoopIcon";

                    charP1Multi.SetAnim("CoopIdle", false, 0f);
                    charP2Multi.SetAnim("CoopIdle", false, 0f);
                }

                // Cards start at zero scale so ShowP1 and ShowP2 can pop them in. Without this
                // they would already be visible before InitAnimations runs.
                backP1Multi.transform.localScale = Vector3.zero;
                backP2Multi.transform.localScale = Vector3.zero;
                break;
        }
    }

    /// <summary>
    /// Only the two-player modes get an intro here. Single does nothing, so its character keeps the
    /// Single1 animation set in ClearScreen.
    /// </summary>
    public void InitAnimations()
    {
        switch (GameManager.Instance.modeGame)
        {
            case ModeGame.Single:
                break;
            case ModeGame.Cooperative:
            case ModeGame.Versus:                
                charP1Multi.gameObject.SetActive(true);
                charP2Multi.gameObject.SetActive(true);

                if (GameManager.Instance.modeGame == ModeGame.Versus)
                {
                    charP1Multi.SetAnim("VS1", false, 0f);
                    // P2 gets 1.7 as the last SetAnim argument while P1 gets 0, so the two intro
                    // animations are staggered rather than simultaneous.
                    charP2Multi.SetAnim("VS1", false, 1.7f);
                }
                else
                {
                    charP1Multi.SetAnim("Coop1", false, 0f);
                    charP2Multi.SetAnim("Coop1", false, 1.7f);
                }

                // Both coroutines start in the same frame, so their waits of 0.4 s and 2.1 s are
                // both measured from this call and run in parallel.
                StartCoroutine(ShowP1());
                StartCoroutine(ShowP2());
                break;
        }
    }    

    /// <summary>
    /// Snaps the card back to full scale, then punches it by half a unit over one second, so the
    /// bounce happens around the restored size.
    /// </summary>
    private IEnumerator ShowP1()
    {
        yield return new WaitForSeconds(0.4f);
        backP1Multi.transform.localScale = Vector3.one;
        AudioManager.Instance.soundController.PsSlide();
        iTween.PunchScale(backP1Multi.gameObject, iTween.Hash("amount", Vector3.one * 0.5f, "time", 1f));
    }

    private IEnumerator ShowP2()
    {
        // 2.1 s is P1's 0.4 s delay plus the 1.7 passed to P2's SetAnim, so P2's card keeps the
        // same offset from its own animation value as P1's does.
        yield return new WaitForSeconds(2.1f);
        backP2Multi.transform.localScale = Vector3.one;
        AudioManager.Instance.soundController.PsSlide();
        iTween.PunchScale(backP2Multi.gameObject, iTween.Hash("amount", Vector3.one * 0.5f, "time", 1f));
    }
}
