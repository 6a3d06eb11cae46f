/*
 * Static helpers shared by the game's scenes: Google Play sign-in, leaderboard posting and a
 * turn-based challenge flow, analytics forwarding, PlayerPrefs statistics, delayed scene loads,
 * time formatting and an English/Italian string table. A match begins in GooglePlay_StartMatch or
 * GooglePlay_AcceptFromInbox, and both hand the chosen match to OnMatchStarted and then to
 * GooglePlay_LaunchMatch. That method stores the match and its decoded payload in static fields,
 * which DecideNextToPlay and ExplainWhyICantPlay then read. Translations are built lazily into a
 * static list on the first Get_Translation_Value call and kept for the life of the process.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System;

using GoogleMobileAds;
using GoogleMobileAds.Api;

using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;

using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;


/// <summary>
/// Every shown member is static, so callers use the class name; the MonoBehaviour base only lets it
/// sit on a GameObject.
/// </summary>
public class Lev5UtilityScript : MonoBehaviour {

	#region Google Play Games Multiplayer Turn-based

	/// <summary>
	/// Payload of the current match, either built fresh or decoded from the match bytes by
	/// GooglePlay_LaunchMatch; ExplainWhyICantPlay compares its TimeRecord with the local record.
	/// </summary>
	static Lev5GooglePlayTurnbasedMatch mMatchData;
	/// <summary>
	/// String table filled once by ConfigureLanguageStrings and searched by key, ignoring case.
	/// </summary>
	private static List<Lev5BaseLanguageClass> listTranslations = new List<Lev5BaseLanguageClass>();

	/// <summary>
	/// Guards the one-time fill of listTranslations; because it is static, it survives scene loads.
	/// </summary>
	private static bool bTranslationsLoaded = false;

	/// <summary>
	/// The match last passed to GooglePlay_LaunchMatch. DecideNextToPlay and ExplainWhyICantPlay
	/// read it directly, so a launch must happen before either is called.
	/// </summary>
	private static TurnBasedMatch mMatch = null;
	private static TurnBasedMatch mIncomingMatch = null;
	private static Invitation mIncomingInvite = null;

	public static void GooglePlay_CheckStatus()
	{
		Debug.Log ("GooglePlay_CheckStatus");

		// Returning while a sign-in is in progress keeps a second Authenticate call from starting
		// on top of it.
		if (Lev5GPlayManager.Instance.Authenticating)
			return;

		// Already signed in, so there is nothing to do.
		if (Lev5GPlayManager.Instance.Authenticated)
		{	
		}
		else
		{
			Lev5GPlayManager.Instance.Authenticate();
		}
	}

	public static void GooglePlay_PostScore(Lev5Manager.enumGameType gameType, int  record)
	{
		// When not signed in, the score is dropped; nothing queues it or retries later.
		if (Lev5GPlayManager.Instance.Authenticated)
		{
			// 2020/03/29: uso i file XML come risorsa di Google Play
			//
			string GPGSLeaderboardIDToUse = string.Empty;
			// Arcade and Timeattack each map to their own leaderboard constant.
			switch (gameType)
			{
			case Lev5Manager.enumGameType.Arcade:
				GPGSLeaderboardIDToUse = DoubleRush.GPGSIds.leaderboard_arcade;
				break;
			case Lev5Manager.enumGameType.Timeattack:
				GPGSLeaderboardIDToUse = DoubleRush.GPGSIds.leaderboard_time_attack;
				break;
			}

			// The callback ignores its success flag, so a failed report leaves no trace.
			Social.ReportScore (record, GPGSLeaderboardIDToUse, (bool success) => {
			});
		}
	}

	public static void GooglePlay_StartMatch()
	{
		// Opens the platform invitation screen for one to seven opponents with variant 0; the
		// chosen match comes back through OnMatchStarted.
		PlayGamesPlatform.Instance.TurnBased.CreateWithInvitationScreen(1, 7, 0, OnMatchStarted);
	}

	/// <summary>
	/// Shared callback for new and inbox matches: a successful result goes on to
	/// GooglePlay_LaunchMatch, while a failure is only logged.
	/// </summary>
	static private void OnMatchStarted(bool success, TurnBasedMatch match)
	{
		if (success)
		{
			Debug.Log ("OnMatchStarted");
			GooglePlay_LaunchMatch (match);
		}
		else
		{
			Debug.Log ("OnMatchStarted: ERROR");
		}
	}

	//This function decides what to to with the Pending Participant ID - if there's an empty slot for automatching it can get passed in the TakeTurn()
	static private string DecideNextToPlay()
	{
		// Open automatch slots mean seats are still unfilled, so no participant is named and null
		// leaves the next turn to automatching.
		if (mMatch.AvailableAutomatchSlots > 0)
		{
			return null; //No pending participant
		}
		else
		{
			// With every seat filled, the turn goes to the first other participant, or to null if
			// this player is alone in the match.
			Participant opponent = GetOpponent (mMatch);
			if (opponent == null)
			{
				return null;
			}
			else
			{
				return opponent.ParticipantId;
			}
		}
	}

	/// <summary>
	/// Returns the first participant, in match.Participants order, whose id differs from
	/// SelfParticipantId; with several opponents, only that first one is ever returned.
	/// </summary>
	public static Participant GetOpponent (TurnBasedMatch match)
	{
		foreach (Participant participant in match.Participants)
		{
			if (!participant.ParticipantId.Equals (match.SelfParticipantId))
			{
				return participant;
			}
		}
		return null;
	}
		
	/// <summary>
	/// Keeps the match in mMatch. With no data this is the first turn: it builds fresh match data
	/// and sends it. With data, it starts the game and returns only on our turn of an active match;
	/// any other match goes on to the turn and completion checks below.
	/// </summary>
	private static void GooglePlay_LaunchMatch(TurnBasedMatch match)
	{
		Debug.Log("GooglePlay_LaunchMatch");

		// Stored before any branch so that the helpers see this match even when the method returns
		// early.
		mMatch = match;

		if (match.Data == null)
		{
			Debug.Log ("Data NULL - 1st Turn");

			// The sender's own time-attack best travels in the payload, where the receiving side
			// compares it with its local record.
			int Record = PlayerPrefs.GetInt("RecordScore_TimeAttack", 0);
			// The seed is a fixed constant, so every new match starts with the same value.
			mMatchData = new Lev5GooglePlayTurnbasedMatch()
			{
				TimeRecord = Record,
				RandomSeed = 900260065
			};

		}
		else
		{
			Debug.Log ("Data NOT NULL - Other Turn");
			// Rebuilds the payload from the bytes the previous turn sent.
			mMatchData = new Lev5GooglePlayTurnbasedMatch(mMatch.Data);

			Debug.Log ("TimeRecord: " + mMatchData.TimeRecord);
			Debug.Log ("Seed: " + mMatchData.RandomSeed);

			// Stores the game type and seed in PlayerPrefs under the exact keys "GameType" and
			// "RadomSeed" before loading EndlessLevel.
			if (mMatch.TurnStatus == TurnBasedMatch.MatchTurnStatus.MyTurn && mMatch.Status == TurnBasedMatch.MatchStatus.Active)
			{
				PlayerPrefs.SetString("GameType", "TimeAttack");
				PlayerPrefs.SetInt("RadomSeed", mMatchData.RandomSeed);

				SceneManager.LoadScene("EndlessLevel");
				return;
			}
		}

		//It's our turn - update the match data and take the turn
		if (mMatch.TurnStatus == TurnBasedMatch.MatchTurnStatus.MyTurn)
		{
			// A match without data sends the first turn here.
			if (mMatch.Data == null)
			{
				// mMatch.Data is still the match's original null, so this branch runs only on the
				// first turn, and mMatchData is the freshly built payload.
				string pendingParticipantId = DecideNextToPlay();
				Debug.Log("pendingParticipantId=" + pendingParticipantId);

				// Sends the serialized payload and passes the turn to pendingParticipantId; the
				// outcome is only logged.
				PlayGamesPlatform.Instance.TurnBased.TakeTurn(mMatch, mMatchData.ToBytes(), pendingParticipantId, (bool success) => {
					Debug.Log ("TakeTurn: " + success);
				});
			}
			else
			{
				// Reached on our turn in a match that has data but is not Active, since the Active
				// case returned earlier; nothing is sent.
				Debug.Log ("AcceptFromInbox");
			}
		}

		//If the match is completed and haven't yet claimed the win, claim the win
		if (mMatch.Status == TurnBasedMatch.MatchStatus.Complete)
		{
			//if they haven't claimed the victory, claim it.
			PlayGamesPlatform.Instance.TurnBased.AcknowledgeFinished(mMatch, (bool success) => {
				// A failed acknowledgement is logged as an error, and nothing retries it.
				if (!success) 
				{
					Debug.LogError ("Error acknowledging match finish.");
				}
				else{
					Debug.Log ("GooglePlay_LaunchMatch: AcknowledgeFinished");
				}
			});
		}


	}

	public static void GooglePlay_AcceptFromInbox()
	{
		// Opens the platform inbox; an accepted match follows the same OnMatchStarted path as a
		// newly created one.
		PlayGamesPlatform.Instance.TurnBased.AcceptFromInbox(OnMatchStarted);
	}

	//Function to explain the nature of denial of playing to the UI
	static private string ExplainWhyICantPlay()
	{
		// The local time-attack best, compared against the TimeRecord carried in the match
		// payload.
		int Record = PlayerPrefs.GetInt("RecordScore_TimeAttack", 0);

		// Complete with a payload value of 120 against a local 100 gives YOU WIN, and equal values
		// give YOU LOST; Active falls through to the turn check below.
		switch (mMatch.Status)
		{
		case TurnBasedMatch.MatchStatus.Active:
			break;
		case TurnBasedMatch.MatchStatus.Complete:
			return mMatchData.TimeRecord > Record ? "Match finished. YOU WIN!" : "Match finished. YOU LOST!";
		case TurnBasedMatch.MatchStatus.Cancelled:
		case TurnBasedMatch.MatchStatus.Expired:
			return "This match was cancelled.";
		case TurnBasedMatch.MatchStatus.AutoMatching:
			return "This match is awaiting players.";
		default:
			{
				return "This match can't continue due to an error.";
			}
		}

		// The match is active but waiting on another participant.
		if (mMatch.TurnStatus != TurnBasedMatch.MatchTurnStatus.MyTurn)
		{
			return "It's not your turn yet!";
		}

		// Reached only for an active match on our turn, where nothing blocks play.
		return "Error";

	}

	#endregion

	#region Load Scene

	#endregion

	#region Google Analytics

	public static void GoogleAnalytics_LogScreen(string ScreenName)
	{
		// Looks up the tagged analytics object on every call instead of caching it; the null check
		// skips logging when that object carries no Lev5GAScript.
		Lev5GAScript gaScript = GameObject.FindGameObjectWithTag("GoogleAnalytics").GetComponent<Lev5GAScript>();
		
		if (gaScript != null)
		{
			gaScript.GA_LogScreen(ScreenName);
		}
	}

	public static void GoogleAnalytics_AddEvent(string Category, string Action)
	{
		// Same lookup as GoogleAnalytics_LogScreen; forwards the category and action.
		Lev5GAScript gaScript = GameObject.FindGameObjectWithTag("GoogleAnalytics").GetComponent<Lev5GAScript>();

		if (gaScript != null)
		{
			gaScript.GA_AddEvent(Category, Action);
		}
	}

	public static void GoogleAnalytics_AddEvent(string Category, string Action, int Value)
	{
		// Overload that also forwards an integer value with the event.
		Lev5GAScript gaScript = GameObject.FindGameObjectWithTag("GoogleAnalytics").GetComponent<Lev5GAScript>();

		if (gaScript != null)
		{
			gaScript.GA_AddEvent(Category, Action, Value);
		}
	}


	#endregion

	#region General Definition

	public static Vector4 ConvertColor(float r, float g, float b, float a)
	{
		// Maps 0–255 channel values to Unity's 0–1 range; for example, (255, 128, 0, 255) gives
		// about (1, 0.502, 0, 1), and Unity converts the result implicitly where a Color is
		// expected.
		Vector4 rgb = new Vector4(r / 255f, g / 255f, b / 255f, a / 255f);
		return rgb;
	}
	
	public static void SaveNewGame(string append = "")
	{
		// The suffix selects a separate counter: append "_Arcade" reads and increments
		// "Stat_NumGames_Arcade", and with no suffix the plain key is used. A missing key starts
		// from 0.
		int iGames = PlayerPrefs.GetInt("Stat_NumGames" + append, 0);
		iGames++;
		PlayerPrefs.SetInt("Stat_NumGames" + append, iGames);
	}
	
	public static void SavePoints(int Points)
	{
		// Adds to a running total that starts at 0; negative Points lower it.
		int iPoints = PlayerPrefs.GetInt("Stat_TotPoints", 0);
		iPoints += Points;
		PlayerPrefs.SetInt("Stat_TotPoints", iPoints);
	}

	/// <summary>
	/// A coroutine, so it must be run through StartCoroutine. WaitForSeconds counts scaled time, so
	/// a Time.timeScale of 0 holds the load indefinitely.
	/// </summary>
	public static IEnumerator LoadLevelAfterAnimation(string SceneName)
	{
		yield return new WaitForSeconds(0.25f);
		SceneManager.LoadScene(SceneName);
	}

	/// <summary>
	/// Same as above, but the caller supplies the delay.
	/// </summary>
	public static IEnumerator LoadLevelAfterAnimation(string SceneName, float AnimationDuration)
	{
		yield return new WaitForSeconds(AnimationDuration);
		SceneManager.LoadScene(SceneName);
	}


	public static string Get_Current_Language()
	{
	
		// Takes the first two letters of the SystemLanguage enum name, lowercased: Italian gives
		// "it", English "en" and French "fr".
		string strLanguage = Application.systemLanguage.ToString().Substring(0, 2).ToLower();
		
		// prendo comunque una lingua dal PlayerPrefs
		string lan = PlayerPrefs.GetString("Language", "NULL");
		// A stored "Language" value overrides the system one; "NULL" is the default that marks
		// none stored.
		if (lan != "NULL")
		{
			strLanguage = lan;
		}	
		
		// check rapido per usare solo la lingua inglese o italiana
		if (strLanguage != "it")
		{
			// Any code other than Italian falls back to English, so "fr" from the system or a
			// stored "de" both become "en".
			strLanguage = "en";
		}


		return strLanguage;

	}

	public static string Get_Translation_Value(string LanguageKey)
	{
		string outputValue = string.Empty;

		string LanguageToUse  = Get_Current_Language();
		// Writing the resolved code back fixes the language from the first call onward: later
		// changes to the system language no longer apply until the stored "Language" value is
		// changed.
		PlayerPrefs.SetString("Language", LanguageToUse);

		// Creo la lista delle frasi se non è già stata fatta
		if (!bTranslationsLoaded)
		{
			// The flag is set right after the fill, so the list is built only once per process and
			// entries are never added twice.
			ConfigureLanguageStrings();
			bTranslationsLoaded = true;
		}

		// Cerco le corrispondenze e ritorno il valore corretto
		if (LanguageToUse == "en")
		{

			// The key match ignores case. SingleOrDefault needs each key to appear at most once,
			// and the key must exist because the value is read straight from the result.
			outputValue = listTranslations.Where(t => t.Key.Equals(LanguageKey, StringComparison.InvariantCultureIgnoreCase)).SingleOrDefault().ValueEN;

		} 
		else
		{

			// Any code other than "en" can only be "it" at this point, so the Italian text is
			// read.
			outputValue = listTranslations.Where(t => t.Key.Equals(LanguageKey, StringComparison.InvariantCultureIgnoreCase)).SingleOrDefault().ValueIT;

		}
		
		return outputValue;
		
	}




	public static string FormatTime(TimeSpan currTime)
	{
		string strout;

		// Only the Minutes, Seconds and Milliseconds components of the TimeSpan are read, so hours
		// are not shown.
		int minToRound = currTime.Minutes;
		int secToRound = currTime.Seconds;
		int milToRound = currTime.Milliseconds;
		
		// From one minute up the format is m:ss.hh, so 1 min 5 s 345 ms gives "1:05.34". Below a
		// minute it is ss.hh, so 9 s 70 ms gives "09.07", because integer division by 10 turns 345
		// into 34 and 70 into 7.
		if (minToRound >= 1){
			
			strout = String.Format("{0:0}:{1:00}.{2:00}", 
			                       minToRound,
			                       secToRound,
			                       milToRound / 10);  
		}
		else
		{
			
			strout = String.Format("{0:00}.{1:00}",
			                       secToRound, 
			                       milToRound / 10);
		}

		return strout;
		
	}


	// Configure the languages depending on the language collection
	private static void ConfigureLanguageStrings()
	{

		// Each entry pairs a lookup key with English and Italian text; keys must stay unique for
		// the SingleOrDefault lookup in Get_Translation_Value.
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "Play", ValueEN = "Play", ValueIT = "Gioca" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "Achievements", ValueEN = "Power Ups", ValueIT = "Poteri Speciali" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "Credits", ValueEN = "Credits", ValueIT = "Crediti" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "Quit", ValueEN = "Quit", ValueIT = "Esci" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "Option", ValueEN = "Options", ValueIT = "Opzioni" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "Tutorial", ValueEN = "Tutorial", ValueIT = "Tutorial" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "RateUs", ValueEN = "Rate Us !!!", ValueIT = "Votaci !!!" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "Leaderboard", ValueEN = "Leaderboard", ValueIT = "Classifica" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "CreditsText", ValueEN = "===== TESTERS =====\nAlex Rivers\nSam Hollow\n-=Nova=-\nLumo\nDummy Tester\n\n==== RESOURCES ====\nFont: dafont.com\nMusic: soundimage.org\nSfx: freesfx.co.uk\n& freesound.org\n\n==== THANKS TO ====\nMy wife :)\nZiggy Owl\nJBrel", ValueIT = "===== TESTERS =====\nAlex Rivers\nSam Hollow\n-=Nova=-\nLumo\nDummy Tester\n\n==== RISORSE ====\nFont: dafont.com\nMusica: soundimage.org\nAudio: freesfx.co.uk\n& freesound.org\n\n==== RINGRAZIAMENTI ====\nMia Moglie :)\nZiggy Owl\nJBrel" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "Stats", ValueEN = "Stats", ValueIT = "Statistiche" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "StatsArcade", ValueEN = "Arcade", ValueIT = "Classico" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "StatsTimeAttack", ValueEN = "Time Attack", ValueIT = "Contro il Tempo" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "ClickToChange", ValueEN = "(Click to change language)", ValueIT = "(premi per cambiare lingua)" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "Language", ValueEN = "Language", ValueIT = "Lingua" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "Language_English", ValueEN = "English", ValueIT = "Inglese" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "Language_Italian", ValueEN = "Italian", ValueIT = "Italiano" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "TotalGames", ValueEN = "Total Matches:", ValueIT = "Partite giocate:" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "YourRecord", ValueEN = "My Best:", ValueIT = "Il mio Record:" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "Loading", ValueEN = "Loading in progres...\n\nPlease wait", ValueIT = "Caricamento in corso\n\nAttendere prego..." });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "Next", ValueEN = "NEXT >", ValueIT = "Avanti >" });		
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "Back", ValueEN = "< BACK", ValueIT = "< Indietro" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "Start", ValueEN = "PLAY >>", ValueIT = "Gioca >>" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "ChoosePlayer", ValueEN = "Choose your Character:", ValueIT = "Scegli un personaggio:" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "NewRecord", ValueEN = "New Record!", ValueIT = "Nuovo Record!" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "GameOver", ValueEN = "GAME OVER", ValueIT = "Hai Perso!" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "PlayAgain", ValueEN = "Play Again", ValueIT = "Gioca ancora" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "ShareFB", ValueEN = "Share on FaceBook", ValueIT = "Condividi su FaceBook" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "NoAds", ValueEN = "Remove Ads", ValueIT = "Togli Pubblicita'" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "BackHome", ValueEN = "Back to Home", ValueIT = "Esci" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "BackFromTutorial", ValueEN = "Finish", ValueIT = "Finito" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "EnableAudio", ValueEN = "Enable Audio Effects", ValueIT = "Attiva Suoni" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "DisableAudio", ValueEN = "Disable Audio Effects", ValueIT = "Disattiva Suoni" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "EnableMusic", ValueEN = "Enable Music", ValueIT = "Attiva la Musica" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "DisableMusic", ValueEN = "Disable Music", ValueIT = "Disattiva la Musica" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "ChallengeFriend", ValueEN = "Challenge a Friend!", ValueIT = "Sfida un Amico!" });

		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "UnlockPowerUp", ValueEN = "New Power-Up unlocked!", ValueIT = "Nuovo Potere ottenuto!" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "TapToClose", ValueEN = "I've got it!", ValueIT = "Ho Capito!" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "Go", ValueEN = "GO", ValueIT = "Via" });

		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "PowerUp1", ValueEN = "This Power-Up gives you +1 LIFE!", ValueIT = "Puoi sbattere per una volta contro gli ostacoli!" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "PowerUp2", ValueEN = "Get this Power-Up in order to decrease your Speed for 5 seconds!", ValueIT = "Rallenta la velocita' degli ostacoli per CINQUE secondi!" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "PowerUp3", ValueEN = "Get this Power-Up in order to increase your Speed for 5 seconds!", ValueIT = "Aumenta la velocita' degli ostacoli per CINQUE secondi!" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "PowerUp4", ValueEN = "Getting this Power-Up will make you LOSE -5 Points!", ValueIT = "Perdi 5 Punti!" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "PowerUp5", ValueEN = "Get this Power-Up in order to get +5 Points!", ValueIT = "Ottieni 5 Punti!" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "PowerUp6", ValueEN = "Get this Power-Up in order to stop a Player's movements for 2 seconds!", ValueIT = "Ti impedisce di muoverti per due secondi!" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "PowerUp7", ValueEN = "Getting this Power-Up will remove all Bars of that Side!", ValueIT = "Rimuove tutti gli ostacoli davanti a te!" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "PowerUp8", ValueEN = "Get this Power-Up in order to freeze the Scrolling!", ValueIT = "Blocca gli ostacoli per 5 secondi!" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "PowerUp9", ValueEN = "Getting this Power-Up will cover half of the screen!", ValueIT = "Oscura parte dello schermo!" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "PowerUp10", ValueEN = "Get this Power-Up in order to get 5 SECONDS of Invulnerability!", ValueIT = "Ti rende invincibile per cinque secondi!" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "PowerUp11", ValueEN = "Getting this Power-Up will INVERT the Player's commands!", ValueIT = "Inverte i comandi!" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "PowerUp12", ValueEN = "This Power-Up will KILL you!", ValueIT = "Ti fa perdere immediatamente!" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "PowerUp13", ValueEN = "Get this Power-Up in order to get +10 Points!", ValueIT = "Ottieni 10 Punti!" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "PowerUp14", ValueEN = "Getting this Power-Up will make you LOSE -10 Points!", ValueIT = "Perdi 10 Punti!" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "FB_GotRecord", ValueEN = "New Record on Double Rush!", ValueIT = "Nuovo Record a Double Rush!!!" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "FB_NewRecord", ValueEN = "With Double Rush you can control two players at the same time!", ValueIT = "Controlla contemporaneamente due giocatori in una corsa frenetica!!!!" });
		// Holds a {0} format slot, which Get_Translation_Value returns unfilled for the caller to
		// format with the score.
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "FB_Description", ValueEN = "Hey! Check out my new Record of {0} points! Can you beat it? #DoubleRush", ValueIT = "Il mio nuovo punteggio è {0}! Riesci a batterlo? #DoubleRush" });

		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "Tutorial_Step1", ValueEN = "Tap anywhere\non the left side\nto move the\nPlayer on the left", ValueIT = "Fai Tap ovunque nello spazio a sinistra per muovere il Giocatore di sinistra" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "Tutorial_Step2", ValueEN = "Tap anywhere\non the right side\nto move the\nPlayer on the right", ValueIT = "Fai Tap ovunque nello spazio a destra per muovere il Giocatore di destra" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "Tutorial_Step3", ValueEN = "Avoid Obstacles\non both sides", ValueIT = "Evita gli ostacoli\nda entrambi i lati" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "Tutorial_Step4", ValueEN = "Grab the Green\nPower-Ups", ValueIT = "Prendi gli\noggetti di colore\nVerde" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "Tutorial_Step5", ValueEN = "Avoid the Red\nPower-Ups", ValueIT = "Evita gli\noggetti di colore\nrosso" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "Tutorial_Step6", ValueEN = "You will find these Power-Ups", ValueIT = "Questi sono i Poteri\nche incontrerai" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "Tutorial_Step6_Sub", ValueEN = "And many more\nduring the game play...", ValueIT = "E molti altri da scoprire\ndurante il gioco..." });

		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "SignInMessage", ValueEN = "Sign in to post scores, watch the Leaderboard and challenge your friends!", ValueIT = "Effettua il Login per poter pubblicare i tuoi punteggi, vedere la classifica e sfidare i tuoi amici!" });
		
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "SignIn", ValueEN = "Sign In", ValueIT = "Login a Google Play" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "Close", ValueEN = "Close", ValueIT = "Annulla" });
		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "CloseBack", ValueEN = "Close", ValueIT = "OK" });

		listTranslations.Add(new Lev5BaseLanguageClass() { Key = "SignInLoadingMessage", ValueEN = "Waiting for Connection\n\nPlease try again in a few seconds...", ValueIT = "In attesa del collegamento.\n\nRiprova tra qualche secondo..." });
	}

	#endregion
}
