/*
 * Runs the tutorial overlay for the game's tutorialDirector. HideTutorial resets every button, the
 * mascot and the skip fill. ShowChar and HideChar slide the mascot in and out with its speech
 * bubble, and taps are forwarded to the director's NextPhase. Skipping needs a held press:
 * OnPressSkip makes Update fill buttonSkip at 0.7 per second, about 1.4 seconds to full, and a
 * full fill starts the director's SkipTutorial. Releasing resets the fill.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;

public class PanelTutorial : MonoBehaviour {
  public UISprite background, backgroundSkip;
  public GameObject mainCollider;
  public SkeletonAnimation skeRam;
  public SkeletonAnimation skeFinger;
  public UIWidget widgetText;
  public UILabel labText;
  public GameObject buttonHome;
  public GameObject buttonParty;
  public GameObject button1Player;
  public GameObject buttonEasy;
  public GameObject buttonGift;
  public GameObject buttonStage;
  public GameObject buttonSpeakers;
  public GameObject buttonUseGem;
  public GameObject buttonAvatar;
  public GameObject buttonAchievements;
  public GameObject buttonClaim;
  public GameObject buttonProfile;
  public GameObject buttonEditAvatar;
  public GameObject buttonChangeAvatar;
  public GameObject buttonRam;
  public GameObject buttonRamAcc;
  public GameObject buttonClose;
  public UISprite buttonSkip;
  public RewardStandard reward;
  public UISprite iconGem;
  public SkeletonAnimation skeGem;
  public UILabel labGems;
  public AvatarItem avatarItem;
  public GameObject confettiFinal;
	public GameObject textureLogo;
  
  void Update()
  {   //Watch for press
      if (skipPressed)
      {
          // The below-full check keeps OnSkipTutorial from firing again every frame once the fill
          // has completed during the same hold.
          if (buttonSkip.fillAmount < 1)
          {
              buttonSkip.fillAmount += Time.deltaTime * 0.7f;
              if (buttonSkip.fillAmount >= 1)
              {
                  OnSkipTutorial();
              }
          }
      }
  }
  
  public void HideTutorial()
  {
	background.color = Color.black;
	background.alpha = 0f;
	mainCollider.SetActive(false);
	widgetText.gameObject.SetActive(false);
	// Parks the mascot at the same x of 1500 that HideChar moves it to, so ShowChar slides it in
	// from there to 180.
	skeRam.transform.localPosition = new Vector3(1500f, -1125f, 0f);
	skeFinger.gameObject.SetActive(false);
	skeRam.gameObject.SetActive(false);
	buttonHome.SetActive(false);
	buttonParty.SetActive(false);
	button1Player.SetActive(false);
	buttonEasy.SetActive(false);
	buttonGift.SetActive(false);
	buttonStage.SetActive(false);
	buttonSpeakers.SetActive(false);
	buttonUseGem.SetActive(false);
	buttonProfile.SetActive(false);
	buttonClaim.SetActive(false);
	buttonAvatar.SetActive(false);
	buttonEditAvatar.SetActive(false);
	buttonChangeAvatar.SetActive(false);
	buttonAchievements.SetActive(false);
	buttonRam.SetActive(false);
	buttonRamAcc.SetActive(false);
	buttonClose.SetActive(false);
	buttonSkip.gameObject.SetActive(false);
	buttonSkip.fillAmount = 0f;
	textureLogo.SetActive(false);
	iconGem.gameObject.SetActive(false);
	skeGem.gameObject.SetActive(false);
	reward.gameObject.SetActive(false);
	labGems.alpha = 0f;
	skipPressed = false;
  }
  
  /// <summary>
  /// Must run through StartCoroutine. The text bubble appears only after the half-second slide.
  /// </summary>
  public IEnumerator ShowChar(string msg, int sizeText, string anim, bool loop)
  {
	skeRam.gameObject.SetActive(true);
	skeRam.state.SetAnimation (0, anim, loop);
    iTween.MoveTo(skeRam.gameObject, iTween.Hash("x", 180f, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
	yield return new WaitForSeconds(0.5f);
	// Restores the bubble scale, which HideChar tweens down to zero.
	widgetText.transform.localScale = Vector3.one;
	ChangeText(msg, sizeText);
  }
  
  public void ChangeAnim(string anim, bool loop)
  {
	skeRam.state.SetAnimation (0, anim, loop);
  }
  
  public void ChangeText(string msg, int sizeText)
  {
	AudioManager.Instance.soundController.PsUiTouchB ();
	// A '#' in the message becomes a line break.
	labText.text = msg.Replace("#", "\n");
	widgetText.gameObject.SetActive(true);
	widgetText.transform.localScale = Vector3.one;
	widgetText.height = sizeText;
	iTween.PunchScale(widgetText.gameObject, iTween.Hash("amount", Vector3.one * 0.6f, "time", 0.7f, "name", "WidgetTutorial"));
  }
  
  public IEnumerator HideChar()
  {
    // Shrinks the bubble, then slides the mascot out. The mascot is deactivated about 0.9 seconds
    // after the call.
    iTween.ScaleTo(widgetText.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.3f, "easetype", iTween.EaseType.easeInBack));
    yield return new WaitForSeconds(0.3f);
	widgetText.gameObject.SetActive(false);
	iTween.MoveTo(skeRam.gameObject, iTween.Hash("x", 1500, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
	yield return new WaitForSeconds(0.6f);
	skeRam.gameObject.SetActive(false);
  }
  
  public void OnTapTutorial()
  {
    // Ordinary taps advance only when the director allows it; OnSpecialTaps below advances without
    // that check.
    if(GameManager.Instance.tutorialDirector.canTap)
	  GameManager.Instance.tutorialDirector.NextPhase();
  }
  
  public void OnSpecialTaps()
  {
	GameManager.Instance.tutorialDirector.NextPhase();
  }
  
  public void OnSkipTutorial()
  {
  	StartCoroutine(GameManager.Instance.tutorialDirector.SkipTutorial());
  }

  /// <summary>
  /// Set while the skip button is held; Update reads it to grow the fill.
  /// </summary>
  bool skipPressed=false;
  
  public void OnPressSkip()
  {
  	skipPressed= true;
	buttonSkip.fillAmount = 0;
  }
  
  public void OnReleaseSkip()
  {
  	// Releasing early empties the fill, so a skip needs one continuous hold.
  	skipPressed = false;
	buttonSkip.fillAmount = 0;
  }

}
