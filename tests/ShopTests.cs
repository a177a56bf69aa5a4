// Gifts, the shop and the store, driven from the host's scenes as a player would.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// Paths the tests tap and look up: the gift button on Home, the reward card it opens, and the
    /// reward card on the shop screen. A card that Host.Find cannot find means nothing was granted,
    /// or the card was closed.
    /// </summary>
    const string Gift = "buttonBuyItem", GiftCard = "buttonBuyItem/rewardItem", ShopCard = "shopScreen/rewardItem";

    [Fact]
    public void J14_GiftPaidWithHappinessRevealsAndUnlocksAMinigame() => Sandbox.Run(() =>
    {
        // 250 happiness pays for the first gift at 100 and leaves the 150 checked below. The price
        // label then moves from 100 to 200 for the next gift.
        PlayerPrefs.SetInt("PLAYER_HAPPINESS", 250);
        Play.Start();
        Assert.Contains("labCoin: 100", Host.Show());
        Host.Click(Gift);
        OpenCard(GiftCard);
        string screen = Host.Show();
        Assert.Contains("labResult: New minigame!", screen);
        Assert.Contains("labHappiness: 150 |", screen);
        Assert.Contains("labCoin: 200", screen);
        // The card's sprite name is also the prefix of the won minigame's "Single_UNLOCKED" key,
        // so the unlock can be checked whichever minigame was drawn.
        string won = Host.Find(GiftCard + "/item").GetComponent<UISprite>().spriteName;
        Assert.Equal(1, PlayerPrefs.GetInt(won + "Single_UNLOCKED"));
        Assert.Equal(11, PlayerPrefs.GetInt("PLAYER_MINIGAMES_UNLOCKED"));
        Assert.Equal(1, PlayerPrefs.GetInt("NUM_ITEM_GIFT_OPEN"));
        // Tapping the opened card closes it.
        Host.Click(GiftCard);
        Assert.Null(Host.Find(GiftCard));
    });

    [Fact]
    public void J15_RatePromptAfterTenthGiftAndRatingIsSaved() => Sandbox.Run(() =>
    {
        // 5000 happiness pays for the gift whatever its price, and with 9 already opened this gift
        // is the tenth.
        PlayerPrefs.SetInt("PLAYER_HAPPINESS", 5000);
        PlayerPrefs.SetInt("NUM_ITEM_GIFT_OPEN", 9);
        Play.Start();
        OpenGift();
        Assert.Contains("labRate: ", Host.Show());
        // Rating through the prompt writes SHOW_RATE as false, so the true default passed to
        // GetBool below cannot make the check pass.
        Host.Click("Rate/ButtonRate", "PanelShowMessage.OnRate");
        Assert.DoesNotContain("labRate: ", Host.Show());
        Assert.False(PlayerPrefsX.GetBool("SHOW_RATE", true));
    });

    [Fact]
    public void J16_ShopTurnsGemsIntoHappiness() => Sandbox.Run(() =>
    {
        // 30 gems buy one Happiness1 pack at 10 gems for 100 happiness, which leaves 20 gems.
        // Spent gems and earned happiness are kept under their own keys.
        PlayerPrefs.SetInt("PLAYER_GEMS", 30);
        Play.Start();
        Host.Click("buttonShop", "PanelMainMenuButtons.OnShop");
        Assert.Equal("600", Label("Happiness2/labCoin"));
        Host.Click("Happiness1");
        string screen = Host.Show();
        Assert.Contains("labGems: 20 |", screen);
        Assert.Contains("labHappiness: 100 |", screen);
        Assert.Equal(10, PlayerPrefs.GetInt("PLAYER_GEMS_SPENTS"));
        Assert.Equal(100, PlayerPrefs.GetInt("PLAYER_HAPPINESS_EARNED"));
    });

    [Fact]
    public void J17_ShopCostumeForGemsThenTheSharePopup() => Sandbox.Run(() =>
    {
        // The costume costs 30 gems, so 40 leaves the 10 checked below.
        PlayerPrefs.SetInt("PLAYER_GEMS", 40);
        Play.Start();
        // The album's locked costume has a buy button that opens the shop.
        Host.Click("tableCostumes/ItemOutfit2/buttonBuy", "ItemCharacter.OnBuy");
        Host.Click("Outfit0_O_2");
        OpenCard(ShopCard);
        Assert.Contains("labResult: Costumes", Host.Show());
        // The card's sprite is R_O_2 while the unlock key is ITEM_UNLOCKED_0_O_2, so the leading R
        // stands for character 0, as the "RBL" mapping in the gift rotation test also expects.
        Assert.Equal("R_O_2", Host.Find(ShopCard + "/item").GetComponent<UISprite>().spriteName);
        Assert.NotNull(Host.Find("Outfit0_O_2/bought"));
        Assert.True(PlayerPrefsX.GetBool("ITEM_UNLOCKED_0_O_2"));
        // Buying a costume also sets STAGE_ALERT, the flag that makes alertStage show.
        Assert.True(PlayerPrefsX.GetBool("STAGE_ALERT"));
        Assert.Contains("labGems: 10 |", Host.Show());
        // Closing the shop card brings up the share popup for the new costume.
        Host.Click(ShopCard);
        Assert.Contains("labShareCostumes: ", Host.Show());
        // The share picture has the costume's picture stamped on its frame.
        var picture = (Texture2D)Host.Find("widgetCostumes/imageShare").GetComponent<UITexture>().mainTexture;
        // The pixel at (20,20) lies inside the stamped picture. Its red and blue channels, rounded
        // from the 0-1 range to bytes, must come out as 200 and 40.
        Color stamped = picture.GetPixel(20, 20);
        Assert.Equal(200, Mathf.RoundToInt(stamped.r * 255));
        Assert.Equal(40, Mathf.RoundToInt(stamped.b * 255));
        // The two opposite corners must still match each other.
        Assert.Equal(picture.GetPixel(0, 0), picture.GetPixel(63, 63));
        Host.Click("Costumes/ButtonOk", "PanelShowMessage.OnOk");
        Assert.DoesNotContain("labShareCostumes: ", Host.Show());
    });

    [Fact]
    public void J18_StoreChargesOnlyWhenPaidForTheStarterPackAndRestoreGrantsNothing() => Sandbox.Run(() =>
    {
        Play.Start();
        Host.Click("buttonShop", "PanelMainMenuButtons.OnShop");
        Assert.Equal("6 free gifts", Label("StarterPack/labGifts"));
        // Before StorePays is set, the tap grants nothing: no gems and no starter-pack flag.
        Host.Click("StarterPack");
        Assert.Contains("labGems: 0 |", Host.Show());
        Assert.False(PlayerPrefsX.GetBool("STARTER_PACK_BOUGHT"));

        // From here the store completes purchases. The same tap now grants 500 gems and six free
        // gifts, removes the pack from the shop and shows the gift as free.
        UnityPurchasing.StorePays = true;
        Host.Click("StarterPack");
        Assert.Contains("labGems: 500 |", Host.Show());
        Assert.True(PlayerPrefsX.GetBool("STARTER_PACK_BOUGHT"));
        Assert.Equal(6, PlayerPrefs.GetInt("PLAYER_FREEGIFTS"));
        Assert.Null(Host.Find("StarterPack"));
        Assert.Contains("labFree: Free", Host.Show());

        // Play.Logged returns what the call writes to the log. Restoring only reports that it is
        // not supported, and the 500 gems from the pack stay as they were.
        Assert.Contains("Not supported on this platform", Play.Logged(() => GameManager.Instance.purchaseDirector.RestorePurchases()));
        Assert.Equal(500, PlayerPrefs.GetInt("PLAYER_GEMS"));
    });

    [Fact]
    public void GameOverWithoutGemsOpensTheBuyGemsPopupWhosePackPaysTheLife() => Sandbox.Run(() =>
    {
        Play.Start();
        UnityPurchasing.StorePays = true;
        Play.StartRun("Easy");
        // The game over panel is fetched before the run ends so that Play.Until can poll it,
        // giving up after 60.
        GameObject over = GameManager.Instance.gameDirector.panelGameScene.panelGameOver.gameObject;
        Play.Until(() => over.activeInHierarchy, 60);
        // With zero gems, asking for a life opens the buy-gems popup instead of charging.
        Host.Click("panelGameOver", "PanelGameOver.OnLife");
        Assert.Contains("labBuyGems: ", Host.Show());
        Assert.Equal("50", Label("item1/labCoin"));
        // Pack item1, bought with the paying store, credits the 50 gems its label shows, and the
        // game over panel updates at once.
        Host.Click("item1");
        Assert.Equal("50", Label("panelGameOver/labGems"));
        Host.Click("BuyMessage/ButtonOk", "PanelShowMessage.OnOk");
        // The life's price is read from the panel rather than fixed here, and the gems left must
        // be 50 minus it; a cost of 20, for example, leaves 30.
        int cost = int.Parse(Label("panelGameOver/labGemsCost"));
        Host.Click("panelGameOver", "PanelGameOver.OnLife");
        Assert.Equal(50 - cost, PlayerPrefs.GetInt("PLAYER_GEMS"));
        Assert.DoesNotContain("labBuyGems: ", Host.Show());
    });

    [Fact]
    public void GiftRefusedWithMessageWhenHappinessIsShort() => Sandbox.Run(() =>
    {
        // 99 is one short of the first gift's price of 100.
        PlayerPrefs.SetInt("PLAYER_HAPPINESS", 99);
        Play.Start();
        Host.Click(Gift);
        Assert.Contains("labMessage: You need more happiness to open a gift.", Host.Show());
        Assert.Null(Host.Find(GiftCard));
        Assert.Equal(Color.grey, Host.Find(Gift + "/background").GetComponent<UISprite>().color);
        Assert.Equal(99, PlayerPrefs.GetInt("PLAYER_HAPPINESS"));
        Assert.Equal(0, PlayerPrefs.GetInt("NUM_ITEM_GIFT_OPEN"));
    });

    [Fact]
    public void FreeGiftIsSpentBeforeHappinessAndStillRaisesTheCost() => Sandbox.Run(() =>
    {
        PlayerPrefs.SetInt("PLAYER_HAPPINESS", 1000);
        // A free gift is spent first: happiness stays at 1000 and the free count drops to 0. The
        // price label still moves on to 200, as if 100 had been paid.
        PlayerPrefs.SetInt("PLAYER_FREEGIFTS", 1);
        Play.Start();
        Assert.Contains("labFree: Free", Host.Show());
        // While a free gift is waiting, the label reads Free and not the 100 price.
        Assert.DoesNotContain("labCoin: 100", Host.Show());
        OpenGift();
        Assert.Equal(0, PlayerPrefs.GetInt("PLAYER_FREEGIFTS"));
        Assert.Equal(1000, PlayerPrefs.GetInt("PLAYER_HAPPINESS"));
        Assert.Contains("labCoin: 200", Host.Show());
        Assert.DoesNotContain("labFree: Free", Host.Show());
    });

    [Fact]
    public void GiftsTakeTurnsSingleMinigameAccessoryMultiplayerMinigameBeachItem() => Sandbox.Run(() =>
    {
        PlayerPrefs.SetInt("PLAYER_HAPPINESS", 1000);
        Play.Start();
        // Four gifts from a fresh start come in a fixed turn: single minigame, accessory,
        // multiplayer minigame, beach item. Each result holds the card's text and its sprite name.
        string[] single = OpenGift(), acc = OpenGift(), multi = OpenGift(), beach = OpenGift();
        Assert.Equal("New minigame!", single[0]);
        Assert.True(PlayerPrefsX.GetBool(single[1] + "Single_UNLOCKED"));
        Assert.Equal("New accessory!", acc[0]);
        // The sprite's first letter picks the character: "RBL".IndexOf maps R, B and L to 0, 1 and
        // 2, so sprite "L_A_3" checks key "ITEM_UNLOCKED_2_A_3".
        Assert.True(PlayerPrefsX.GetBool("ITEM_UNLOCKED_" + "RBL".IndexOf(acc[1][0]) + acc[1].Substring(1)));
        Assert.Equal(1, PlayerPrefs.GetInt("PLAYER_ACCESORIES_UNLOCKED"));
        Assert.Equal("New minigame!", multi[0]);
        // A multiplayer minigame is unlocked under either a Versus or a Cooperative key, so either
        // one passes.
        Assert.True(PlayerPrefsX.GetBool(multi[1] + "Versus_UNLOCKED") || PlayerPrefsX.GetBool(multi[1] + "Cooperative_UNLOCKED"));
        Assert.Equal(12, PlayerPrefs.GetInt("PLAYER_MINIGAMES_UNLOCKED"));
        Assert.Equal("New beach item!", beach[0]);
        // The third underscore-separated part of the sprite name is the beach item's number, used
        // in its level key.
        Assert.Equal(1, PlayerPrefs.GetInt("ITEM_STAGE_0_" + beach[1].Split('_')[2] + "_LEVEL"));
        Assert.Equal(1, PlayerPrefs.GetInt("PLAYER_BEACH_ITEMS"));
        Assert.True(PlayerPrefsX.GetBool("STAGE_ALERT"));
        // Each gift costs 100 more than the last (100, 200, 300, 400), which uses up all 1000.
        Assert.Equal(1000 - 100 - 200 - 300 - 400, PlayerPrefs.GetInt("PLAYER_HAPPINESS"));
    });

    [Fact]
    public void LastThingLeftIsGrantedThenTheGiftShowsAllUnlocked()
    {
        // Both runs use one folder, so the second run boots on what the first saved. The folder is
        // deleted at the end.
        string folder = Sandbox.NewFolder();
        Sandbox.Run(() =>
        {
            Play.Start();
            PanelSettings settings = GameManager.Instance.menuDirector.panelSettings;
            // Everything is unlocked through the settings panel, then one accessory of character 2
            // is locked again so that it is the only prize left.
            settings.UnlockMinigames();
            settings.UnlockAcc();
            settings.UnlockItems();
            PlayerPrefsX.SetBool("ITEM_UNLOCKED_2_A_3", false);
            PlayerPrefs.SetInt("PLAYER_HAPPINESS", 1000);
        }, folder);
        Sandbox.Run(() =>
        {
            Play.Start();
            Assert.Equal(new[] { "New accessory!", "L_A_3" }, OpenGift());
            Assert.True(PlayerPrefsX.GetBool("ITEM_UNLOCKED_2_A_3"));
            Assert.Contains("labAllUnlocked: All unlocked", Host.Show());
            // With everything unlocked, the gift opens no card and charges nothing, so happiness
            // stays at 900: the 1000 less the single 100 gift.
            Host.Click(Gift);
            Assert.Null(Host.Find(GiftCard));
            Assert.Equal(900, PlayerPrefs.GetInt("PLAYER_HAPPINESS"));
        }, folder);
        Directory.Delete(folder, true);
    }

    /// <summary>
    /// Each row gives the gifts already opened, the saved SHOW_RATE, and whether the prompt appears
    /// after one more gift. Gift 15 is not a tenth, 50 is, 60 is past fifty, and 20 is a tenth but
    /// rating is off.
    /// </summary>
    [Theory]
    [InlineData(14, true, false)]
    [InlineData(49, true, true)]
    [InlineData(59, true, false)]
    [InlineData(19, false, false)]
    public void RatePromptOnlyAtEachTenthGiftUpToFiftyUntilRated(int opened, bool askRate, bool prompt) => Sandbox.Run(c =>
    {
        PlayerPrefs.SetInt("PLAYER_HAPPINESS", 100000);
        PlayerPrefs.SetInt("NUM_ITEM_GIFT_OPEN", int.Parse(c[0]));
        PlayerPrefsX.SetBool("SHOW_RATE", bool.Parse(c[1]));
        Play.Start();
        OpenGift();
        Assert.Equal(bool.Parse(c[2]), Host.Show().Contains("labRate: "));
    }, opened.ToString(), askRate.ToString(), prompt.ToString());

    [Fact]
    public void DismissedRatePromptAsksAgainAtTheNextTenthGift() => Sandbox.Run(() =>
    {
        PlayerPrefs.SetInt("PLAYER_HAPPINESS", 100000);
        PlayerPrefs.SetInt("NUM_ITEM_GIFT_OPEN", 9);
        Play.Start();
        OpenGift();
        // OK dismisses the prompt without rating, so SHOW_RATE stays true and the prompt returns
        // at gift 20, ten gifts later.
        Host.Click("Rate/ButtonOk", "PanelShowMessage.OnOk");
        Assert.DoesNotContain("labRate: ", Host.Show());
        Assert.True(PlayerPrefsX.GetBool("SHOW_RATE", true));
        for (int i = 0; i < 10; i++) OpenGift();
        Assert.Contains("labRate: ", Host.Show());
    });

    [Theory]
    [InlineData("Happiness1")]
    [InlineData("Outfit1_O_1")]
    public void ShopRefusesWhenGemsAreShort(string item) => Sandbox.Run(c =>
    {
        // 9 gems is one short of the 10-gem happiness pack. The costume is refused too, and gems,
        // happiness and the costume's unlock all stay unchanged.
        PlayerPrefs.SetInt("PLAYER_GEMS", 9);
        Play.Start();
        Host.Click("buttonShop", "PanelMainMenuButtons.OnShop");
        Host.Click(c[0]);
        string screen = Host.Show();
        Assert.Contains("labMessage: You don't have enough gems.", screen);
        Assert.Contains("labGems: 9 |", screen);
        Assert.Contains("labHappiness: 0 |", screen);
        Assert.Null(Host.Find(ShopCard));
        Assert.False(PlayerPrefsX.GetBool("ITEM_UNLOCKED_1_O_1"));
    }, item);

    [Fact]
    public void BoughtCostumeStaysBoughtAfterRestartAndIsNotSoldAgain()
    {
        string folder = Sandbox.NewFolder();
        Sandbox.Run(() =>
        {
            // The costume costs 30, leaving 70 gems, which must still be there after the repeat
            // tap in the next run.
            PlayerPrefs.SetInt("PLAYER_GEMS", 100);
            Play.Start();
            Host.Click("buttonShop", "PanelMainMenuButtons.OnShop");
            Host.Click("Outfit2_O_3");
        }, folder);
        Sandbox.Run(() =>
        {
            Play.Start();
            Host.Click("buttonShop", "PanelMainMenuButtons.OnShop");
            Assert.NotNull(Host.Find("Outfit2_O_3/bought"));
            Assert.Null(Host.Find("Outfit2_O_2/bought"));
            // Tapping a costume already owned does nothing: no card, no message, no charge.
            Host.Click("Outfit2_O_3");
            Assert.Null(Host.Find(ShopCard));
            Assert.DoesNotContain("labMessage", Host.Show());
            Assert.Equal(70, PlayerPrefs.GetInt("PLAYER_GEMS"));
        }, folder);
        Directory.Delete(folder, true);
    }

    [Theory]
    [InlineData("Pack2", 150, 0, false)]
    public void EachProductGrantsItsGems(string item, int gems, int gifts, bool starter) => Sandbox.Run(c =>
    {
        Play.Start();
        UnityPurchasing.StorePays = true;
        Host.Click("buttonShop", "PanelMainMenuButtons.OnShop");
        Host.Click(c[0]);
        Assert.Contains("labGems: " + c[1] + " |", Host.Show());
        // The run starts with no gems, so the earned total matches the whole gem count.
        Assert.Equal(int.Parse(c[1]), PlayerPrefs.GetInt("PLAYER_GEMS_EARNED"));
        Assert.Equal(int.Parse(c[2]), PlayerPrefs.GetInt("PLAYER_FREEGIFTS"));
        Assert.Equal(bool.Parse(c[3]), PlayerPrefsX.GetBool("STARTER_PACK_BOUGHT"));
    }, item, gems.ToString(), gifts.ToString(), starter.ToString());

    /// <summary>Opens the gift on Home, turns its card and closes it; returns what the card said and showed.</summary>
    static string[] OpenGift()
    {
        Host.Click(Gift);
        OpenCard(GiftCard);
        // Both values are read before the closing tap, since the card is gone after it.
        string[] card = { Label(GiftCard + "/labResult"), Host.Find(GiftCard + "/item").GetComponent<UISprite>().spriteName };
        Host.Click(GiftCard);
        return card;
    }

    /// <summary>Waits for the card's intro, taps it open and waits until it can be closed.</summary>
    static void OpenCard(string card)
    {
        // Callers read the card and tap it closed right after the second wait, so the card must
        // have finished opening by then.
        Host.Wait(1.2f);
        Host.Click(card);
        Host.Wait(1.6f);
    }

    /// <summary>
    /// Host.Find returns null for a path not on screen, so a missing label fails here with an
    /// exception and not an assertion.
    /// </summary>
    static string Label(string path) { return Host.Find(path).GetComponent<UILabel>().text; }
}
