using UnityEngine;

/// <summary>
/// An answer button of one player's row: a colour and a count. Its NGUI click answers for that
/// player.
/// </summary>
public class R3ButtonMulti : MonoBehaviour {
	public UISprite sprite;
	public UILabel labAmount;

	[HideInInspector]
	public bool isOk;

	private R3HowManyMulti minigame;
	private bool isP1;

	public void SetupMulti(R3HowManyMulti.R3ButtonType type, int amount, R3HowManyMulti minigame, bool isOk, bool isP1){
		this.minigame = minigame;
		this.isOk = isOk;
		this.isP1 = isP1;
		sprite.spriteName = type.ToString();
		labAmount.text = amount.ToString();
	}

	void OnClick(){
		if(GameManager.Instance.gameRuning && !GameManager.Instance.isPaused){
			AudioManager.Instance.soundController.PsUiTouch();
			minigame.OnButtonMulti(isOk, isP1);
		}
	}
}
