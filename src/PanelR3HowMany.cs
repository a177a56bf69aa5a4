/*
 * Handles the two answer buttons of the single-player R3 round. SetupButtons labels both buttons
 * and stores which button type wins. OnButtonType passes the chosen type on and then grows one
 * button and greys the other.
 */
using UnityEngine;
using SmartLocalization;

public class PanelR3HowMany : PanelMiniGameBase {
	public R3Button buttonType1;
	public R3Button buttonType2;

	private R3HowMany minigame;

	private R3HowMany.R3ButtonType buttonTypeWinner;

	private void ShowCorrectButton(GameObject button){
		iTween.ScaleTo(button, iTween.Hash("scale", Vector3.one * 1.2f, "time", 0.6f, "easetype", iTween.EaseType.easeInOutBack));
	}

	private void ShowErrorButton(GameObject button){
		iTween.ScaleTo(button, iTween.Hash("scale", Vector3.one * 0.8f, "time", 0.6f, "easetype", iTween.EaseType.easeInOutBack));
		TweenColor.Begin(button, 0.6f, Color.gray);
	}

	/// <summary>
	/// Both buttons get the same label: "R3_Button1" for More and "R3_Button2" for Less. Any other
	/// game type leaves the labels unchanged.
	/// </summary>
	public void SetupButtons(R3HowMany.R3GameType gameType, R3HowMany.R3ButtonType buttonTypeWinner, MiniGameBase minigame){
		this.buttonTypeWinner = buttonTypeWinner;
		this.minigame = minigame.GetComponent<R3HowMany>();

		if(gameType == R3HowMany.R3GameType.More){
			this.buttonType1.labType.text = LanguageManager.Instance.GetTextValue("R3_Button1");
			this.buttonType2.labType.text = LanguageManager.Instance.GetTextValue("R3_Button1");
		}else if(gameType == R3HowMany.R3GameType.Less){
			this.buttonType1.labType.text = LanguageManager.Instance.GetTextValue("R3_Button2");
			this.buttonType2.labType.text = LanguageManager.Instance.GetTextValue("R3_Button2");
		}

	}

	public void OnButtonType(R3Button button){
		// Taps are ignored once the game stops running.
		if(GameManager.Instance.gameRuning){
			AudioManager.Instance.soundController.PsUiTouch();
			minigame.OnButtonType(button.buttonType);

			// When the two buttons carry different types, this highlights buttonType1 exactly when
			// it holds the winning type. That happens if button 1 was tapped and wins, or button 2
			// was tapped and loses. So the correct button is shown whichever button was pressed.
			if(button.buttonType == buttonTypeWinner && button == buttonType1 ||
				button.buttonType != buttonTypeWinner && button == buttonType2){
				ShowCorrectButton(buttonType1.gameObject);
				ShowErrorButton(buttonType2.gameObject);
			}else if(button.buttonType == buttonTypeWinner && button == buttonType2 ||
				button.buttonType != buttonTypeWinner && button == buttonType1){
				ShowCorrectButton(buttonType2.gameObject);
				ShowErrorButton(buttonType1.gameObject);
			}
		}
	}

}
