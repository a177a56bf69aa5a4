/*
 * Builds a per-character collection album. Selecting a tab sets up the minigame entries, rebuilds
 * the head/accessory and outfit grids from a prefab, fills the unlocked/total labels and resizes
 * the scroll area to fit. Both Setup and OnTab go through OnTabSound, which takes the character
 * index from the tab sprite's name, passes it to SetTab and moves the "ON" sprite suffix from the
 * previous tab to the new one. tabSelected is the only state kept between calls.
 */
using System.Collections.Generic;
using SmartLocalization;
using UnityEngine;

public class PanelCollectionScreen : MonoBehaviour 
{
	public UIWidget widget;
	public List<ItemMiniGame> listSingleMinigame;
	public List<ItemMiniGame> listCoopMinigame;
	public List<ItemMiniGame> listVersusMinigame;
	public ItemCharacter itemPrefab;
	public List<ItemCharacter> listItems;
	public UIWidget widgetTableItems;
	public UITable tableItems;
	public UIWidget widgetTableCostumes;
	public UITable tableCostumes;
	public UIWidget widgetCollider;
	public UISprite overlay;
	public UILabel labMinigames;
	public UILabel labAccesories;
	public UILabel labCostumes;
	public UIScrollView scroll;
	public UILabel labComing;
	public UISprite tabRam;
	/// <summary>
	/// Tab sprite that currently carries the "ON" suffix. It is null until the first OnTabSound
	/// call, so the first switch never plays a sound.
	/// </summary>
	UISprite tabSelected;

	void SetTab (string code)
	{
		// int.Parse throws on a non-digit. The parsed value is also the index into listCharacters,
		// so it must be in range.
		int charSelected = int.Parse(code);
		// Only characters 0 and 1 get album content. Any other index shows labComing and skips the
		// rest, but the overlay colour is still applied.
		bool active = charSelected == 0 || charSelected == 1;
		scroll.gameObject.SetActive(active);
		labComing.gameObject.SetActive(!active);
		overlay.color = GameManager.Instance.characterDirector.listCharacters[charSelected].colorBackgrounds;
		if(active)
		{
			// MINIGAMES
			int amountUnlockMinigames = 0;
			int amountActiveMinigames = 0;
			// Setup takes a 1-based minigame number, so list slot i-1 holds minigame i.
			// listSingleMinigame needs at least 8 entries, and the coop and versus lists need at
			// least 2 each.
			for (int i = 1; i <= 8; i++) 
			{
				listSingleMinigame[i -1].Setup(GameManager.Instance.characterDirector.listCharacters[charSelected].codeChar, i, Structs.ModeGame.Single);
				if(listSingleMinigame[i-1].isUnlocked) amountUnlockMinigames ++;
				if(listSingleMinigame[i-1].isActive) amountActiveMinigames ++;
			}
			for (int i = 1; i <= 2; i++) 
			{
				listCoopMinigame[i-1].Setup(GameManager.Instance.characterDirector.listCharacters[charSelected].codeChar, i, Structs.ModeGame.Cooperative);
				if(listCoopMinigame[i-1].isUnlocked) amountUnlockMinigames ++;
				if(listCoopMinigame[i-1].isActive) amountActiveMinigames ++;
			}
			for (int i = 1; i <= 2; i++) 
			{
				listVersusMinigame[i-1].Setup(GameManager.Instance.characterDirector.listCharacters[charSelected].codeChar, i, Structs.ModeGame.Versus);
				if(listVersusMinigame[i-1].isUnlocked) amountUnlockMinigames ++;
				if(listVersusMinigame[i-1].isActive) amountActiveMinigames ++;
			}
			// Shows unlocked over active, e.g. 5 unlocked of 12 active reads "<text> 5/12".
			labMinigames.text = LanguageManager.Instance.GetTextValue ("MAlbum_Minigames")  + " " + amountUnlockMinigames + "/" + amountActiveMinigames;

			// ACCESORIES
			foreach (Transform child in tableItems.transform) 
			{
				GameObject.Destroy(child.gameObject);
			}
			int totalUnlocked = 0;
			// The two calls add to the same table, so heads come first and accessories follow.
			// Each call replaces listItems with a new list.
			totalUnlocked += CreateItem(tableItems,GameManager.Instance.characterDirector.listCharacters[charSelected].amountHeads,charSelected,ItemCharacter.TypeItem.Head, out listItems);
			totalUnlocked += CreateItem(tableItems,GameManager.Instance.characterDirector.listCharacters[charSelected].amountAccesories,charSelected, ItemCharacter.TypeItem.Acc, out listItems);
			int total = GameManager.Instance.characterDirector.listCharacters[charSelected].amountHeads + GameManager.Instance.characterDirector.listCharacters[charSelected].amountAccesories;
			labAccesories.text = LanguageManager.Instance.GetTextValue ("MAlbum_Accesories")  + " " + totalUnlocked + "/" + total;
			tableItems.repositionNow = true;
			int rows = 1;
			if(total > 0)
			{
				// Four items per row: 10 items gives ceil(2.5) = 3 rows, so the bottom anchor
				// becomes -714. A total of 0 keeps one row.
				rows = Mathf.CeilToInt(total/4f);
			}
			widgetTableItems.bottomAnchor.absolute = -238 * rows;

			// COSTUMES
			foreach (Transform child in tableCostumes.transform) 
			{
				GameObject.Destroy(child.gameObject);
			}
			int totalUnlockedCostumes= 0;
			totalUnlockedCostumes += CreateItem(tableCostumes,GameManager.Instance.characterDirector.listCharacters[charSelected].amountOutfits,charSelected, ItemCharacter.TypeItem.Outfit, out listItems);
			int totalCostumes = GameManager.Instance.characterDirector.listCharacters[charSelected].amountOutfits;
			labCostumes.text = LanguageManager.Instance.GetTextValue ("MAlbum_Costumes")  + " " + totalUnlockedCostumes + "/" + totalCostumes;
			tableCostumes.repositionNow = true;
			int rowsCostumes = 1;
			if(totalCostumes > 0)
			{
				rowsCostumes = Mathf.CeilToInt(totalCostumes/4f);
			}
			widgetTableCostumes.bottomAnchor.absolute = -405 * rowsCostumes;
			// Collider height is a base of 921 plus 238 per accessory row and 405 per costume row.
			// For example, 3 and 2 rows give 921 + 714 + 810 = 2445.
			widgetCollider.height = 921 + rows * 238;
			widgetCollider.height += rowsCostumes * 405;
			// Called after the content height changes so the scroll view starts again from its
			// reset position with the new bounds.
			scroll.ResetPosition();
		}
	}

	/// <summary>
	/// Instantiates amountItems copies of itemPrefab under the table, without keeping world
	/// position. Each copy gets a 1-based index and is added to a new list. Returns how many came
	/// out unlocked, so an amount of 0 or less gives an empty list and 0.
	/// </summary>
	int CreateItem (UITable table,int amountItems, int idChar, ItemCharacter.TypeItem type, out List<ItemCharacter> list)
	{
		int total = 0;
		list = new List<ItemCharacter>();
		for (int i = 1; i <= amountItems; i++) 
		{
			ItemCharacter newItem = Instantiate(itemPrefab, table.transform, false);
			newItem.Setup(0,idChar,type,i);
			if(newItem.unlocked) total++;
			list.Add(newItem);
		}
		return total;
	}

	void OnTabSound (UISprite code, bool withSound)
	{
		// The fourth character of the sprite name is the character index, so tab sprite names need
		// at least four characters with a digit in that position.
		SetTab(code.name[3].ToString());
		if(tabSelected != null)
		{
			// Replace removes every "ON" in the name before the new tab gets its suffix.
			tabSelected.spriteName = tabSelected.spriteName.Replace("ON", string.Empty);
			if (withSound) {
				// The sound plays only when switching away from an existing tab and withSound is
				// true.
				AudioManager.Instance.soundController.PsSticks ();
			}
		}
		tabSelected = code;
		tabSelected.spriteName = tabSelected.spriteName + "ON";
	}

	public void Setup ()
	{
		// Always returns to tabRam, silently, so every visit to the screen starts on that tab.
		OnTabSound(tabRam, false);
	}

	public void OnTab (UISprite code)
	{
		OnTabSound(code, true);
	}
}
