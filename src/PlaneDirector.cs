/*
 * Controls a plane on the main menu that, when tapped, offers a rewarded video in exchange for
 * coins or gems. The plane is hidden at start. It reappears once two hours have passed since its
 * last appearance, or when returning home after a new game or party if ten minutes have passed and
 * no tutorial is running. The time of the last appearance is kept in PlayerPrefs as a tick count,
 * so the two-hour wait carries over between sessions. While active and allowed to fly, Update
 * moves the plane left until it passes the mirrored start position, then hides it.
 */
using System;
using SmartLocalization;
using UnityEngine;

public class PlaneDirector : MonoBehaviour
{
    public UIRoot mRoot;
    public GameObject plane;
    public Spine.Unity.SkeletonAnimation ske;
    public float speed;

    public Vector3 initPosition;
    public bool isActive;
    public bool canFly;

    /// <summary>
    /// Game and party counts seen at the last appearance. CheckPlane shows the plane again only
    /// once one of them has changed.
    /// </summary>
    private int lastNumberGames;
    private int lastNumberParties;

    /// <summary>
    /// DateTime ticks of the last appearance, persisted under LAST_TIME_CHECK_PLANE.
    /// </summary>
    private long lastTimeCheck;

    private bool isShowingVideo;

    // Use this for initialization
    void Start()
    {
        GameManager.Instance.planeDirector = this;

        StartCoroutine(DisablePlane());

        this.lastNumberGames = GameManager.Instance.playerDirector.gamesPlayed;
        this.lastNumberParties = GameManager.Instance.playerDirector.partysCompleted;
        var ticks = System.DateTime.Now.Ticks;
        // A missing key yields the current ticks as the default. Equality with ticks therefore
        // marks a first run, and storing the value starts the two-hour wait from now.
        this.lastTimeCheck = long.Parse(PlayerPrefs.GetString("LAST_TIME_CHECK_PLANE", ticks.ToString()));

        if (this.lastTimeCheck == ticks)
        {
            PlayerPrefs.SetString("LAST_TIME_CHECK_PLANE", this.lastTimeCheck.ToString());
        }

        EventsManager.OnGoHome += CheckPlane;
    }

    void OnDestroy()
    {
        EventsManager.OnGoHome -= CheckPlane;
    }

    // Update is called once per frame
    void Update()
    {
        if (isActive && canFly)
        {
            plane.transform.localPosition = new Vector3(plane.transform.localPosition.x - speed * Time.deltaTime,
                plane.transform.localPosition.y, 0);

            // The plane enters at initPosition.x and leaves once it passes the mirrored x on the
            // other side.
            if (plane.transform.localPosition.x < -initPosition.x)
            {
                StartCoroutine(DisablePlane());
            }
        }
        else if (!isActive)
        {
            var currentTicks = System.DateTime.Now.Ticks;
            var lastCheck = currentTicks - this.lastTimeCheck;
            // Two hours is 72,000,000,000 ticks at 10,000,000 ticks per second, measured from the
            // last activation rather than from when the plane was hidden.
            TimeSpan toCompare = TimeSpan.FromHours(2);
            if (lastCheck >= toCompare.Ticks)
            {
                ActivePlane();
            }
        }
    }

    private void HandleShowResult(AdsManager.ResponseVideoRewards result)
    {
        Debug.Log("HANDLE DIRECTOR " + result);

        EventsManager.OnVideoRewarded -= HandleShowResult;
        switch (result)
        {
            case AdsManager.ResponseVideoRewards.Rewarded:

                Debug.Log("The ad was successfully shown DIRECTOR.");

                //Se dan las recompensas que sean
                var randomReward = UnityEngine.Random.Range(0, 100);
                var reward = GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.mainScreen.buttonBuyItem.itemCost;
                // Coins are 40 to 70 percent of the buy button's item cost; a cost of 100 gives 40
                // to 70 coins.
                reward = Mathf.RoundToInt(UnityEngine.Random.Range(reward * 0.4f, reward * 0.7f));

                Debug.Log("POR AQUI 1");
                if (randomReward <= 75)
                {
                    StartCoroutine(GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.stageScreen.reward.ShowReward(
                        RewardStandard.RewardType.Coins, reward, 0, true));
                }
                else if (randomReward < 95)
                {
                    StartCoroutine(GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.stageScreen.reward.ShowReward(
                        RewardStandard.RewardType.Gems, 0, 5, true));
                }
                else
                {
                    StartCoroutine(GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.stageScreen.reward.ShowReward(
                        RewardStandard.RewardType.CoinsGems, reward, 5, true));
                }
                Debug.Log("POR AQUI 2");
                break;
            case AdsManager.ResponseVideoRewards.Closed:
                Debug.Log("CLOSE AD DIRECTOR.");
                break;
        }

        // The plane is hidden after any result, whether the video was rewarded or closed.
        isShowingVideo = false;
        StartCoroutine(DisablePlane());
    }

    private System.Collections.IEnumerator DisablePlane()
    {
        // WaitForSeconds uses scaled time, so the hide is held back while Time.timeScale is 0.
        yield return new WaitForSeconds(0.1f);
        AudioManager.Instance.soundController.PsAirplane(false);
        this.isActive = false;
        this.canFly = false;
        this.isShowingVideo = false;
        this.plane.SetActive(false);
        GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.alertPlane.SetActive(false);
    }

    void OnEnable()
    {
        ske.Initialize(true);
        // Separate tracks let the body and propeller loops play at the same time.
        ske.state.SetAnimation(0, "Plane", true);
        ske.state.SetAnimation(1, "Helice", true);
    }

    void ActivePlane()
    {
        // A hide still pending from Start would take the plane away again at once.
        StopAllCoroutines();
        this.isActive = true;
        this.plane.SetActive(true);
        AudioManager.Instance.soundController.PsAirplane(true);
        this.plane.transform.localPosition = this.initPosition;
        this.lastNumberGames = GameManager.Instance.playerDirector.gamesPlayed;
        this.lastNumberParties = GameManager.Instance.playerDirector.partysCompleted;
        // Resetting the counts and the time here makes both the two-hour and ten-minute windows
        // count from this appearance.
        this.lastTimeCheck = System.DateTime.Now.Ticks;
        PlayerPrefs.SetString("LAST_TIME_CHECK_PLANE", this.lastTimeCheck.ToString());
        GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.alertPlane.SetActive(true);
    }

    public void DoAction()
    {
        Debug.Log("ISACTIVE " + isActive);
        // isShowingVideo stops a second tap from subscribing HandleShowResult again while a video
        // is open.
        if (isActive && !isShowingVideo)
        {
            Debug.Log("!SHOWING");
            AnaliticsManager.BeachPlaneButton();
            //Aqui se lanza el vídeo
            if (AdsManager.instance.isRewardedVideoLoaded())
            {
                Debug.Log("READY");
                isShowingVideo = true;
                AudioManager.Instance.soundController.PsAirplane(false);
                EventsManager.OnVideoRewarded += this.HandleShowResult;
                AdsManager.instance.showRewardBasedVideo();
            }
            else
            {
                GameManager.Instance.menuDirector.ShowMessage(LanguageManager.Instance.GetTextValue("MMain_NoVideos1"));
            }
        }
    }

    public void CheckPlane()
    {
        var ticks = System.DateTime.Now.Ticks;
        var timeDif = ticks - lastTimeCheck;
        TimeSpan timeTest = TimeSpan.FromTicks(timeDif);
        TimeSpan toCompare = TimeSpan.FromMinutes(10);
        // Needs a new game or completed party since the last appearance, at least ten minutes
        // since that appearance, and neither tutorial running.
        if (lastNumberGames != GameManager.Instance.playerDirector.gamesPlayed ||
            lastNumberParties != GameManager.Instance.playerDirector.partysCompleted)
        {
            if (timeDif >= toCompare.Ticks && !GameManager.Instance.tutorialDirector.isRunningFirst &&
            !GameManager.Instance.tutorialDirector.isRunningAcc)
            {
                ActivePlane();
            }
        }
    }
}
