/*
 * A single shared instance wraps Google Play Games sign-in, sign-out, leaderboard and achievement
 * screens and score posting. Authenticate configures the platform with invitation and match
 * callbacks, activates it and starts sign-in. It records the outcome as "Y" or "N" under the
 * GooglePlayAuth PlayerPrefs key. The UI and score calls check Authenticated first and do nothing,
 * or only log, when signed out.
 */
using System;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine.SocialPlatforms;

public class Lev5GPlayManager{
	
	private bool mAuthenticating = false;
	
	private static Lev5GPlayManager sInstance = new Lev5GPlayManager();
	
	public static Lev5GPlayManager Instance
	{
		get { return sInstance; }
	}
	
	
	/// <summary>
	/// The callback captures res, so the method returns whatever res holds when the call comes
	/// back. That is 0 if the callback has not run yet or an exception was caught.
	/// </summary>
	public static  int GetInvitationNumber(){
		int res = 0;
		try {
			
			PlayGamesPlatform.Instance.TurnBased.GetAllInvitations((GooglePlayGames.BasicApi.Multiplayer.Invitation[] invites) =>
			                                                       {
				                                                       Debug.Log("Got " + invites.Length + " invites");
				                                                       res = invites.Length;
			                                                       });
		} catch (Exception ex) {
			Debug.Log("ex on GetInvitationNumber: " + ex.Message);
		}
		
		return res;
	}
	
	
	
	public void Authenticate()
	{	
		Debug.Log("Google Play Authenticate");
		
		// mAuthenticating blocks a second sign-in while one is pending, and the callback clears it
		// whatever the result.
		if (Authenticated || mAuthenticating)
		{
			Debug.LogWarning("Ignoring repeated call to Authenticate().");
			return;
		}
		
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().WithInvitationDelegate(OnGotInvitation).WithMatchDelegate(OnGotMatch).Build();
		PlayGamesPlatform.InitializeInstance(config);
       
		PlayGamesPlatform.Activate();
		
		mAuthenticating = true;
		
		Social.localUser.Authenticate((bool success) => {
			
			mAuthenticating = false;
			
			if (success) {
				
				PlayerPrefs.SetString("GooglePlayAuth", "Y");
				
				Debug.Log("Login successful!");
			}
			else
			{
				PlayerPrefs.SetString("GooglePlayAuth", "N");
				// no need to show error message (error messages are shown automatically
				// by plugin)
				Debug.LogWarning("Failed to sign in with Google Play Games.");
			}
		});
	}
	
	private void OnGotMatch(GooglePlayGames.BasicApi.Multiplayer.TurnBasedMatch match, bool shouldAutoLaunch)
	{
		Debug.Log("OnGotMatch");
		
		// The match data is decoded as two Int32 values, seed then time record, and only logged.
		Lev5GooglePlayTurnbasedMatch gm = new Lev5GooglePlayTurnbasedMatch(match.Data);
		
		Debug.Log("match TimeRecord=" + gm.TimeRecord);
        Debug.Log("match RandomSeed=" + gm.RandomSeed);
	}
	
	
	private void OnGotInvitation(Invitation invitation, bool shouldAutoAccept)
	{
		Debug.Log("OnGotInvitation");
		
		Debug.Log("invitation.InvitationId=" + invitation.InvitationId);
		
        // Only turn-based invitations pass this check, and nothing further is done with them here.
        if (invitation.InvitationType != Invitation.InvType.TurnBased) {
            Debug.Log("wrong type of invitation!");	
			return;
        }
    }
	
	public bool Authenticating
	{
		get { return mAuthenticating; }
	}
	
	public bool Authenticated
	{
		get { return Social.Active.localUser.authenticated; }
	}
	
	public void SignOut()
	{
		// The stored flag is cleared before signing out. The cast that follows needs Social.Active
		// to be the Play Games platform set by Activate.
		PlayerPrefs.SetString("GooglePlayAuth", "N");
		
		((PlayGamesPlatform)Social.Active).SignOut();
	}
	
	
	public void ShowLeaderboardUI()
	{
		if (Authenticated)
		{
			Social.ShowLeaderboardUI();
		}
	}
	
	
	public void ShowLeaderboardUI(string leaderboardID)
	{
		if (Authenticated)
		{
			PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardID);
		}
	}
	
	public void ShowAchievementsUI()
	{
		if (Authenticated)
		{
			Social.ShowAchievementsUI();
		}
	}

	public void PostToLeaderboard()
	{
		int score = 0;
		
		if (Authenticated)
		{
			Social.ReportScore(score, string.Empty, (bool success) => {
			});
		}
		else
		{
			Debug.LogWarning("Not reporting score");
		}
	}
}
