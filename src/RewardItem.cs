/*
 * Plays an animated reveal of one shop reward on a pair of Spine cards. ShowCard stores the
 * reward, picks the card skin, sprite and label, fades the back card in and sets state Start. The
 * state then advances in a fixed order, Start to Loop to Finish to CanTap. The front card's
 * completion and its "ShowCard" event drive the early steps, and a tap opens the card. The back
 * card's completion of OpenCard allows the final tap. That tap calls Hide, which resets the
 * visuals and may start a tutorial, a rate prompt or a costume message.
 */
using System;
using System.Collections.Generic;
using SmartLocalization;
using Spine;
using Spine.Unity;
using UnityEngine;

public class RewardItem : MonoBehaviour
{
    public SkeletonAnimation skeCard;

    public SkeletonAnimation skeCardBack;

    public RewardItem.State state;

    public UISprite item;

    public UISprite backItem;

    public GameObject itemMP;

    public GameObject labCongrats;

    public UILabel labResult;

    public GameObject confettiPrefab;

    /// <summary>
    /// Holds the reward passed to ShowCard, which OnEvent and Hide read later. Hide checks it for
    /// null because Hide is public and can run before any ShowCard.
    /// </summary>
    private ButtonBuyItem.ElementReward currentElement;

    private void Start()
    {
        // These handlers fire for every animation on the front card's track, so each handler
        // filters by state instead of by animation name.
        this.skeCard.state.Complete += this.OnComplete;
        this.skeCard.state.Event += this.OnEvent;
    }

    private void OnComplete(TrackEntry track)
    {
        // Complete also fires on every pass of the looping "Loop" animation, but only the end of
        // the opening "Start" animation, while state is still Start, moves the card into Loop.
        if (this.state == RewardItem.State.Start)
        {
            AudioManager.Instance.soundController.PsTambor(true);
            this.skeCard.state.SetAnimation(0, "Loop", true);
            this.skeCardBack.state.SetAnimation(0, "Idle", true);
            this.state = RewardItem.State.Loop;
        }
    }

    private void OnCompleteBack(TrackEntry track)
    {
        // Only the completion of "OpenCard", started by OnClick with state Finish, reaches this
        // branch. The looping back-card "Idle" completes while state is Loop and is ignored.
        if (this.state == RewardItem.State.Finish)
        {
            this.skeCardBack.AnimationName = "EndLoop";
            this.skeCardBack.loop = true;
            // Initialize(true) rebuilds the skeleton so the new AnimationName and loop settings
            // take effect.
            this.skeCardBack.Initialize(true);
            this.state = RewardItem.State.CanTap;
        }
    }

    private void ShowInfo()
    {
        AudioManager.Instance.musicController.PMStingerGift();
        this.labCongrats.SetActive(true);
        iTween.PunchScale(this.labCongrats, Vector3.one, 0.8f);
        UnityEngine.Object.Instantiate<GameObject>(this.confettiPrefab, base.transform.parent, false);
    }

    private void OnEvent(TrackEntry track, Spine.Event e)
    {
        // The "ShowCard" event, keyed inside the front card's animation, is the moment the reward
        // becomes visible. ShowInfo is invoked by name 0.5 seconds later, so renaming that method
        // breaks the call silently.
        if (e.Data.Name == "ShowCard")
        {
            this.item.gameObject.SetActive(true);
            this.backItem.gameObject.SetActive(true);
            // itemMP appears only for minigame rewards whose IDType is not "SP". ShowCard shifts
            // the label left in exactly that case.
            this.itemMP.SetActive(this.currentElement.IDType != "SP" && this.currentElement.typeItem == ButtonBuyItem.TypeButton.Minigames);
            this.labResult.gameObject.SetActive(true);
            base.Invoke("ShowInfo", 0.5f);
        }
    }

    private void ChangeColor(float val)
    {
        // The iTween ValueTo in ShowCard calls this each frame, with val rising from 0 to 1 over
        // one second, fading the back card in with a slight yellow tint. Hide resets the alpha to
        // 0.
        this.skeCardBack.skeleton.SetColor(new Color(1f, 1f, 0.8f, val));
    }

    private void OnClick()
    {
        // A tap during Start or Loop opens the card. A tap during Finish does nothing until
        // OpenCard completes and the state becomes CanTap.
        if (this.state == RewardItem.State.Loop || this.state == RewardItem.State.Start)
        {
            AudioManager.Instance.soundController.PsTambor(false);
            AudioManager.Instance.soundController.PsOpenGift();
            this.state = RewardItem.State.Finish;
            this.skeCard.state.SetAnimation(0, "Finish", false);
            this.skeCardBack.state.SetAnimation(0, "OpenCard", false);
        }
        else if (this.state == RewardItem.State.CanTap)
        {
            this.OnClickCollider();
        }
    }

    public void OnClickCollider()
    {
        if (this.state == RewardItem.State.CanTap)
        {
            this.Hide();
            AudioManager.Instance.soundController.PsUiTouchB();
        }
    }

    public void Hide()
    {
        AudioManager.Instance.soundController.PsGiftShine(false);
        this.skeCardBack.skeleton.SetColor(new Color(1f, 1f, 1f, 0f));
        base.gameObject.SetActive(false);
        this.item.gameObject.SetActive(false);
        this.backItem.gameObject.SetActive(false);
        this.itemMP.SetActive(false);
        this.labCongrats.SetActive(false);
        this.labResult.gameObject.SetActive(false);
        // The first-run Phase26 check takes precedence, so the accessory tutorial can start only
        // when that phase is not active.
        if (GameManager.Instance.tutorialDirector.isRunningFirst && GameManager.Instance.tutorialDirector.phase == TutorialDirector.TutorialPhase.Phase26)
        {
            GameManager.Instance.tutorialDirector.NextPhase();
        }
        else if (!GameManager.Instance.tutorialDirector.isFinishedAcc && this.currentElement != null && this.currentElement.typeItem == ButtonBuyItem.TypeButton.Accesories)
        {
            GameManager.Instance.tutorialDirector.StartTutorialAcc();
        }
        // The rate prompt appears when the gift count is 10, 20, 30, 40 or 50. For example, 20
        // passes all three checks (20 > 0, 20 % 10 == 0, 20 <= 50), while 60 fails the upper bound
        // and 0 fails the first check.
        if (GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.mainScreen.buttonBuyItem.currentNumGift > 0 && GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.mainScreen.buttonBuyItem.currentNumGift % 10 == 0 && GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.mainScreen.buttonBuyItem.currentNumGift <= 50)
        {
            GameManager.Instance.menuDirector.panelShowMessage.ShowRate();
        }
        if (this.currentElement != null && this.currentElement.typeItem == ButtonBuyItem.TypeButton.Outfit)
        {
            GameManager.Instance.menuDirector.panelShowMessage.ShowCostumes(this.item.spriteName);
        }
    }

    public void ShowCard(ButtonBuyItem.ElementReward element)
    {
        this.currentElement = element;
        AudioManager.Instance.soundController.PsUiTouch();
        this.skeCardBack.state.Complete += this.OnCompleteBack;
        this.skeCardBack.skeleton.SetColor(new Color(1f, 1f, 1f, 0f));
        List<CharacterMainMenu> listCharacters = GameManager.Instance.characterDirector.listCharacters;
        // Items always use the fixed "Beach" skin and background. The other types index
        // listCharacters by IDMain, so IDMain must be a valid index there.
        if (element.typeItem == ButtonBuyItem.TypeButton.Items)
        {
            this.skeCard.skeleton.SetSkin("Beach");
            this.backItem.spriteName = "BuyBeach";
        }
        else
        {
            this.skeCard.skeleton.SetSkin(listCharacters[element.IDMain].characterName);
            this.backItem.spriteName = listCharacters[element.IDMain].spriteBuyBackground;
        }
        base.gameObject.SetActive(true);
        if (element.typeItem == ButtonBuyItem.TypeButton.Minigames)
        {
            this.item.spriteName = element.IDItem;
            if (element.IDType != "SP")
            {
                // Non-"SP" minigame rewards also show itemMP in OnEvent, and the label sits 63
                // units to the left in that case.
                this.labResult.transform.localPosition = new Vector3(-63f, -180f, 0f);
            }
            else
            {
                this.labResult.transform.localPosition = new Vector3(0f, -180f, 0f);
            }
            this.labResult.text = LanguageManager.Instance.GetTextValue("MShop_Minigame");
        }
        else if (element.typeItem == ButtonBuyItem.TypeButton.Accesories)
        {
            this.item.spriteName = string.Concat(new string[]
            {
                listCharacters[element.IDMain].codeChar,
                "_",
                element.IDType,
                "_",
                element.IDItem
            });
            this.labResult.text = LanguageManager.Instance.GetTextValue("MShop_Accessory");
            this.labResult.transform.localPosition = new Vector3(0f, -180f, 0f);
        }
        else if (element.typeItem == ButtonBuyItem.TypeButton.Items)
        {
            // Items sprite names start with the numeric IDMain itself, for example IDMain 3 gives
            // "3_" + IDType + "_" + IDItem. Accessories and outfits start with the character's
            // codeChar instead.
            this.item.spriteName = string.Concat(new object[]
            {
                element.IDMain,
                "_",
                element.IDType,
                "_",
                element.IDItem
            });
            this.labResult.text = LanguageManager.Instance.GetTextValue("MShop_Item");
            this.labResult.transform.localPosition = new Vector3(0f, -180f, 0f);
        }
        else if (element.typeItem == ButtonBuyItem.TypeButton.Outfit)
        {
            this.item.spriteName = string.Concat(new string[]
            {
                listCharacters[element.IDMain].codeChar,
                "_",
                element.IDType,
                "_",
                element.IDItem
            });
            this.labResult.text = LanguageManager.Instance.GetTextValue("MAlbum_Costumes");
            this.labResult.transform.localPosition = new Vector3(0f, -180f, 0f);
        }
        // Resizes the sprite to the native size of the sprite name chosen above.
        this.item.MakePixelPerfect();
        iTween.ValueTo(base.gameObject, iTween.Hash(new object[]
        {
            "from",
            0f,
            "to",
            1f,
            "time",
            1f,
            "onupdate",
            "ChangeColor"
        }));
        // The state is set before the animations start, so OnComplete recognises the completion of
        // "Start" as the move into Loop.
        this.state = RewardItem.State.Start;
        this.skeCard.state.SetAnimation(0, "Start", false);
        this.skeCardBack.state.SetAnimation(0, "Start", false);
    }

    public enum State
    {
        Start,
        Loop,
        Finish,
        CanTap
    }
}
