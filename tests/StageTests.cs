// Beach stage, characters, plane and album, driven from the host's scenes as a player would,
// then the rules they rest on: happiness per hour and its cap, what unlocks a look, the plane's wait.
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class StageTests
{
    /// <summary>
    /// The invariant culture makes values such as "0.9" parse the same on any locale.
    /// </summary>
    static double Number(string s) { return double.Parse(s, CultureInfo.InvariantCulture); }

    static void OpenStage()
    {
        Host.Click("buttonScenes", "PanelMainMenuButtons.OnStage");
        Host.Wait(1);
    }

    /// <summary>Taps Ram on the beach; the character panel opens on the heads.</summary>
    static void OpenRam()
    {
        OpenStage();
        // CharRam is the same character that Ram() below reads as entry 0 of the character list.
        Host.Click("CharRam");
        Host.Wait(0.5f);
    }

    /// <summary>A beach item at that level, its hours counted from that long ago.</summary>
    static void Item(int level, double hoursAgo, int item = 2)
    {
        PlayerPrefs.SetInt("ITEM_STAGE_0_" + item + "_LEVEL", level);
        // The start time is saved as DateTime ticks, so the game reads the item as having grown
        // for that many hours.
        PlayerPrefs.SetString("ITEM_STAGE_0_" + item + "_INITTIME", DateTime.Now.AddHours(-hoursAgo).Ticks.ToString());
    }

    /// <summary>Boots with a free gift that gives an accessory, opens it and closes its card.</summary>
    static void OpenAccessoryGift(int savedTutorialPhase)
    {
        Play.FinishTutorials();
        PlayerPrefs.SetInt("CURRENT_TUTORIAL_ACC_PHASE", savedTutorialPhase);
        // The button type is forced to accessories so that the free gift is an accessory gift,
        // which the tutorial tests rely on.
        PlayerPrefs.SetInt("LAST_TYPEBUTTON_BUY", (int)ButtonBuyItem.TypeButton.Accesories);
        PlayerPrefs.SetInt("PLAYER_FREEGIFTS", 1);
        Host.Boot();
        Host.Click("buttonBuyItem");
        Host.Wait(1.5f);
        // The first tap opens the card and the second closes it, each followed by a wait.
        Host.Click("buttonBuyItem/rewardItem");
        Host.Wait(1.5f);
        Host.Click("buttonBuyItem/rewardItem");
        Host.Wait(1.5f);
    }

    static void PlaneWaited(double hours)
    {
        // Saved as ticks, like the beach times, so the game counts that many hours since the plane
        // last came.
        PlayerPrefs.SetString("LAST_TIME_CHECK_PLANE", DateTime.Now.AddHours(-hours).Ticks.ToString());
    }

    static bool Visible(string path) { return Host.Find(path) != null; }

    static Character Ram() { return GameManager.Instance.characterDirector.listCharacters[0].character; }

    [Fact]
    public void J19_StageItemFillsOverHoursAndATapCollectsIt() => Sandbox.Run(() =>
    {
        Play.FinishTutorials();
        // Level 2 held for 3.5 hours fills to 60: three whole hours at ten per hour per level.
        Item(2, 3.5);
        // Set before boot, the flag shows alertStage, and opening the stage clears both the flag
        // and the alert.
        PlayerPrefsX.SetBool("STAGE_ALERT", true);
        Host.Boot();
        Assert.True(Visible("alertStage"));

        OpenStage();
        Assert.False(Visible("alertStage"));
        Assert.False(PlayerPrefsX.GetBool("STAGE_ALERT"));
        // Item 1 has no saved level, so it is not on the beach.
        Assert.False(Visible("ItemStage1"));
        Assert.Equal(60, PlayerPrefs.GetInt("ITEM_STAGE_0_2_CURRENTHAPPYNESS"));
        Assert.True(Visible("coinStagePrefab(Clone)"));
        // Host.Run with "look" reports the item's animation; a full item plays Happy2.
        Assert.Contains("anim Happy2", Host.Run("look ItemStage2"));

        Host.Click("ItemStage2");
        Host.Wait(0.5f);
        Assert.Contains("labHappiness: 60", Host.Show());
        // Emptied, it is drawn empty.
        Assert.Contains("anim Happy0", Host.Run("look ItemStage2"));
        Assert.Equal(60, GameManager.Instance.playerDirector.totalHappinessEarned);
        Assert.Equal(0, PlayerPrefs.GetInt("ITEM_STAGE_0_2_CURRENTHAPPYNESS"));
        Assert.False(Visible("coinStagePrefab(Clone)"));
        // The collect writes the beach notification, here with id 1.
        Assert.Equal(1, PlayerPrefs.GetInt("NOTIFICATION_ID"));
        // A second tap on the emptied item adds nothing.
        Host.Click("ItemStage2");
        Assert.Contains("labHappiness: 60", Host.Show());

        // Dragging the beach 300 to the left moves the camera 300 to the right.
        Host.DragUI("BeachDrag", -300, 50);
        Assert.Equal(new Vector3(300, 0, 0), GameManager.Instance.menuDirector.cameraMainMenuController.transform.position);
    });

    [Theory]
    [InlineData("1 0.9 0")]
    [InlineData("3 4 120")]
    [InlineData("3 50 180")]
    public void StageHappinessGrowsByWholeHoursTimesLevelUpToItsCap(string args) => Sandbox.Run(a =>
    {
        Play.FinishTutorials();
        Item(int.Parse(a[0]), Number(a[1]));
        Host.Boot();
        OpenStage();
        Host.Click("ItemStage2");
        Assert.Equal(int.Parse(a[2]), GameManager.Instance.playerDirector.happiness);
        // The -1 default tells a notification that was never written apart from one with id 0; one
        // is written only when something is collected.
        Assert.Equal(a[2] != "0", PlayerPrefs.GetInt("NOTIFICATION_ID", -1) != -1);
    }, args.Split(' '));

    /// <summary>
    /// With notifications on, two collects leave id 2. With them off, nothing is written and GetInt
    /// returns its 0 default.
    /// </summary>
    [Theory]
    [InlineData("True 2")]
    [InlineData("False 0")]
    public void EachCollectReplacesTheFullBeachNotificationWhenNotificationsAreOn(string args) => Sandbox.Run(a =>
    {
        Play.FinishTutorials();
        PlayerPrefsX.SetBool("NOTIFICATION_ACTIVE", bool.Parse(a[0]));
        Item(1, 3);
        // Two level 1 items, each three hours old, give 30 apiece, 60 in all.
        Item(1, 3, 3);
        Host.Boot();
        OpenStage();
        Host.Click("ItemStage2");
        Host.Click("ItemStage3");
        Assert.Equal(60, GameManager.Instance.playerDirector.happiness);
        Assert.Equal(int.Parse(a[1]), PlayerPrefs.GetInt("NOTIFICATION_ID"));
    }, args.Split(' '));

    [Fact]
    public void J20_RamWearsTheChosenHeadAndKeepsItNextStart()
    {
        string device = Sandbox.NewFolder();
        Sandbox.Run(() =>
        {
            Play.FinishTutorials();
            PlayerPrefsX.SetBool("ITEM_UNLOCKED_0_H_2", true);
            Host.Boot();
            OpenRam();
            Camera cam = GameManager.Instance.menuDirector.cameraMainMenuController.camera;
            // Opening the character moves the camera to (-400, 100) and zooms it to size 0.6;
            // closing the panel returns the camera to the origin.
            Assert.Equal(new Vector3(-400, 100, 0), cam.transform.position);
            Assert.Equal(0.6f, cam.orthographicSize, 3);
            Assert.True(Visible("panelCharacter"));

            // Head 3 is locked, so the tap saves nothing and R_IDHEAD keeps the -1 default.
            Host.Click("tableCharacter/ItemHead3");
            Assert.Equal(-1, PlayerPrefs.GetInt("R_IDHEAD", -1));
            Host.Click("tableCharacter/ItemHead2");
            Assert.Equal(2, PlayerPrefs.GetInt("R_IDHEAD"));
            Assert.True(Visible("tableCharacter/ItemHead2/selected"));

            Host.Click("CloseCharacter", "PanelCharacter.OnClose");
            Host.Wait(1);
            Assert.False(Visible("panelCharacter"));
            Assert.Equal(Vector3.zero, cam.transform.position);
            // The worn head shows as the head skeleton's skin, named Head followed by the id.
            Assert.Equal("Head2", Ram().skeHead.skeleton.SkinName);
        }, device);
        // This second run only starts in the same folder, so the head must come from what the
        // first run saved.
        Sandbox.Run(() =>
        {
            Play.Start();
            OpenStage();
            Assert.Equal("Head2", Ram().skeHead.skeleton.SkinName);
        }, device);
        System.IO.Directory.Delete(device, true);
    }

    /// <summary>
    /// Each row is the unlock key, the tab, the item tapped, the saved key and the id expected in
    /// it. An unlock counts only for its own character, so head 1 unlocked for character 1 leaves
    /// Ram at 0, and a tap on the locked outfit 2 saves 0.
    /// </summary>
    [Theory]
    [InlineData("ITEM_UNLOCKED_0_H_1 TabH ItemHead1 R_IDHEAD 1")]
    [InlineData("ITEM_UNLOCKED_1_H_1 TabH ItemHead1 R_IDHEAD 0")]
    [InlineData("ITEM_UNLOCKED_0_A_3 TabA ItemAcc3 R_IDACCESORY 3")]
    [InlineData("ITEM_UNLOCKED_0_O_1 TabO ItemOutfit1 R_IDOUTFIT 1")]
    [InlineData("ITEM_UNLOCKED_0_O_1 TabO ItemOutfit2 R_IDOUTFIT 0")]
    public void ALookIsWornOnlyOnceItsKeyUnlocksItForThatCharacter(string args) => Sandbox.Run(a =>
    {
        Play.FinishTutorials();
        PlayerPrefsX.SetBool(a[0], true);
        Host.Boot();
        OpenRam();
        // The third argument passes the tab's name to the handler.
        Host.Click(a[1], "AvatarManager.OnTab", a[1]);
        Host.Wait(0.5f);
        Host.Click("tableCharacter/" + a[2]);
        Assert.Equal(int.Parse(a[4]), PlayerPrefs.GetInt(a[3]));
        // A locked outfit offers its buy button, which leads to the shop.
        if (a[2] == "ItemOutfit2")
        {
            Host.Click("tableCharacter/ItemOutfit2/buttonBuy", "ItemCharacter.OnBuy");
            Assert.Equal(PanelMainMenuButtons.TypeButton.Shop, GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.typeButtonActive);
        }
    }, args.Split(' '));

    [Fact]
    public void AnOutfitTakesOffHeadAndAccessoryAndAHeadTakesOffTheOutfit() => Sandbox.Run(() =>
    {
        Play.FinishTutorials();
        foreach (string key in new[] { "ITEM_UNLOCKED_0_H_1", "ITEM_UNLOCKED_0_A_1", "ITEM_UNLOCKED_0_O_1" }) PlayerPrefsX.SetBool(key, true);
        Host.Boot();
        OpenRam();
        Host.Click("tableCharacter/ItemHead1");
        Host.Click("TabA", "AvatarManager.OnTab", "TabA");
        Host.Wait(0.5f);
        Host.Click("tableCharacter/ItemAcc1");
        // The order is outfit, head, accessory: head 1 and accessory 1 are worn with no outfit.
        Assert.Equal(new[] { 0, 1, 1 }, new[] { PlayerPrefs.GetInt("R_IDOUTFIT"), PlayerPrefs.GetInt("R_IDHEAD"), PlayerPrefs.GetInt("R_IDACCESORY") });
        Host.Click("TabO", "AvatarManager.OnTab", "TabO");
        Host.Wait(0.5f);
        Host.Click("tableCharacter/ItemOutfit1");
        // Wearing outfit 1 clears both head and accessory to 0.
        Assert.Equal(new[] { 1, 0, 0 }, new[] { PlayerPrefs.GetInt("R_IDOUTFIT"), PlayerPrefs.GetInt("R_IDHEAD"), PlayerPrefs.GetInt("R_IDACCESORY") });
        Host.Click("TabH", "AvatarManager.OnTab", "TabH");
        Host.Wait(0.5f);
        Host.Click("tableCharacter/ItemHead1");
        // Head 1 takes the outfit off again, but the accessory stays off.
        Assert.Equal(new[] { 0, 1, 0 }, new[] { PlayerPrefs.GetInt("R_IDOUTFIT"), PlayerPrefs.GetInt("R_IDHEAD"), PlayerPrefs.GetInt("R_IDACCESORY") });
    });

    [Fact]
    public void TheLookIsStillSavedAfterLeavingTheStageAndComingBack() => Sandbox.Run(() =>
    {
        Play.FinishTutorials();
        PlayerPrefsX.SetBool("ITEM_UNLOCKED_0_H_1", true);
        Host.Boot();
        OpenRam();
        // Closing the panel, going Home and reopening checks that a choice is still saved on the
        // second opening.
        Host.Click("CloseCharacter", "PanelCharacter.OnClose");
        Host.Click("buttonHome", "PanelMainMenuButtons.OnMain");
        Host.Wait(1);
        OpenRam();
        Host.Click("tableCharacter/ItemHead1");
        Assert.Equal(1, PlayerPrefs.GetInt("R_IDHEAD"));
    });

    [Fact]
    public void J21_FirstAccessoryGiftLeadsThroughDressingRam() => Sandbox.Run(() =>
    {
        // A saved phase of 0 lets the accessory gift start the tutorial.
        OpenAccessoryGift(0);
        Assert.Contains("You got a new accessory!", Host.Show());
        foreach (string text in new[] { "Tap a character on the beach", "Choose the accessory you just won" })
        {
            Host.Click("mainCollider", "PanelTutorial.OnTapTutorial");
            Host.Wait(1.5f);
            Assert.Contains(text, Host.Show());
        }
        Host.Click("mainCollider", "PanelTutorial.OnTapTutorial");
        Host.Wait(1.5f);
        // The guided taps go to the stage, the character, its accessory and close, in that order,
        // each with a wait for the next step.
        foreach (string button in new[] { "buttonStage", "buttonRam", "buttonRamAcc", "buttonClose" })
        {
            Host.Click(button, "PanelTutorial.OnSpecialTaps");
            Host.Wait(1.5f);
        }
        Assert.Equal("Looking good!", GameManager.Instance.characterDirector.listCharacters[0].labChat.text);
        Host.Click("mainCollider", "PanelTutorial.OnTapTutorial");
        Host.Wait(1.5f);
        // Finishing saves the Finished phase, leaves R_IDHEAD at 2, and closes both the tutorial
        // collider and the character panel.
        Assert.Equal((int)TutorialDirector.TutorialAccPhase.Finished, PlayerPrefs.GetInt("CURRENT_TUTORIAL_ACC_PHASE"));
        Assert.Equal(2, PlayerPrefs.GetInt("R_IDHEAD"));
        Assert.False(Visible("mainCollider"));
        Assert.False(Visible("panelCharacter"));
    });

    /// <summary>
    /// A saved phase of 3 shows the accessory message again; a saved phase of 8 does not.
    /// </summary>
    [Theory]
    [InlineData("3 True")]
    [InlineData("8 False")]
    public void AnAccessoryTutorialLeftEarlyStartsAgainWithTheNextAccessory(string args) => Sandbox.Run(a =>
    {
        OpenAccessoryGift(int.Parse(a[0]));
        Assert.Equal(bool.Parse(a[1]), Host.Show().Contains("You got a new accessory!"));
    }, args.Split(' '));

    [Fact]
    public void J22_PlaneAfterItsWaitGivesAGiftForAWatchedVideo() => Sandbox.Run(() =>
    {
        Play.FinishTutorials();
        // Three hours since the last plane is past its two-hour wait, so the plane comes at boot
        // with an alert.
        PlaneWaited(3);
        Host.Boot();
        Assert.True(Visible("alertPlane"));
        OpenStage();
        Assert.False(Visible("alertPlane"));
        Assert.True(Host.Find("plane").transform.localPosition.x < 1100);

        Host.Click("plane");
        Host.Wait(0.5f);
        // With no video loaded, tapping the plane shows a message and grants nothing.
        Assert.Contains("No videos available right now", Host.Show());
        Host.Click("panelShowMessage", "PanelShowMessage.OnOk");

        // Setting the ads manager to Rewarded makes the next video count as watched to the end.
        AdsManager.instance.loadedVideo = AdsManager.ResponseVideoRewards.Rewarded;
        Host.Click("plane");
        Host.Wait(2);
        // Once the video is watched the plane leaves, and the reward waits on the stage screen to
        // be tapped.
        Assert.False(Visible("plane"));
        Host.Click("stageScreen/reward", "RewardStandard.TapReward");
        Host.Wait(2);
        string screen = Host.Show();
        PlayerDirector player = GameManager.Instance.playerDirector;
        // Coins are 40-70 % of the gift price (100), or 5 gems, or both.
        Assert.True(player.gems == 5 || player.happiness >= 40 && player.happiness <= 70, screen);
        Assert.Contains("labGems: " + player.gems, screen);
        Assert.Contains("labHappiness: " + player.happiness, screen);
    });

    [Theory]
    [InlineData("Closed")]
    [InlineData("Failed")]
    public void APlaneVideoNotWatchedToTheEndGivesNothing(string args) => Sandbox.Run(a =>
    {
        Play.FinishTutorials();
        PlaneWaited(3);
        Host.Boot();
        OpenStage();
        // The row's name is parsed into the video response; both Closed and Failed end the video
        // before the reward.
        AdsManager.instance.loadedVideo = (AdsManager.ResponseVideoRewards)Enum.Parse(typeof(AdsManager.ResponseVideoRewards), a[0]);
        Host.Click("plane");
        Host.Wait(3);
        Assert.False(Visible("plane"));
        Assert.False(Visible("stageScreen/reward"));
        // Neither happiness nor gems is granted, so their sum stays at 0.
        Assert.Equal(0, GameManager.Instance.playerDirector.happiness + GameManager.Instance.playerDirector.gems);
    }, args.Split(' '));

    /// <summary>
    /// 1.5 hours is short of the two-hour wait and 2.5 hours is past it.
    /// </summary>
    [Theory]
    [InlineData("1.5 False")]
    [InlineData("2.5 True")]
    public void ThePlaneComesTwoHoursAfterTheLastAndFliesOffUntapped(string args) => Sandbox.Run(a =>
    {
        Play.FinishTutorials();
        PlaneWaited(Number(a[0]));
        // The saved time is kept so the test can see whether boot writes a new one.
        string saved = PlayerPrefs.GetString("LAST_TIME_CHECK_PLANE");
        Host.Boot();
        bool shown = bool.Parse(a[1]);
        Assert.Equal(shown, Visible("alertPlane"));
        // Showing the plane starts the next wait.
        Assert.Equal(shown, saved != PlayerPrefs.GetString("LAST_TIME_CHECK_PLANE"));
        OpenStage();
        Assert.Equal(shown, Visible("plane"));
        // Left untapped, the plane is gone after the wait of 6.
        Host.Wait(6);
        Assert.False(Visible("plane"));
    }, args.Split(' '));

    /// <summary>
    /// 0.5 hours is 30 minutes, past ten; 0.1 hours is 6 minutes, short of it. Neither reaches the
    /// two hours needed at boot, so no alert shows there.
    /// </summary>
    [Theory]
    [InlineData("0.5 True")]
    [InlineData("0.1 False")]
    public void ThePlaneMeetsThePlayerHomeFromAGameOnceTenMinutesPassed(string args) => Sandbox.Run(a =>
    {
        Play.FinishTutorials();
        PlaneWaited(Number(a[0]));
        Host.Boot();
        Assert.False(Visible("alertPlane"));
        Play.StartRun("Easy");
        // Pausing and going Home ends the run, and that return is when the ten-minute wait is
        // checked.
        Host.Click("buttonPause", "PanelInfoGameBase.OnPause");
        Host.Click("panelPause", "PanelPause.OnHome");
        Host.Wait(2);
        Assert.Equal(bool.Parse(a[1]), Visible("alertPlane"));
    }, args.Split(' '));

    [Fact]
    public void J23_AlbumShowsEachCharactersMinigamesAccessoriesAndCostumes() => Sandbox.Run(() =>
    {
        Play.FinishTutorials();
        PlayerPrefsX.SetBool("ITEM_UNLOCKED_1_A_3", true);
        PlayerPrefsX.SetBool("ITEM_UNLOCKED_1_O_2", true);
        PlayerPrefsX.SetBool("B4Single_UNLOCKED", true);
        Host.Boot();
        Host.Click("buttonCollection", "PanelMainMenuButtons.OnCollection");
        Assert.Contains("labMinigames: Minigames 1/8 | labAccesories: Accessories 0/6 | labCostumes: Costumes 0/3", Host.Show());

        // Tab1 counts the unlocks saved under index 1: accessory 3 and outfit 2.
        Host.Click("Tab1", "PanelCollectionScreen.OnTab", "Tab1");
        Host.Wait(0.1f);
        Assert.Contains("labMinigames: Minigames 6/12 | labAccesories: Accessories 1/6 | labCostumes: Costumes 1/3", Host.Show());
        PanelCollectionScreen album = GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.collectionScreen;
        ItemMiniGame b4 = album.listSingleMinigame[3], b6 = album.listSingleMinigame[5];
        // B4 is unlocked, so its icon is active; B6 is locked and its icon object is inactive.
        Assert.Equal(new object[] { "B4", true, "B6", false }, new object[] { b4.icon.spriteName, b4.icon.gameObject.activeSelf, b6.icon.spriteName, b6.icon.gameObject.activeSelf });
        Assert.True(Visible("tableItems/ItemAcc3/sprIcon"));
        Assert.True(Visible("tableItems/ItemAcc2/sprIconOff"));
        // The owned outfit 2 has no buy button, while the locked outfit 1 has one and opens the
        // shop.
        Assert.False(Visible("tableCostumes/ItemOutfit2/buttonBuy"));
        Host.Click("tableCostumes/ItemOutfit1/buttonBuy", "ItemCharacter.OnBuy");
        Assert.Equal(PanelMainMenuButtons.TypeButton.Shop, GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.typeButtonActive);

        Host.Click("Tab2", "PanelCollectionScreen.OnTab", "Tab2");
        // Tab2 has no content: it shows Coming soon and hides the scroll.
        Assert.Contains("labComing: Coming soon", Host.Show());
        Assert.False(album.scroll.gameObject.activeSelf);
        // Going back to Tab0 brings back its own counts.
        Host.Click("Tab0", "PanelCollectionScreen.OnTab", "Tab0");
        Assert.Contains("labMinigames: Minigames 1/8 |", Host.Show());
    });
}
