// The scene's parts for gifts, the shop and the store: the gift button and its card, the shop's
// items, the buy-gems popup's items and the costume share picture.
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

public static partial class Scenes
{
    static partial void Shop(MenuDirector menu)
    {
        PanelMainMenuButtons buttons = menu.panelMainMenu.panelMainMenuButtons;
        ButtonBuyItem gift = buttons.mainScreen.buttonBuyItem;
        gift.colorON = Color.white;
        gift.colorOFF = Color.grey;
        gift.iconNormal = new Texture2D(4, 4) { name = "GiftNormal" };
        gift.iconFull = new Texture2D(4, 4) { name = "GiftFull" };
        gift.labFree.text = "Free";
        Build.Add<UILabel>("labAllUnlocked", gift.fullUnlocked.transform).text = "All unlocked";
        Card(gift.rewardItem);
        Card(buttons.shopScreen.rewardItem);

        // The shop's list, as the page shows it: the starter pack, the gem packs (real money), happiness for
        // gems, then every costume for gems. Prices and amounts are scene data the code cannot tell: the
        // packs give what PurchaseDirector grants, and happiness and costumes cost the plainest round numbers.
        Transform grid = buttons.shopScreen.scroll.transform;
        var items = new List<ItemShop>();
        var starter = Item(Build.Add<ItemShopSpecial>("StarterPack", grid), PurchaseDirector.kStarterPack, ItemShop.TypeButton.Gem, 500, 0, true);
        starter.amountGifts = 6;
        items.Add(starter);
        string[] packs = { PurchaseDirector.kPack1, PurchaseDirector.kPack2, PurchaseDirector.kPack3 };
        int[] gems = { 50, 150, 500 };
        for (int i = 0; i < 3; i++)
            items.Add(Item(Build.Add<ItemShop>("Pack" + (i + 1), grid), packs[i], ItemShop.TypeButton.Gem, gems[i], 0, true));
        int[] happiness = { 100, 600, 1500 }, happinessCost = { 10, 50, 100 };
        for (int i = 0; i < 3; i++)
            items.Add(Item(Build.Add<ItemShop>("Happiness" + (i + 1), grid), "happiness_" + happiness[i], ItemShop.TypeButton.Happiness, happiness[i], happinessCost[i], true));
        foreach (CharacterMainMenu c in Object.FindObjectOfType<CharacterDirector>().listCharacters)
            for (int n = 1; n <= c.amountOutfits; n++)
            {
                string id = c.idCharacter + "_O_" + n;
                ItemShop outfit = Item(Build.Add<ItemShop>("Outfit" + id, grid), "outfit_" + id, ItemShop.TypeButton.Outfit, 0, 30, true);
                outfit.idOutfit = id;
                items.Add(outfit);
            }
        buttons.shopScreen.listItems = items;

        // The buy-gems popup holds the three gem packs again.
        PanelShowMessage message = menu.panelShowMessage;
        for (int i = 0; i < 3; i++)
            Item(i == 0 ? message.item1 : i == 1 ? message.item2 : message.item3, packs[i], ItemShop.TypeButton.Gem, gems[i], 0, false);

        // The costume share picture: a 64x64 frame with the costume's picture stamped at (16, 16).
        message.widgetCostumes.imageShareLocal = new Texture2D(64, 64) { name = "ShareCostumes" };
        message.widgetCostumes.posX = message.widgetCostumes.posY = 16;
        // The popup's panels for the shop and the rating: their titles and buttons.
        Transform rate = message.listPanels[(int)PanelShowMessage.TypePanel.Rate].transform;
        Build.Add<UILabel>("labRate", rate).text = "Do you like the game? Rate us!";
        Build.Add<UISprite>("ButtonRate", rate);
        foreach (PanelShowMessage.TypePanel type in new[] { PanelShowMessage.TypePanel.BuyMessage, PanelShowMessage.TypePanel.Rate, PanelShowMessage.TypePanel.Costumes })
            Build.Add<UISprite>("ButtonOk", message.listPanels[(int)type].transform);
        Build.Add<UILabel>("labShareCostumes", message.listPanels[(int)PanelShowMessage.TypePanel.Costumes].transform).text = "Share your new costume!";
        Build.Add<UILabel>("labBuyGems", message.listPanels[(int)PanelShowMessage.TypePanel.BuyMessage].transform).text = "Get more gems";
    }

    /// <summary>The card reveal: its front card's "Finish" animation carries the ShowCard event that turns the card.</summary>
    static void Card(RewardItem card)
    {
        card.skeCard.skeletonDataAsset = new SkeletonDataAsset { name = "Card", events = new List<string> { "Finish/ShowCard" } };
    }

    static T Item<T>(T item, string id, ItemShop.TypeButton type, int amount, int gemsNeeded, bool shopItem) where T : ItemShop
    {
        Build.Fill(item);
        item.isActive = true;
        item.idProduct = id;
        item.typeButton = type;
        item.isRealMoney = type == ItemShop.TypeButton.Gem;
        item.amountCoins = amount;
        item.amountGemsNeeded = gemsNeeded;
        item.shopItem = shopItem;
        // The gem price is the label's own text; real-money prices come from the store in Setup.
        if (!item.isRealMoney) item.labPrice.text = gemsNeeded.ToString();
        item.bought.SetActive(false);
        return item;
    }
}
