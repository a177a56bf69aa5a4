/*
 * Shows one player's row on a multiplayer ranking board, reading and writing the profile at
 * idProfile in the multiGameDirector's listProfilesPlayers. Setup must run first to bind the
 * profile. ShowPointsEarn floats the round's points upward and starts an iTween count that calls
 * UpdatePoints each step, which rewrites the profile's currentGamePoints, then CompletePoints
 * resets the label's scale.
 */
using UnityEngine;
using SmartLocalization;

public class RankingPlayer : MonoBehaviour
{
	public UITexture avatar;
	public UILabel labPoints;
	public UILabel labMorePoints;
	public UILabel labName;
	public UILabel labPosition;
	public UILabel labMiniPosition;
	public System.Collections.Generic.List<UISprite> listSpriteColors;
	public UIWidget card;

	public bool isActive;
	public int idProfile;
	private int prevPoints;

	// Use this for initialization
	public void Setup(int id)
	{
		idProfile = id;
		isActive = true;
		// The card stays hidden until ShowUp.
		card.gameObject.SetActive (false);
		gameObject.SetActive (true);

		avatar.mainTexture = GameManager.Instance.multiGameDirector.listProfilesPlayers [idProfile].Avatar;
		labPoints.text = GameManager.Instance.multiGameDirector.listProfilesPlayers [idProfile].currentGamePoints.ToString();
		labName.text = GameManager.Instance.multiGameDirector.listProfilesPlayers [idProfile].Name;
		labMorePoints.alpha = 0;
		foreach (UISprite spr in listSpriteColors) {
			spr.color = GameManager.Instance.multiGameDirector.listProfilesPlayers [idProfile].colorCard;
		}

		labPoints.GetComponent<TweenScale> ().enabled = false;
	}

	public void Disable()
	{
		card.gameObject.SetActive (false);
		isActive = false;
	}

	public void ShowUp()
	{
		card.gameObject.SetActive (true);
		iTween.PunchScale (card.gameObject, Vector3.one * 0.5f, 0.4f);
	}

	public void ShowPointsEarn()
	{
		// Rounds with zero points leave the row unchanged.
		if (GameManager.Instance.multiGameDirector.listProfilesPlayers [idProfile].currentRoundGamePoints != 0) {
			labMorePoints.text = GameManager.Instance.multiGameDirector.listProfilesPlayers [idProfile].currentRoundGamePoints.ToString ();
			labMorePoints.transform.localPosition = Vector3.zero;
			labMorePoints.alpha = 1;
			iTween.MoveTo (labMorePoints.gameObject, iTween.Hash ("y", labPoints.transform.localPosition.y, "islocal", true, "time", 2.0f, "delay", 0.5f));
			TweenAlpha.Begin (labMorePoints.gameObject, 1f, 0f, 0.5f);

			// The base total is captured once, because UpdatePoints overwrites currentGamePoints
			// on every step.
			prevPoints = GameManager.Instance.multiGameDirector.listProfilesPlayers [idProfile].currentGamePoints;

			//Check total
			int total = prevPoints + GameManager.Instance.multiGameDirector.listProfilesPlayers [idProfile].currentRoundGamePoints;
			// Clamps the running total at zero: with 5 points and a round of -8, total is -3, so
			// the round becomes -5 and the count ends at 0.
			if (total < 0) {
				GameManager.Instance.multiGameDirector.listProfilesPlayers [idProfile].currentRoundGamePoints -= total;
			}

			// iTween calls UpdatePoints and CompletePoints by their names, so renaming those
			// methods breaks the count.
			iTween.ValueTo (this.gameObject, iTween.Hash (
				"from", 0,
				"to", GameManager.Instance.multiGameDirector.listProfilesPlayers [idProfile].currentRoundGamePoints,
				"time", 1.0f,
				"onupdate", "UpdatePoints",
				"oncomplete", "CompletePoints"));

			labPoints.GetComponent<TweenScale> ().enabled = true;
		}
	}

	public void SetPosition(int pos)
	{
		labPosition.text = pos.ToString ();
		// Any position other than 1 to 3 gets the fourth-place text.
		if (pos == 1)
			labMiniPosition.text = LanguageManager.Instance.GetTextValue("MParty_Position1");
		else if(pos == 2)
			labMiniPosition.text = LanguageManager.Instance.GetTextValue("MParty_Position2");
		else if(pos == 3)
			labMiniPosition.text = LanguageManager.Instance.GetTextValue("MParty_Position3");
		else
			labMiniPosition.text = LanguageManager.Instance.GetTextValue("MParty_Position4");
	}

	void CompletePoints()
	{
		labPoints.GetComponent<TweenScale> ().enabled = false;
		labPoints.transform.localScale = Vector3.one;
	}

	void UpdatePoints(int val)
	{
		// Each step writes the absolute value, so the profile ends at prevPoints plus the round's
		// points.
		GameManager.Instance.multiGameDirector.listProfilesPlayers [idProfile].currentGamePoints = prevPoints + val;
		labPoints.text = GameManager.Instance.multiGameDirector.listProfilesPlayers [idProfile].currentGamePoints.ToString();
	}

}
