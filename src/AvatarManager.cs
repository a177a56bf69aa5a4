/*
 * Drives the avatar customization panel and the achievement avatar icons. AvatarItem shows an
 * avatar only after its achievement phase has been collected, and stores the chosen sprite name in
 * PlayerPrefs. AvatarManager keeps the current character, outfit, head and accessory IDs and
 * rebuilds the item table for the selected tab. It applies those IDs to the shown Character and
 * broadcasts each change through EventsManager.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using SmartLocalization;

public class AvatarItem : MonoBehaviour
{
    public UISprite avatar;
    public string idAchievment;
    public string phaseAchievment;

    public void Setup()
    {
        // Visible only if the matching ACHIEVEMENT_{id}_PHASE{n}_COLLECTED flag is set, the same
        // key AchievementItem saves on claim. The sprite name AC{id}_{n} matches that
        // achievement's icon.
        gameObject.SetActive(PlayerPrefsX.GetBool("ACHIEVEMENT_" + idAchievment + "_PHASE" + phaseAchievment + "_COLLECTED", false));
        avatar.spriteName = "AC" + idAchievment + "_" + phaseAchievment;

        AudioManager.Instance.soundController.PsUiTouch();
    }

    //BUTTON
    public void OnClick()
    {
        AudioManager.Instance.soundController.PsUiTouchB();
        // BarProgressLevel reads AVATAR_SELECTED to draw the player's avatar and falls back to
        // NullAvatar when nothing has been chosen.
        PlayerPrefs.SetString("AVATAR_SELECTED", avatar.spriteName);
        EventsManager.CastChangeAvatar();
    }
}

public class AvatarManager : MonoBehaviour
{
    [Header("WIDGETS")]
    public UIScrollView scroll;
    public ItemCharacter itemCharacterPrefab;
    public UISprite overlay;

    public UITable tableItems;

    public List<ItemCharacter> listItems;
    public ItemCharacter itemPrefab;

    //BUTTON
    public UISprite tabChar;
    private UISprite tabSelected;

    [Header("AVATAR")]
    public Character character;

    public int currentIDCharacter, currentIDOutfit, currentIDHead, currentIDAcc;
    public int idCharacter { get { return currentIDCharacter; } }
    public int idOutfit { get { return currentIDOutfit; } }
    public int idHead { get { return currentIDHead; } }
    public int idAcc { get { return currentIDAcc; } }

    public bool showLocked;

    void Start()
    {
    }

    /// <summary>
    /// Unity delays Destroy until after the current update loop, so the short waits let the old
    /// entries go before new ones are built and before the table is repositioned. Code C lists
    /// characters, O outfits, H heads and A accessories; the counts come from the character data
    /// for character.idMain.
    /// </summary>
    private IEnumerator ResetTable(string code)
    {
        foreach (Transform child in tableItems.transform)
        {
            Destroy(child.gameObject);
        }

        yield return new WaitForSeconds(0.001f);

        if (code == "C")
        {
            // A count of 1 with the inclusive loop in CreateItem yields two character entries,
            // with IDs 0 and 1.
            CreateItem(character.idMain, 1, ItemCharacter.TypeItem.Character, out listItems);
        }
        else if (code == "O")
        {
            CreateItem(character.idOutfit, GameManager.Instance.characterDirector.listCharacters[character.idMain].amountOutfits, ItemCharacter.TypeItem.Outfit, out listItems);
        }
        else if (code == "H")
        {
            CreateItem(character.idHead, GameManager.Instance.characterDirector.listCharacters[character.idMain].amountHeads, ItemCharacter.TypeItem.Head, out listItems);
        }
        else if (code == "A")
        {
            CreateItem(character.idAccesory, GameManager.Instance.characterDirector.listCharacters[character.idMain].amountAccesories, ItemCharacter.TypeItem.Acc, out listItems);
        }

        yield return new WaitForSeconds(0.001f);

        tableItems.repositionNow = true;
    }

    private void ChangeColorTab()
    {
        overlay.color = GameManager.Instance.characterDirector.listCharacters[currentIDCharacter].colorBackgrounds;
    }

    private void SetTab(string code)
    {
        ChangeColorTab();
        StartCoroutine(ResetTable(code));
    }

    private void OnTabSound(UISprite code, bool withSound)
    {
        // The tab is chosen by the fourth character of the sprite's GameObject name, so tab
        // objects must keep C, O, H or A at index 3.
        SetTab(code.name[3].ToString());

        if (tabSelected != null)
        {
            // A selected tab uses its sprite name plus an ON suffix. Replace strips every ON from
            // the name to restore the plain sprite. The switch sound plays only when a previous
            // tab existed and withSound is true.
            tabSelected.spriteName = tabSelected.spriteName.Replace("ON", string.Empty);
            if(withSound)
                AudioManager.Instance.soundController.PsSticks();
        }

        tabSelected = code;
        tabSelected.spriteName += "ON";
    }

    //CHARACTER
    private void ChangeCharacter()
    {
        InitAvatar();
        SetAvatar();
    }

    //AVATAR
    private void InitAvatar()
    {
        currentIDCharacter = currentIDCharacter;
        // A newly chosen character starts with outfit, head and accessory 0.
        currentIDOutfit = 0;
        currentIDHead = 0;
        currentIDAcc = 0;

        SetAvatar();
    }

    private void SetAvatar()
    {
        character.Setup(currentIDCharacter);
        character.ChangeSkin(currentIDOutfit, currentIDHead, currentIDAcc);
    }

    //ITEMS
    private void CreateItem(int idSelected, int amountItems, ItemCharacter.TypeItem type, out List<ItemCharacter> list)
    {
        foreach (Transform child in tableItems.transform)
        {
            Destroy(child.gameObject);
        }
        list = new List<ItemCharacter>();
        // The bound is inclusive, so amountItems + 1 entries are created, with IDs 0 through
        // amountItems.
        for (int i = 0; i <= amountItems; i++)
        {
            var item = (ItemCharacter)Instantiate(itemCharacterPrefab, tableItems.transform, false);

            if (type == ItemCharacter.TypeItem.Character)
                item.SetupItemChar(idSelected, i, this);
            else
                item.Setup(idSelected, currentIDCharacter, type, i, this, showLocked);
            list.Add(item);
        }
    }
    
    public void Setup(Character character)
    {
        this.character = character;
        Setup(character.idMain, character.idOutfit, character.idHead, character.idAccesory);
    }

    public void Setup(int idCharacter, int idOutfit, int idHead, int idAcc)
    {
        currentIDCharacter = idCharacter;
        currentIDOutfit = idOutfit;
        currentIDHead = idHead;
        currentIDAcc = idAcc;
                
        // Opens the character tab without the switch sound; SetTab also starts the coroutine that
        // rebuilds the table.
        OnTabSound(tabChar, false);
        SetAvatar();
    }

    public void OnTab(UISprite code)
    {                        
        OnTabSound(code, true);
    }

    //BUTTON    
    public void ChangeAnyThing(ItemCharacter.TypeItem type, int id)
    {
        // Picking an outfit clears head and accessory, and picking a head or an accessory clears
        // the outfit. An outfit is therefore never combined with the other two, while a head and
        // an accessory can be combined.
        if (type == ItemCharacter.TypeItem.Character)
        {
            currentIDCharacter = id;            
            ChangeColorTab();
            ChangeCharacter();
        }
        else if (type == ItemCharacter.TypeItem.Outfit)
        {
            currentIDOutfit = id;
            currentIDAcc = 0;
            currentIDHead = 0;
            SetAvatar();
        }
        else if (type == ItemCharacter.TypeItem.Head)
        {
            currentIDHead = id;
            currentIDOutfit = 0;
            SetAvatar();
        }
        else if (type == ItemCharacter.TypeItem.Acc)
        {
            currentIDAcc = id;
            currentIDOutfit = 0;
            SetAvatar();
        }
        // Every change, including a character switch, is broadcast with all four current IDs.
        EventsManager.CastChangeCharacter(currentIDCharacter, currentIDOutfit, currentIDHead, currentIDAcc);
    }

    public void UnSelectItems()
    {
        // Acts on the list created by the latest table rebuild.
        foreach (var item in listItems)
        {
            item.Select(false);
        }
    }
}
