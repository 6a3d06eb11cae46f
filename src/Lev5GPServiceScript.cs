using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class Lev5GPServiceScript : MonoBehaviour {
	
	private bool mWaitingForAuth = false;
	
	public Text mStatusText;
	
	// Use this for initialization
	void Start () {
		// Makes Play Games the Social platform before Update starts using Social.localUser.
		PlayGamesPlatform.Activate();
	}
	
	// Update is called once per frame
	void Update () {
		
		// While a sign-in is pending, Update does nothing, so only one Authenticate request is
		// outstanding at a time.
		if (mWaitingForAuth)
		{
			return;
		}
		
		// if we're authenticated, display user info; else, authenticate
		if (Social.localUser.authenticated)
		{
			mStatusText.text = "Welcome " + Social.localUser.userName;
		}
		else
		{
			mWaitingForAuth = true;
			mStatusText.text = "Authenticating...";
			Social.localUser.Authenticate((bool success) => {
				// A failed or cancelled sign-in is not tried again each frame.
				mWaitingForAuth = !success;
				if (success ) {
					mStatusText.text = "Welcome " + Social.localUser.userName;
					
					string ServerAuthCode = PlayGamesPlatform.Instance.GetToken();
					
					// Logs only whether a token arrived, never its value.
					Debug.Log("Token received: " + !string.IsNullOrEmpty(ServerAuthCode));
				} else {
					mStatusText.text = "Authentication failed.";
				}
			});
		}
		
		
		
		
	}
	
	
}
