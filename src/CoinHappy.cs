/*
 * When its move finishes, the coin punches the happiness display, adds amountHappiness, destroys
 * itself and plays the points sound.
 */
using UnityEngine;

public class CoinHappy : MonoBehaviour {
	public int amountHappiness;

	private void CompleteMov(){
		iTween.PunchScale(GameManager.Instance.gameDirector.panelGameScene.panelGameOver.containerHappiness, Vector3.one, 0.1f);
		GameManager.Instance.gameDirector.panelGameScene.panelGameOver.IncreaseHappiness (amountHappiness);

		Destroy (gameObject);
		AudioManager.Instance.soundController.PsIncreasePoints (false);
	}
}
