/*
 * Forwards UI button events to the minigame. Setup must be called first, or every handler
 * dereferences a null minigame.
 */
using UnityEngine;

public class PanelR2ChargePhoneMulti : PanelMiniGameBase {

	private R2ChargePhoneMulti minigame;
	public void Setup(R2ChargePhoneMulti minigame){
		this.minigame = minigame;
	}

	public void OnRotateShape(){
		minigame.OnRotateShape();
	}

	public void OnNextPosition(){
		// The next, previous and shape buttons play a touch sound; rotate does not.
		AudioManager.Instance.soundController.PsUiTouchB();
		minigame.OnNextPosition();
	}

	public void OnPrevPosition(){
		AudioManager.Instance.soundController.PsUiTouchB();
		minigame.OnPrevPosition();
	}

	public void OnButtonShape(string skinShape){
		AudioManager.Instance.soundController.PsTouch();
		minigame.OnButtonShape(skinShape);
	}
}
