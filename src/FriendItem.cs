/*
 * One row in the friends list, filled from the Facebook director's friend entry with the given
 * userID: name, score and picture.
 */
using UnityEngine;

public class FriendItem : MonoBehaviour {
	[Header("ASSET")]
	public UITexture icon;
	public UILabel labUser;
	public UILabel labEasyLevel;
	public UILabel labMediumLevel;
	public UILabel labHardLevel;
	public UILabel labHappyness;
	public int position;
	[Header("FRIEND DATA")]
	public string userID;
	public string userName;
	public int userScore;

	public void Setup(string userID, int pos){
		this.userID = userID;
		userName = GameManager.Instance.facebookDirector.friends [userID].userName;
		userScore = GameManager.Instance.facebookDirector.friends [userID].score;

		// The rank is zero-padded to five digits, so names sort in numeric order; for example,
		// 00009 comes before 00010.
		name = "FriendItem_" + pos.ToString("D5");
		position = pos;
		labUser.text = userName;
		labHappyness.text = userScore.ToString();

		// When the friend has no texture yet, the icon keeps its current image; ChangeFriend can
		// call Setup again later to fill it in.
		if (GameManager.Instance.facebookDirector.friends [userID].texture != null) {
			icon.mainTexture = GameManager.Instance.facebookDirector.friends [userID].texture;
		}
	}
}
