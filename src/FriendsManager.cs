/*
 * Builds the scrolling friends list from the Facebook director's friend data, sorted by score, and
 * updates single rows when a friend-change event names a userID. Setup sets the button text from
 * the login state and rebuilds the list if the object is active. ActionFacebook sends invitations
 * when the player is logged in and starts login otherwise.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SmartLocalization;

public class FriendsManager : MonoBehaviour {

	public UILabel labFacebook;
	public UIScrollView scroll;
	public UIGrid grid;
	public FriendItem friendItemPrefab;
	public List<FriendItem> listFriendItems;

	void Start(){
		// Subscribed in Start and removed in OnDestroy, so rows keep updating while the object is
		// inactive.
		EventsManager.OnChangeFriend += ChangeFriend;
	}

	private void OnDestroy(){
		EventsManager.OnChangeFriend -= ChangeFriend;
	}

	IEnumerator CreateFriends(){
		// Removes every child except the invite row, which stays at the top of the list.
		foreach (Transform trans in scroll.transform) {
			if(trans.name != "0_InviteFriend")
				Destroy (trans.gameObject);
		}

		// Waits briefly because Destroy only takes effect at the end of the frame, so the old rows
		// are gone before new ones are added.
		yield return new WaitForSeconds (0.001f);
		listFriendItems = new List<FriendItem> ();
		if (GameManager.Instance.facebookDirector.friends != null) {
			Debug.Log (GameManager.Instance.facebookDirector.friends.Count);
			// Ranks start at 1 and follow the descending score order.
			int counter = 1;
			// Highest score first: the dictionary keeps the order in which players were first seen.
			foreach (string key in GameManager.Instance.facebookDirector.friends.Keys.OrderByDescending (k => GameManager.Instance.facebookDirector.friends [k].score)) {
				Debug.Log (key);
				FriendItem tempFriend = Instantiate (friendItemPrefab, scroll.transform, false);
				tempFriend.Setup (key, counter);
				listFriendItems.Add (tempFriend);
				counter++;
			}
		}
		// Repositions the grid, waits, and then resets the scroll so it starts from the new
		// layout.
		grid.repositionNow = true;
		yield return new WaitForSeconds (0.001f);
		scroll.ResetPosition ();
	}

	private void ChangeFriend(string userID){
		if (listFriendItems != null) {
			foreach (FriendItem item in listFriendItems) {
				if (item.userID == userID) {
					// Keeps the row's rank and reloads its name, score and picture.
					item.Setup (userID, item.position);
				}
			}
		}
	}

	public void Setup(){
		if (GameManager.Instance.facebookDirector.isLoggedIn) {
			labFacebook.text = LanguageManager.Instance.GetTextValue ("MProfile_InviteButton");
		} else {
			labFacebook.text = LanguageManager.Instance.GetTextValue ("MProfile_FacebookButton");
		}
		// Only starts the rebuild when the object is active, because Unity cannot start coroutines
		// on an inactive object.
		if(gameObject.activeSelf)
			StartCoroutine (CreateFriends ());
	}

	public void ActionFacebook(){
		if (GameManager.Instance.facebookDirector.isLoggedIn) {
			GameManager.Instance.facebookDirector.SendInvitations ();
		} else {
			GameManager.Instance.facebookDirector.Login ();
		}
	}
}
