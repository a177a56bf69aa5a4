/*
 * Drives a shop button for gem packs, happiness or outfits. Setup fills the labels: the store
 * price for real-money items and the amount for non-outfit items. For outfits it reads the saved
 * unlock flag from PlayerPrefsX. OnClick hands real-money products to the purchase director and
 * otherwise spends gems locally. Only the Happiness and Outfit branches change player stats.
 * Happiness adds amountCoins happiness; Outfit unlocks the outfit, shows its reward card and
 * rebuilds the shop screen.
 */
using UnityEngine;
using Spine.Unity;
using SmartLocalization;

public class ItemShop : MonoBehaviour {
	public bool isActive;

	public UILabel labCoin;
	public UILabel labPrice;
	public GameObject icon;
	public GameObject bought;
	public SkeletonAnimation skeHappinessExplossion;

	public enum TypeButton {Gem, Happiness, Outfit};

	public string idProduct;
	public string idOutfit;
	public TypeButton typeButton;

	public int amountCoins;
	public int amountGemsNeeded;
	public bool boughtItem;
	public bool isRealMoney;
	public bool shopItem;

	/// <summary>
	/// Virtual so subclasses can run this base setup and then fill their own labels.
	/// </summary>
	public virtual void Setup(){
		if (isRealMoney){
			labPrice.text = GameManager.Instance.purchaseDirector.GetProductCurrency(idProduct);
		}

		if (typeButton != TypeButton.Outfit){
			labCoin.text =  amountCoins.ToString();
		}

		if (typeButton == TypeButton.Outfit){
			// Outfits show the bought marker from the saved unlock flag and leave labCoin
			// untouched.
			boughtItem = (PlayerPrefsX.GetBool("ITEM_UNLOCKED_" + idOutfit));
			bought.SetActive(boughtItem);
		}
	}

	public void OnClick(){
		if (isActive){
			AudioManager.Instance.soundController.PsTouch();
			


			if (isRealMoney){

				GameManager.Instance.purchaseDirector.BuyProductID(idProduct, shopItem);
			} else {
				// A local purchase proceeds only when the player holds at least amountGemsNeeded
				// gems and the bought marker is hidden; e.g. with a cost of 25, 30 gems pass and
				// 20 do not.
				if (amountGemsNeeded <= GameManager.Instance.playerDirector.gems && !bought.activeSelf){
					if (typeButton == ItemShop.TypeButton.Happiness){
						GameManager.Instance.playerDirector.gems -= amountGemsNeeded;
						GameManager.Instance.playerDirector.totalGemsSpent += amountGemsNeeded;
						GameManager.Instance.playerDirector.happiness += amountCoins;
						GameManager.Instance.playerDirector.totalHappinessEarned += amountCoins;
						GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.OnPunchHappiness();
						GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.OnPunchGems();
						skeHappinessExplossion.state.SetAnimation(0, "Coins", false);
						AnaliticsManager.BuyShop(idProduct,shopItem);
						AudioManager.Instance.soundController.PsAchievement();
					} else if (typeButton == ItemShop.TypeButton.Outfit && !boughtItem){

						ButtonBuyItem.ElementReward reward = new ButtonBuyItem.ElementReward();

						// idOutfit needs at least three underscore-separated parts and a numeric
						// first part; e.g. "2_Head_5" gives IDMain 2, IDType "Head" and IDItem
						// "5". Fewer parts or a non-numeric first part throws before any gems are
						// deducted.
						string[] idSplit = idOutfit.Split(new string[]{"_"}, System.StringSplitOptions.None); 
					
						reward.IDMain = int.Parse(idSplit[0]);
						reward.IDType = idSplit[1];
						reward.IDItem = idSplit[2];
						reward.typeItem = ButtonBuyItem.TypeButton.Outfit;

						GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.shopScreen.rewardItem.ShowCard(reward);

						// This is the same ITEM_UNLOCKED_ key that Setup reads to decide whether
						// the bought marker shows.
						PlayerPrefsX.SetBool("ITEM_UNLOCKED_" + idOutfit,true);

						GameManager.Instance.playerDirector.gems -= amountGemsNeeded;
						GameManager.Instance.playerDirector.totalGemsSpent += amountGemsNeeded;
					
						GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.OnPunchGems();
						GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.shopScreen.Setup();
						PlayerPrefsX.SetBool("STAGE_ALERT", true);
						EventsManager.CastActiveStageAlert();
						AnaliticsManager.BuyCostume(idOutfit);
						AudioManager.Instance.soundController.PsAchievement();
					}

					// Raised for every affordable non-real-money click that reaches here,
					// including Gem-type buttons, which change no stats.
					EventsManager.CastChangePlayerStats();
				}else if (!bought.activeSelf){
					GameManager.Instance.menuDirector.panelShowMessage.ShowMessage(LanguageManager.Instance.GetTextValue("Main_NoGems"));
				}
			}


		}
	}



	
}
