/*
 * Extends the shop button with a localized gift-count label, and hides the whole item once
 * PlayerPrefsX records the starter pack as bought.
 */
using UnityEngine;
using SmartLocalization;

public class ItemShopSpecial : ItemShop {

	
	public UILabel labGifts;

	public int amountGifts;
		
	public override void Setup(){
		base.Setup();

		labGifts.text = amountGifts.ToString() + " " + LanguageManager.Instance.GetTextValue("MShop_StarterPackGift");

		bool isBought = PlayerPrefsX.GetBool("STARTER_PACK_BOUGHT", false);

		gameObject.SetActive(!isBought);
	}

}
