/*
 * Drives the profile edit panel. SetNewProfile or SetProfile fills in the name field, the avatar
 * and the delete button. OnSave, OnDelete and OnCancel then slide back to the multiplayer panel.
 * The IsNewProfile flag and the stored ButtonProfile, both set by those two setup calls, decide
 * whether OnSave adds a new profile button or rewrites an existing one, so a setup call must come
 * before the action handlers. OnSave copies the avatar render texture into a PNG that is kept on
 * the profile and also written to persistent storage.
 */
using SmartLocalization;
using UnityEngine;

public class PanelManageProfile : MonoBehaviour
{
    public UIPanel panel;
    public AvatarManager avatarManager;
    public GameObject buttonDelete;
    public UIInput inputName;
    public UILabel labName;
    public bool IsNewProfile;
    public RenderTexture renderAvatar;

    /// <summary>
    /// Button being edited. Only SetProfile sets it; OnSave reads it for an existing profile and
    /// OnDelete reads it to remove one.
    /// </summary>
    private ButtonProfile buttonProfile;

    private void Start()
    {
        
    }

    public void SetNewProfile()
    {
        AudioManager.Instance.soundController.PsUiTouch();
        IsNewProfile = true;
        inputName.value = LanguageManager.Instance.GetTextValue("MMinions_Name");
        // A fresh profile starts with all four avatar ids at 0.
        avatarManager.Setup(0, 0, 0, 0);
        // A profile that has not been saved has nothing to delete, so the delete button is hidden.
        buttonDelete.SetActive(false);
    }

    public void SetProfile(ButtonProfile button)
    {
        AudioManager.Instance.soundController.PsUiTouch();
        IsNewProfile = false;
        buttonProfile = button;
        inputName.value = button.profile.Name;
        avatarManager.Setup(button.profile.idMainCharacter, button.profile.idOutfit, button.profile.idHead, button.profile.idAccesory);
        buttonDelete.SetActive(true);
    }

    public void OnSave()
    {
        AudioManager.Instance.soundController.PsUiTouch();
        // A new object is built on every save; for an existing profile it replaces the one the
        // button holds, keeping the old ID.
        ProfileSerializable profile = new ProfileSerializable();
        profile.IsProfile = true;
        profile.idMainCharacter = avatarManager.idCharacter;
        profile.idOutfit = avatarManager.idOutfit;
        profile.idHead = avatarManager.idHead;
        profile.idAccesory = avatarManager.idAcc;
        profile.Name = inputName.value;
        // ReadPixels copies from whichever render texture is active, so the avatar texture is made
        // active here and the previous one is restored after encoding.
        RenderTexture lastRender = RenderTexture.active;
        RenderTexture.active = renderAvatar;
        // 215 x 257 matches the size of both read rectangles below, so the copy fills the texture
        // exactly.
        Texture2D texAvatar = new Texture2D(215, 257, TextureFormat.ARGB32, false);
        // Android reads the same-sized region from a different vertical offset, 70 instead of 130.
        if (Application.platform == RuntimePlatform.Android)
        {
            texAvatar.ReadPixels(new Rect(114, 70, 215, 257), 0, 0);
        }
        else
        {
            texAvatar.ReadPixels(new Rect(114, 130, 215, 257), 0, 0);
        }
        // Apply commits the copied pixels to the texture before it is stored on the profile and
        // encoded.
        texAvatar.Apply();
        profile.Avatar = texAvatar;
        profile.AvatarBytes = texAvatar.EncodeToPNG();
        RenderTexture.active = lastRender;
        profile.Active = true;
        if (IsNewProfile)
        {
            // A new profile takes the current profile count as its ID, and that ID also names the
            // avatar file written below.
            profile.ID = SaveLoadProfiles.amountProfiles;
            GameManager.Instance.menuDirector.panelMultiplayer.OnAddButtonProfile(profile);
        }
        else
        {
            profile.ID = buttonProfile.profile.ID;
            buttonProfile.SetupProfile(profile);
        }
        SaveLoadProfiles.Save(profile);
        byte[] bytes = texAvatar.EncodeToPNG();
        // The file is named by profile ID, so ID 3 gives ProfileAvatar3.png under the persistent
        // data path. Saving an existing profile again overwrites its image.
        System.IO.File.WriteAllBytes(Application.persistentDataPath + "/ProfileAvatar" + profile.ID + ".png", bytes);
        if (IsNewProfile)
        {
            GameManager.Instance.playerDirector.profilesCreated++;
        }
        EventsManager.CastActiveProfileAlert();
        TransitionManager.Instance.ShowTranstion(panel, GameManager.Instance.menuDirector.panelMultiplayer.panel, TransitionManager.TypeTransition.SlideBack, 0);
    }

    public void OnDelete()
    {
        AudioManager.Instance.soundController.PsTouchReverse();
        // Deleting keeps the profile record but saves it as inactive.
        // PanelMultiplayer.CreateProfiles gives inactive profiles no button.
        buttonProfile.profile.Active = false;
        SaveLoadProfiles.Save(buttonProfile.profile);
        Destroy(buttonProfile.gameObject);
        // The button is destroyed and the table is asked to lay out its remaining children again.
        GameManager.Instance.menuDirector.panelMultiplayer.tableProfiles.repositionNow = true;
        TransitionManager.Instance.ShowTranstion(panel, GameManager.Instance.menuDirector.panelMultiplayer.panel, TransitionManager.TypeTransition.SlideBack, 0);
    }

    public void OnCancel()
    {
        AudioManager.Instance.soundController.PsTouchReverse();
        TransitionManager.Instance.ShowTranstion(panel, GameManager.Instance.menuDirector.panelMultiplayer.panel, TransitionManager.TypeTransition.SlideBack, 0);
    }
}
