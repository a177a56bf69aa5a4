/*
 * Drives one entry in an avatar customization list: a character, outfit, head or accessory icon.
 * Setup builds the icon's sprite name from the character's code, a one-letter type suffix and the
 * item ID, reads the unlock flag from PlayerPrefsX, then calls Lock to pick the normal or "Off"
 * icon and whether the entry shows at all. OnClick forwards a selection to the AvatarManager only
 * for unlocked items. ID 0 always counts as unlocked.
 */
using UnityEngine;

public class ItemCharacter : MonoBehaviour
{
    public enum TypeItem {
        Character,
        Outfit,
        Head,
        Acc
    }

    public TypeItem typeItem;
    public int ID;
    public UIWidget widget;
    public UISprite sprIcon;
    public UISprite sprIconOff;
    public UISprite selected;
    public bool isSelected;
    public bool unlocked;
    public bool showLocked;
    public GameObject buttonBuy;

    private AvatarManager avatarManager;

    void Lock()
    {
        if(typeItem != TypeItem.Outfit) {
            // Outfits skip the icon swap; for other types ID 0 always shows the normal icon.
            sprIcon.gameObject.SetActive(unlocked || ID == 0);
            sprIconOff.gameObject.SetActive(!unlocked && ID != 0);
        }

        // The entry is hidden only when it is locked, its ID is nonzero and showLocked is false.
        gameObject.SetActive(unlocked || ID == 0 || showLocked);
    }

    public void Setup(int idSelected, int idChar, TypeItem type, int ID, AvatarManager avatarManager = null, bool showLocked = true)
    {
        typeItem = type;
        this.ID = ID;
        name = "Item"+type.ToString()+ID;
        this.avatarManager = avatarManager;
        this.showLocked = showLocked;

        // For an Acc item with ID 3 this gives "<codeChar>_A_3".
        string spr = GameManager.Instance.characterDirector.listCharacters [idChar].codeChar + "_" + GetSufix(type) + "_" + ID;
        // ID 0 of a non-outfit type is the empty slot, so it uses the "None" sprite; outfit ID 0
        // keeps its real sprite.
        if(ID == 0 && typeItem != TypeItem.Outfit)
            sprIcon.spriteName = "None";
        else
            sprIcon.spriteName = spr;
        sprIconOff.spriteName = sprIcon.spriteName+"Off";

        isSelected = ID == idSelected;
        selected.gameObject.SetActive(ID == idSelected);

        // Resizing must follow setting spriteName so the widget matches the new sprite's native
        // size.
        sprIcon.MakePixelPerfect ();
        sprIconOff.MakePixelPerfect ();
        widget.width = sprIcon.width;
        widget.height = sprIcon.height;

        if(ID != 0)
            unlocked = PlayerPrefsX.GetBool ("ITEM_UNLOCKED_" + idChar.ToString() + "_" + GetSufix(type) + "_" + ID, false);
        else
            unlocked = true;
        // Lock reads unlocked, so it has to run after the flag is set.
        Lock ();

        buttonBuy.SetActive (typeItem == TypeItem.Outfit && !unlocked);
    }

    public void SetupItemChar(int idSelected, int idChar, AvatarManager avatarManager)
    {
        typeItem = TypeItem.Character;
        ID = idChar;
        name = "Char" + idChar.ToString();
        this.avatarManager = avatarManager;
        unlocked = true;
        sprIcon.spriteName = "Character" + GameManager.Instance.characterDirector.listCharacters [idChar].characterName;
        isSelected = ID == idSelected;
        selected.gameObject.SetActive(ID == idSelected);
        buttonBuy.SetActive (false);
    }

    public void OnClick()
    {
        if (!unlocked)
            return;
        // Clicking an already selected item does nothing; other items are unselected before this
        // one is selected, so this one ends up selected.
        if(!isSelected && avatarManager != null) {
            avatarManager.UnSelectItems ();
            Select (true);
            avatarManager.ChangeAnyThing (typeItem, ID);
        }
    }

    public void Select(bool select)
    {
        isSelected = select;
        selected.gameObject.SetActive(select);

        // The touch sound plays on every call, including deselection.
        AudioManager.Instance.soundController.PsUiTouchB ();
    }

    /// <summary>
    /// Shared by sprite names and unlock keys; a value outside the four cases yields an empty
    /// suffix.
    /// </summary>
    public static string GetSufix(TypeItem type)
    {
        string sufix = string.Empty;
        switch(type) {
            case TypeItem.Character:
                sufix = "C";
                break;
            case TypeItem.Outfit:
                sufix = "O";
                break;
            case TypeItem.Head:
                sufix = "H";
                break;
            case TypeItem.Acc:
                sufix = "A";
                break;
            
        }
        return sufix;
    }

    public void OnBuy()
    {
        GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.OnShop ();
    }

}
