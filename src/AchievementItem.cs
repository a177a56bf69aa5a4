/*
 * Shows one achievement in the achievements list and lets the player claim it one phase at a time.
 * Setup loads the collected flags for up to three phases from PlayerPrefsX and picks the first
 * phase that exists and is not yet collected. It compares a player statistic, chosen by
 * IDAchievement, with that phase's target and shows either a progress bar or the claim button.
 * OnClaim marks that phase collected and pays the reward shown on the label. It then calls Setup
 * again so the item moves to the next phase, and asks the achievements manager to recompute the
 * profile alert.
 */
using UnityEngine;

public class AchievementItem : MonoBehaviour
{
    /// <summary>
    /// Chooses the reward icon in Setup and the player total that OnClaim credits; any value other
    /// than Gems is paid as happiness.
    /// </summary>
    public enum TypeReward
    {
        Gems,
        Happiness
    }

    [Header("ASSET")]
    public UISprite icon;
    public UILabel labTittle;
    public UILabel labDesc;
    public UILabel labProgress;
    public UILabel labAmountReward;
    public UISprite iconReward;
    public Spine.Unity.SkeletonAnimation skeExplossion;
    public UIProgressBar progress;
    public GameObject buttonClaim;
    public GameObject achievmenetCompleted;

    [Header("INFO")]
    public int IDAchievement;
    [HideInInspector]
    public int currentTargetPhase;
    /// <summary>
    /// Phases are used in the order 1, 2, 3. A phase whose has flag is false is skipped, and an
    /// item with no phases at all shows as completed.
    /// </summary>
    public bool hasPhase1;
    public int amountTargetPhase1;
    public string idStoreID1;
    /// <summary>
    /// Loaded from and saved to PlayerPrefsX under ACHIEVEMENT_{id}_PHASE1_COLLECTED; AvatarItem
    /// reads the same key to show the matching avatar.
    /// </summary>
    [HideInInspector]
    public bool phase1Collected;
    public bool hasPhase2;
    public int amountTargetPhase2;
    public string idStoreID2;
    [HideInInspector]
    public bool phase2Collected;
    public bool hasPhase3;
    public int amountTargetPhase3;
    public string idStoreID3;
    [HideInInspector]
    public bool phase3Collected;

    public TypeReward typeReward;
    /// <summary>
    /// The active phase's amount is written to labAmountReward, and OnClaim reads the paid amount
    /// back from that label, not from these fields.
    /// </summary>
    public int amountRewardPhase1;
    public int amountRewardPhase2;
    public int amountRewardPhase3;

    /// <summary>
    /// Maps IDAchievement to the player statistic it tracks. Boolean flags count as 1 or 0, so a
    /// target of 1 means the action was done. IDs with no branch, such as 16, return 0.
    /// </summary>
    private int GetCurrentTarget()
    {
        if (IDAchievement == 1)
            return GameManager.Instance.playerDirector.gamesPlayed;
        else if (IDAchievement == 2)
            return GameManager.Instance.playerDirector.facebookConnected ? 1 : 0;
        else if (IDAchievement == 3)
            return GameManager.Instance.playerDirector.facebookFollow ? 1 : 0;
        else if (IDAchievement == 4)
            return GameManager.Instance.playerDirector.twitterFollow ? 1 : 0;
        else if (IDAchievement == 5)
            return GameManager.Instance.playerDirector.shareInvitations;
        else if (IDAchievement == 6)
            return GameManager.Instance.playerDirector.maxLevelEasy;
        else if (IDAchievement == 7)
            return GameManager.Instance.playerDirector.maxLevelMedium;
        else if (IDAchievement == 8)
            return GameManager.Instance.playerDirector.maxLevelHard;
        else if (IDAchievement == 9)
            return GameManager.Instance.playerDirector.partysCompleted;
        else if (IDAchievement == 10)
            return GameManager.Instance.playerDirector.profilesCreated;
        else if (IDAchievement == 11)
            return GameManager.Instance.playerDirector.doExplorer ? 1 : 0;
        else if (IDAchievement == 12)
            return GameManager.Instance.playerDirector.beachItems;
        else if (IDAchievement == 13)
            return GameManager.Instance.playerDirector.ramMinigames;
        else if (IDAchievement == 14)
            return GameManager.Instance.playerDirector.bitMinigames;
        else if (IDAchievement == 15)
            return GameManager.Instance.playerDirector.lightMinigames;
        else if (IDAchievement == 17)
            return GameManager.Instance.playerDirector.accesoriesUnlocked;
        return 0;
    }

    public virtual void Setup()
    {        
        // The flags are loaded first because every later branch, and the completed check, chooses
        // the active phase from them.
        phase1Collected = PlayerPrefsX.GetBool("ACHIEVEMENT_" + IDAchievement + "_PHASE1_COLLECTED", false);
        phase2Collected = PlayerPrefsX.GetBool("ACHIEVEMENT_" + IDAchievement + "_PHASE2_COLLECTED", false);
        phase3Collected = PlayerPrefsX.GetBool("ACHIEVEMENT_" + IDAchievement + "_PHASE3_COLLECTED", false);        

        labTittle.text = SmartLocalization.LanguageManager.Instance.GetTextValue("MAchiev_Title" + IDAchievement);

        if (typeReward == TypeReward.Gems)
            iconReward.spriteName = "GemIcon";
        else if (typeReward == TypeReward.Happiness)
            iconReward.spriteName = "HappinessIcon";

        // Completed means every phase is either absent or already collected.
        achievmenetCompleted.SetActive((hasPhase1 && phase1Collected || !hasPhase1) &&
                                       (hasPhase2 && phase2Collected || !hasPhase2) &&
                                       (hasPhase3 && phase3Collected || !hasPhase3));
        // Turns the reward widgets back on, since the fully collected branch below hides them and
        // Setup runs again on the same item after each claim.
        labAmountReward.gameObject.SetActive(true);
        iconReward.gameObject.SetActive(true);

        currentTargetPhase = GetCurrentTarget();
        // Only the first existing, uncollected phase is shown; later phases wait until the earlier
        // ones are claimed.
        if (hasPhase1 && !phase1Collected)
        {
            icon.spriteName = "AC" + IDAchievement + "_1";
            labDesc.text = SmartLocalization.LanguageManager.Instance.GetTextValue("MAchiev_Obj1_" + IDAchievement);

            // Target reached: hide the bar and show the claim button, whose active state
            // AchievementsManager checks to raise the profile alert.
            if (currentTargetPhase >= amountTargetPhase1)
            {
                buttonClaim.SetActive(true);
                progress.gameObject.SetActive(false);
            }
            else
            {
                buttonClaim.SetActive(false);
                progress.gameObject.SetActive(true);
                labProgress.text = currentTargetPhase + "/" + amountTargetPhase1;
                // The float cast avoids integer division: with 3 of 5 done the bar gets 0.6
                // instead of 0.
                progress.value = (float)currentTargetPhase / amountTargetPhase1;
            }
            labAmountReward.text = amountRewardPhase1.ToString();
        }
        else if (hasPhase2 && !phase2Collected)
        {
            icon.spriteName = "AC" + IDAchievement + "_2";
            labDesc.text = SmartLocalization.LanguageManager.Instance.GetTextValue("MAchiev_Obj2_" + IDAchievement);

            if (currentTargetPhase >= amountTargetPhase2)
            {
                buttonClaim.SetActive(true);
                progress.gameObject.SetActive(false);
            }
            else
            {
                buttonClaim.SetActive(false);
                progress.gameObject.SetActive(true);
                labProgress.text = currentTargetPhase + "/" + amountTargetPhase2;
                progress.value = (float)currentTargetPhase / amountTargetPhase2;
            }
            labAmountReward.text = amountRewardPhase2.ToString();
        }
        else if (hasPhase3 && !phase3Collected)
        {
            icon.spriteName = "AC" + IDAchievement + "_3";
            labDesc.text = SmartLocalization.LanguageManager.Instance.GetTextValue("MAchiev_Obj3_" + IDAchievement);

            if (currentTargetPhase >= amountTargetPhase3)
            {
                buttonClaim.SetActive(true);
                progress.gameObject.SetActive(false);
            }
            else
            {
                buttonClaim.SetActive(false);
                progress.gameObject.SetActive(true);
                labProgress.text = currentTargetPhase + "/" + amountTargetPhase3;
                progress.value = (float)currentTargetPhase / amountTargetPhase3;
            }
            labAmountReward.text = amountRewardPhase3.ToString();
        }
        else
        {
            // All phases collected: show the text and icon of the highest phase the item has, and
            // hide the reward and claim widgets.
            if (hasPhase3)
            {
                labDesc.text = SmartLocalization.LanguageManager.Instance.GetTextValue("MAchiev_Obj3_" + IDAchievement);
                icon.spriteName = "AC" + IDAchievement + "_3";
            }
            else if (hasPhase2)
            {
                labDesc.text = SmartLocalization.LanguageManager.Instance.GetTextValue("MAchiev_Obj2_" + IDAchievement);
                icon.spriteName = "AC" + IDAchievement + "_2";
            }
            else
            {
                labDesc.text = SmartLocalization.LanguageManager.Instance.GetTextValue("MAchiev_Obj1_" + IDAchievement);
                icon.spriteName = "AC" + IDAchievement + "_1";
            }
            achievmenetCompleted.SetActive(true);
            buttonClaim.SetActive(false);
            progress.gameObject.SetActive(false);
            labAmountReward.gameObject.SetActive(false);
            iconReward.gameObject.SetActive(false);
        }
    }

    //BUTTON
    public void OnClaim()
    {
        AudioManager.Instance.soundController.PsUiTouch();
        AudioManager.Instance.soundController.PsAchievementB();
        // Claims the same phase Setup chose as active. It saves that phase's flag, reports it to
        // analytics and unlocks the matching store achievement ID.
        if (hasPhase1 && !phase1Collected)
        {
            PlayerPrefsX.SetBool("ACHIEVEMENT_" + IDAchievement + "_PHASE1_COLLECTED", true);
            phase1Collected = true;
            AnaliticsManager.AchievementCollected(IDAchievement.ToString(), "1");
            SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.UnlockAchievement(idStoreID1);
        }
        else if (hasPhase2 && !phase2Collected)
        {
            PlayerPrefsX.SetBool("ACHIEVEMENT_" + IDAchievement + "_PHASE2_COLLECTED", true);
            phase2Collected = true;
            AnaliticsManager.AchievementCollected(IDAchievement.ToString(), "2");
            SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.UnlockAchievement(idStoreID2);
        }
        else if (hasPhase3 && !phase3Collected)
        {
            PlayerPrefsX.SetBool("ACHIEVEMENT_" + IDAchievement + "_PHASE3_COLLECTED", true);
            phase3Collected = true;
            AnaliticsManager.AchievementCollected(IDAchievement.ToString(), "3");
            SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.UnlockAchievement(idStoreID3);
        }

        // The amount is parsed from labAmountReward, which still holds the claimed phase's reward
        // because Setup has not rerun yet. The same value is added to the current balance and to
        // the lifetime total.
        if (typeReward == TypeReward.Gems)
        {
            GameManager.Instance.playerDirector.gems += int.Parse(labAmountReward.text);
            GameManager.Instance.playerDirector.totalGemsEarned += int.Parse(labAmountReward.text);
            skeExplossion.state.SetAnimation(0, "Gems", false);
        }
        else
        {
            GameManager.Instance.playerDirector.happiness += int.Parse(labAmountReward.text);
            GameManager.Instance.playerDirector.totalHappinessEarned += int.Parse(labAmountReward.text);
            // Happiness rewards play the Coins animation.
            skeExplossion.state.SetAnimation(0, "Coins", false);
        }

        // Each claimed phase counts as one unlocked avatar, matching the AvatarItem entries keyed
        // by achievement and phase.
        GameManager.Instance.playerDirector.avatarsUnlocked++;

        EventsManager.CastChangePlayerStats();

        if (!GameManager.Instance.tutorialDirector.isRunningAchiev)
            GameManager.Instance.menuDirector.panelShowMessage.ShowAchievement(icon.spriteName);

        // Setup must run after the reward is paid: it moves the item to the next phase and may
        // overwrite the reward label that was just read.
        Setup();

        // Recomputes PROFILE_ALERT over all items, now that this item's claim button may be
        // hidden.
        GameManager.Instance.menuDirector.panelProfile.achievementsManager.CheckAnyAchievementsClaim();

        EventsManager.CastActiveProfileAlert();
    }
}
