/*
 * Wraps the Facebook Unity SDK for the game: it initializes the SDK, logs in with read and then
 * publish permissions, posts the player's best score and loads the app's score list into the
 * friends dictionary. Start registers the component with GameManager and calls FB.Init.
 * OnInitComplete then either starts a login or, if a session already exists, fetches scores. A
 * read login that succeeds requests publish permission, whose callback submits
 * totalHappinessEarned; a successful submit fetches scores again. So data runs login, publish,
 * submit, ScoresCallback, friends, friendsManager, and Logout empties both the dictionary and the
 * friend item list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FacebookDirector : MonoBehaviour {

	/// <summary>
	/// Friend is a value type, so reading it from friends yields a copy; a change only takes effect
	/// once it is stored back with friends[userId] = friend.
	/// </summary>
	public struct Friend{public string userID; public string userName; public Texture2D texture; public int score; public bool isOk;}
	/// <summary>
	/// Keyed by Facebook user id; ScoresCallback adds and updates entries and CallFBLogout empties
	/// it.
	/// </summary>
	public Dictionary<string, Friend> friends = new Dictionary<string, Friend>();

	public string userID;

    /// <summary>
    /// Both properties read the SDK's live state on every access rather than caching it.
    /// </summary>
    public bool isLoggedIn { get { return Facebook.Unity.FB.IsLoggedIn; } }
    public bool isInitialized { get { return Facebook.Unity.FB.IsInitialized; } }

    /// <summary>
    /// Login sets this to true and stores it under FACEBOOK_WANT_CONNECTION; OnInitComplete reads
    /// it to decide whether to start a login once the SDK is ready.
    /// </summary>
    public bool isWantConnection = false;

    /// <summary>
    /// Set to false in ScoresCallback when the scores request returns an error.
    /// </summary>
    public bool isGetFriends=false;

	void Start () {
	
		// Registering first lets other components reach this instance through
		// GameManager.Instance.facebookDirector.
		GameManager.Instance.facebookDirector = this;
        isWantConnection = PlayerPrefsX.GetBool ("FACEBOOK_WANT_CONNECTION", false);
        isWantConnection = false;
		Init ();
	}




	                /**********INIT***/
	private void Init () {
        // FB.Init completes asynchronously, so login or score fetching waits for OnInitComplete.
        Facebook.Unity.FB.Init(OnInitComplete, OnHideUnity);
    }
    private void OnHideUnity (bool isGameShown) {
       
    }



    private void CallFBLogin()
    {
        // Only read permissions are asked for here; publish_actions is requested separately in
        // HandleResultConnection once this login succeeds.
        List<string> perms = new List<string>() { "public_profile", "email", "user_friends" };
        Facebook.Unity.FB.LogInWithReadPermissions(perms, HandleResultConnection);
        
    }



    private void CallFBLogout()
    {
        Facebook.Unity.FB.LogOut();
        // The settings label is refreshed, then the UI friend list and the dictionary are reset,
        // so a later login starts from empty.
        GameManager.Instance.menuDirector.panelSettings.SetLabelFacebook();
        GameManager.Instance.menuDirector.panelProfile.friendsManager.listFriendItems = new List<FriendItem>();
        friends.Clear();
    }

    private void OnInitComplete()
    {
        // Initialized, wanted and not logged in starts a login; initialized and logged in fetches
        // friend scores; any other state, such as not yet initialized, does nothing.
        if (isInitialized && isWantConnection && !isLoggedIn) {
            Login();
        }
        else if (isInitialized && isLoggedIn){
            Debug.Log ("ESTAMOS LOGADOS");
            GetFriendsScores();
        }
    }
    protected void HandleResult(Facebook.Unity.IResult result)
    {
    Debug.Log(result.ToString());
    }

    protected void HandleResultConnectionPublish(Facebook.Unity.IResult res){
        // The cast expects a login result; the score is submitted only when the user did not
        // cancel the publish request.
        Facebook.Unity.ILoginResult result = (Facebook.Unity.ILoginResult) res;
        if (!result.Cancelled) {
            SubmitBestScoreFacebook (GameManager.Instance.playerDirector.totalHappinessEarned);
            GameManager.Instance.menuDirector.panelSettings.SetLabelFacebook();
        }
    }


    protected void HandleResultConnection (Facebook.Unity.IResult res) {
        Debug.Log("CONNECTION " + res.ToString ());
        Facebook.Unity.ILoginResult result = (Facebook.Unity.ILoginResult) res;
        // This checks the SDK session rather than the result object, so a session that already
        // exists also counts as a successful connection.
        if (Facebook.Unity.FB.IsLoggedIn) {
            GameManager.Instance.menuDirector.panelSettings.SetLabelFacebook();
            List<string> perms = new List<string>() { "publish_actions"};
            // The publish login starts from inside the read login callback; its own callback
            // submits the score.
            Facebook.Unity.FB.LogInWithPublishPermissions (perms, HandleResultConnectionPublish);

            // Runs only on the player's first connection: it sets the flag, raises the profile
            // alert and sends name and gender to analytics through a Graph /me request.
            if (!GameManager.Instance.playerDirector.facebookConnected) {
                GameManager.Instance.playerDirector.facebookConnected = true;
                
                PlayerPrefsX.SetBool ("PROFILE_ALERT", true);
                EventsManager.CastActiveProfileAlert ();

                Facebook.Unity.FB.API("/me?fields=name,gender",Facebook.Unity.HttpMethod.GET, delegate(Facebook.Unity.IGraphResult userInfo){
                    Debug.Log("USER INFO " + userInfo);
                    if(userInfo.Error==null){
                        // The raw reply is parsed with MiniJSON; the name and gender keys match
                        // the fields asked for in the request.
                        Dictionary<string,object> jsonUser = Facebook.MiniJSON.Json.Deserialize(userInfo.RawResult) as Dictionary<string,object>;
                        Debug.Log("USER NAME: "  + jsonUser["name"].ToString() + " ID: " + result.AccessToken.UserId + " Gender: " + jsonUser["gender"].ToString());
                        AnaliticsManager.FacebookConnect(result.AccessToken.UserId, jsonUser["name"].ToString(), jsonUser["gender"].ToString());
                    }
                    else{
                        Debug.Log(userInfo);
                    }
                });
            }
        }
        
    }

	protected void HandleResultInvite (Facebook.Unity.IResult res) {
		Facebook.Unity.IAppInviteResult result = (Facebook.Unity.IAppInviteResult) res;
        Debug.Log("INVITE" + result.RawResult);

        Debug.Log(result.ResultDictionary.ToString());
		if(result!=null && !result.Cancelled){
			Dictionary<string,object> jsonDict = Facebook.MiniJSON.Json.Deserialize(result.RawResult) as Dictionary<string,object>;
			// didComplete may come as boolean text or as "1", and both count as a completed
			// invite; for example "True" upper-cases to "TRUE" and matches.
			string isFinished = jsonDict["didComplete"].ToString();
			Debug.Log("EL ESTATUS: " + isFinished + " EN MAYUS: " + isFinished.ToUpper());
			if(isFinished.ToUpper()=="TRUE" || isFinished=="1"){
				GameManager.Instance.playerDirector.shareInvitations++;
				// The profile alert is raised only for the first completed invitation.
				if(GameManager.Instance.playerDirector.shareInvitations==1){
					PlayerPrefsX.SetBool ("PROFILE_ALERT", true);
					EventsManager.CastActiveProfileAlert ();
				}
				AnaliticsManager.FacebookSend(true);
			}	
		}
		else AnaliticsManager.FacebookSend(false);
	}
	/**********INIT***/
	
	
	
	/**********SCORE_FRIENDS***/
	static List<object> DeserializeScores (string response) {
		// Returns the "data" array of the Graph reply, or an empty list when that key is missing.
		Dictionary<string,object> jsonDict = Facebook.MiniJSON.Json.Deserialize(response) as Dictionary<string,object>;
		object scoresh;
		List<object> scoresList = new List<object>();
		
		if (jsonDict.TryGetValue("data",out scoresh)){
			scoresList = (List<object>)scoresh;
		}
		return scoresList;
	}
	
	
	private void ScoresCallback(Facebook.Unity.IResult result){
		Debug.Log("SCORES CALL: "+result.ToString());
		if (result.Error == null) {
			List<object> ss= DeserializeScores(result.RawResult);
            
            // Each entry holds a user object with id and name plus a score; entries already in the
            // dictionary keep their texture, so each friend's picture is requested only once.
            foreach(object item in ss){
                Dictionary<string,object> jsonDict = (Dictionary<string,object>)item;
                Dictionary<string,object> userJson = (Dictionary<string,object>)jsonDict["user"];
                string userId = (string)userJson["id"];
                Debug.Log(userId);
                string userName = (string)userJson["name"];
                Debug.Log(userName);
                

                Friend friend = new Friend();
                if (friends.ContainsKey(userId))
                    friend = friends[userId];

                friend.userID = userId;
                friend.userName = userName;

                Debug.Log(jsonDict["score"]);
                // Going through ToString before int.Parse accepts whatever boxed numeric type the
                // JSON parser produced.
                friend.score = int.Parse(jsonDict["score"].ToString());

                friends[userId] = friend;

                if(friend.texture==null){
                    // The picture request is asynchronous: its callback puts the texture on this
                    // iteration's copy and stores it back, then raises CastChangeFriend for that
                    // id even when no picture arrived.
                    Facebook.Unity.FB.API("/" + userId + "/picture?height=150&width=150", Facebook.Unity.HttpMethod.GET, delegate(Facebook.Unity.IGraphResult friendPicture) {               
                        if(friendPicture.Error==null && friendPicture.Texture!=null){
                            friend.texture = friendPicture.Texture;
                        }
                        friends[userId] = friend;
                        
                        EventsManager.CastChangeFriend(userId);
                    });
                }
            }
			// Setup runs right after the loop, before pictures arrive; they reach the UI later
			// through CastChangeFriend.
			GameManager.Instance.menuDirector.panelProfile.friendsManager.Setup ();
            Debug.Log("NUMERO AMIGOS " + friends.Count);
		}
        else{
            isGetFriends = false;
        }
	}
	
	
		





    // Custom methods
    public void Login()
    {
        // The wish to connect is saved first. If the SDK is not ready, Init runs and
        // OnInitComplete starts the login, because isWantConnection is now true.
        isWantConnection = true;
        PlayerPrefsX.SetBool ("FACEBOOK_WANT_CONNECTION", true);
        if (isInitialized) {
            CallFBLogin();
        }else Init();
        
    }

    public void Logout()
    {
        CallFBLogout();
    }


    public void SendInvitations()
    {
        Facebook.Unity.FB.Mobile.AppInvite(
            new Uri("https://fb.me/YOUR_APP_LINK_ID"),
            new Uri("http://i.imgur.com/d0vxKtI.jpg"),
            HandleResultInvite);
    }

    public void SubmitBestScoreFacebook(int score)
    {
        // Nothing is sent when logged out. A successful post calls GetFriendsScores so the list
        // shows the new score.
        if (isLoggedIn)
        {
            Dictionary<string,string> dict = new Dictionary<string,string> ();
            dict["score"] = score.ToString ();
            
            Facebook.Unity.FB.API("/me/scores",Facebook.Unity.HttpMethod.POST,delegate(Facebook.Unity.IGraphResult result) {
                Debug.Log("RESULT SUBMIT: " + result.RawResult);
                if (result.Error == null){
                    GetFriendsScores();
                }
            }, dict);
        }
    }
    
    public void GetFriendsScores()
    {
        // The reply is handled by ScoresCallback.
        Facebook.Unity.FB.API("/app/scores",Facebook.Unity.HttpMethod.GET,ScoresCallback);
    }

}
