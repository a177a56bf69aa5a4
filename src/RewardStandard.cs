/*
 * Shows a coin and/or gem gift, waits for its animations and an optional tap, and then credits the
 * player. ShowReward waits briefly, activates the object and starts _ShowReward on it. _ShowReward
 * opens the gift and adds both amounts to the player's totals, then shows the matching explosion
 * and labels. It fades everything out and deactivates the object. TapReward works with canTap and
 * tapped to release the wait when needTap is set.
 */
using System.Collections;
using SmartLocalization;
using Spine;
using Spine.Unity;
using UnityEngine;

public class RewardStandard : MonoBehaviour
{
    public UILabel labRewardCoins;

    public UILabel labRewardGems;

    public SkeletonAnimation skeReward;

    public SkeletonAnimation skeRewardBack;

    public UISprite background;

    public SkeletonAnimation skeExplossion;

    public RewardStandard.RewardType rewardType;

    /// <summary>
    /// canTap opens the tap window and tapped records a tap inside it. _ShowReward resets both at
    /// the start of each showing.
    /// </summary>
    private bool canTap;

    private bool tapped;

    private IEnumerator _ShowReward(RewardStandard.RewardType type, int amountCoins, int amountGems, bool needTap)
    {
        this.canTap = false;
        this.tapped = false;
        this.skeExplossion.gameObject.SetActive(false);
        UnityEngine.Debug.Log("POR AQUI 5");
        AudioManager.Instance.soundController.PsSlide();
        this.labRewardCoins.alpha = 0f;
        this.labRewardGems.alpha = 0f;
        this.background.alpha = 1f;
        this.skeReward.initialSkinName = "Gift0";
        this.skeReward.AnimationName = "Start";
        this.skeReward.loop = false;
        this.skeReward.Initialize(true);
        this.skeRewardBack.AnimationName = "Start";
        this.skeRewardBack.loop = false;
        this.skeRewardBack.Initialize(true);
        // Only the skeReward track is polled, once per frame, before both skeletons switch to
        // their looping Idle.
        while (!this.skeReward.state.GetCurrent(0).IsComplete)
        {
            yield return new WaitForEndOfFrame();
        }
        this.skeReward.state.SetAnimation(0, "Idle", true);
        this.skeRewardBack.state.SetAnimation(0, "Idle", true);
        if (needTap)
        {
            this.canTap = true;
            AudioManager.Instance.soundController.PsGiftShine(true);
            // canTap is set just before this wait, so taps made during the Start animation are
            // ignored. The reset of tapped at the start keeps a tap from an earlier showing from
            // skipping this wait.
            while (!this.tapped)
            {
                yield return null;
            }
            AudioManager.Instance.soundController.PsGiftShine(false);
        }
        this.skeReward.state.SetAnimation(0, "OpenPlane", false);
        this.skeRewardBack.state.SetAnimation(0, "Open", false);
        AudioManager.Instance.soundController.PsOpenGift();
        yield return new WaitForSeconds(1f);
        AudioManager.Instance.musicController.PMStingerGiftB();
        // Both amounts are credited whatever the type, and type only selects the explosion and
        // labels. For example, Gems with amountCoins 100 still adds 100 happiness without showing
        // a coin label.
        GameManager.Instance.playerDirector.happiness += amountCoins;
        GameManager.Instance.playerDirector.totalHappinessEarned += amountCoins;
        GameManager.Instance.playerDirector.gems += amountGems;
        GameManager.Instance.playerDirector.totalGemsEarned += amountGems;
        EventsManager.CastChangePlayerStats();
        this.labRewardCoins.alpha = 0f;
        this.labRewardGems.alpha = 0f;
        this.skeExplossion.gameObject.SetActive(true);
        if (type == RewardStandard.RewardType.Coins)
        {
            this.skeExplossion.state.SetAnimation(0, "Coins", false);
            this.labRewardCoins.text = "+" + amountCoins;
            // The arguments are duration 1, target alpha 1 and delay 0, so the label fades in over
            // one second.
            TweenAlpha.Begin(this.labRewardCoins.gameObject, 1f, 1f, 0f);
            GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.OnPunchHappiness();
        }
        else if (type == RewardStandard.RewardType.Gems)
        {
            this.skeExplossion.state.SetAnimation(0, "Gems", false);
            this.labRewardGems.text = "+" + amountGems;
            TweenAlpha.Begin(this.labRewardGems.gameObject, 1f, 1f, 0f);
            GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.OnPunchGems();
        }
        else if (type == RewardStandard.RewardType.CoinsGems)
        {
            this.skeExplossion.state.SetAnimation(0, "Coins&Gems", false);
            this.labRewardGems.text = "+" + amountGems;
            TweenAlpha.Begin(this.labRewardGems.gameObject, 1f, 1f, 0f);
            this.labRewardCoins.text = "+" + amountCoins;
            TweenAlpha.Begin(this.labRewardCoins.gameObject, 1f, 1f, 0f);
            GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.OnPunchHappiness();
            GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.OnPunchGems();
        }
        yield return new WaitForSeconds(1.2f);
        TweenAlpha.Begin(this.labRewardCoins.gameObject, 1f, 0f, 0f);
        TweenAlpha.Begin(this.labRewardGems.gameObject, 1f, 0f, 0f);
        // The background fades over 1.5 seconds, and the 2.5-second wait outlasts every fade
        // before the object is deactivated.
        TweenAlpha.Begin(this.background.gameObject, 1.5f, 0f, 0f);
        yield return new WaitForSeconds(2.5f);
        base.gameObject.SetActive(false);
        yield break;
    }

    public IEnumerator ShowReward(RewardStandard.RewardType type, int amountCoins, int amountGems = 0, bool needTap = false)
    {
        // The object must be active before StartCoroutine can run on it. The caller's coroutine
        // ends right after activation, not when the reward finishes.
        yield return new WaitForSeconds(0.3f);
        UnityEngine.Debug.Log("POR AQUI 3");
        base.gameObject.SetActive(true);
        base.StartCoroutine(this._ShowReward(type, amountCoins, amountGems, needTap));
        yield break;
    }

    public void TapReward()
    {
        if (this.canTap)
        {
            this.tapped = true;
        }
    }

    public enum RewardType
    {
        Coins,
        Gems,
        CoinsGems
    }
}
