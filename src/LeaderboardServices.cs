/*
 * Keeps the name-to-id tables for leaderboards and achievements, signs in through
 * PlayGameServices, and submits scores and unlocks achievements while signed in. Start fills the
 * maps, publishes the instance through the static Instance field and subscribes to GPGManager
 * events, so other scripts can only reach it after Start has run. Achievement requests come in
 * through HandleAchievement, which counts the KnockOver10 ones and forwards the rest at once to
 * ReportAchievement. Scores come in through SaveScore, which works out the leaderboard from the
 * loaded scene. Both paths quietly skip the remote call when no sign-in is active.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class LeaderboardServices : MonoBehaviour
{
	/// <summary>
	/// Stays null until some instance's Start runs; if several instances start, the last one wins.
	/// </summary>
	public static LeaderboardServices Instance;
	/// <summary>
	/// Per-name counter for achievements that unlock only after repeated events; it lives on this
	/// instance and restarts with a new one.
	/// </summary>
	public Dictionary<string, int> AchievementCount = new Dictionary<string, int>();

	/// <summary>
	/// Keys are "petsim_" plus the name given to HandleAchievement; values are the ids passed to
	/// unlockAchievement.
	/// </summary>
	public Dictionary<string, string> AchievementsMap = new Dictionary<string, string>();
	/// <summary>
	/// Keys are "petsim_leaderboard" plus a level key from Game.LevelDict; values are the ids
	/// passed to submitScore.
	/// </summary>
	public Dictionary<string, string> LeaderboardMap = new Dictionary<string, string>();

	/// <summary>
	/// Static, so it survives across instances and scene loads: authentication is requested at most
	/// once per run, and it also gates SaveScore and ReportAchievement.
	/// </summary>
	public static bool AttemptedSignOn = false;

	void Start ()
	{
		Instance = this;
		
		// Dictionary.Add throws on a duplicate key, so every key added here must be unique.
		LeaderboardMap.Add("petsim_leaderboardHouse", "YOUR_LEADERBOARD_ID_01");
		LeaderboardMap.Add("petsim_leaderboardGarden", "YOUR_LEADERBOARD_ID_02");
		LeaderboardMap.Add("petsim_leaderboardSchool", "YOUR_LEADERBOARD_ID_03");
		LeaderboardMap.Add("petsim_leaderboardFarm", "YOUR_LEADERBOARD_ID_04");
		LeaderboardMap.Add("petsim_leaderboardPlayground", "YOUR_LEADERBOARD_ID_05");

		AchievementsMap.Add("petsim_achievementAnnoyBoy",  "YOUR_ACHIEVEMENT_ID_01");
		AchievementsMap.Add("petsim_achievementAnnoyGirl",  "YOUR_ACHIEVEMENT_ID_02");
		AchievementsMap.Add("petsim_achievementAnnoyDad",  "YOUR_ACHIEVEMENT_ID_03");
		AchievementsMap.Add("petsim_achievementAnnoyMom",  "YOUR_ACHIEVEMENT_ID_04");
		AchievementsMap.Add("petsim_achievementAnnoyGardener",  "YOUR_ACHIEVEMENT_ID_05");
		AchievementsMap.Add("petsim_achievementMessWithPoolTable",  "YOUR_ACHIEVEMENT_ID_06");
		AchievementsMap.Add("petsim_achievementKnockOverTheToiletRolls",  "YOUR_ACHIEVEMENT_ID_07");
		AchievementsMap.Add("petsim_achievementBreakAComputer",  "YOUR_ACHIEVEMENT_ID_08");
		AchievementsMap.Add("petsim_achievementBreakTheTv",  "YOUR_ACHIEVEMENT_ID_09");
		AchievementsMap.Add("petsim_achievementAttackTheTank",  "YOUR_ACHIEVEMENT_ID_10");
		AchievementsMap.Add("petsim_achievementAttackTheChickens",  "YOUR_ACHIEVEMENT_ID_11");

		AchievementsMap.Add("petsim_achievementFindTheMouse",  "YOUR_ACHIEVEMENT_ID_12");
		AchievementsMap.Add("petsim_achievementUseScratchPost",  "YOUR_ACHIEVEMENT_ID_13");
		AchievementsMap.Add("petsim_achievementTakeANap",  "YOUR_ACHIEVEMENT_ID_14");
		AchievementsMap.Add("petsim_achievementKnockOver10Pumpkins",  "YOUR_ACHIEVEMENT_ID_15");
		AchievementsMap.Add("petsim_achievementBigBoxBash",  "YOUR_ACHIEVEMENT_ID_16");
		AchievementsMap.Add("petsim_achievementKnockOver10Cabbages", "YOUR_ACHIEVEMENT_ID_17");
		AchievementsMap.Add("petsim_achievementFindTheFish",  "YOUR_ACHIEVEMENT_ID_18");
		AchievementsMap.Add("petsim_achievementAnnoyTheDog",  "YOUR_ACHIEVEMENT_ID_19");
		AchievementsMap.Add("petsim_achievementScareTeacher",  "YOUR_ACHIEVEMENT_ID_20");
		AchievementsMap.Add("petsim_achievementCardTrick",  "YOUR_ACHIEVEMENT_ID_21");
		AchievementsMap.Add("petsim_achievementScareGirls",  "YOUR_ACHIEVEMENT_ID_22");
		AchievementsMap.Add("petsim_achievementFireFire",  "YOUR_ACHIEVEMENT_ID_23");
		AchievementsMap.Add("petsim_achievementFreeLunch",  "YOUR_ACHIEVEMENT_ID_24");

		AchievementsMap.Add("petsim_achievementFoamParty",  "YOUR_ACHIEVEMENT_ID_25");
		AchievementsMap.Add("petsim_achievementShredtilYerDead",  "YOUR_ACHIEVEMENT_ID_26");
		AchievementsMap.Add("petsim_achievementRollerDisco",  "YOUR_ACHIEVEMENT_ID_27");
		AchievementsMap.Add("petsim_achievementNamaste",  "YOUR_ACHIEVEMENT_ID_28");
		AchievementsMap.Add("petsim_achievementLaptopSmash",  "YOUR_ACHIEVEMENT_ID_29");
		AchievementsMap.Add("petsim_achievementDominoDerby",  "YOUR_ACHIEVEMENT_ID_30");
		AchievementsMap.Add("petsim_achievementScareLibrarian",  "YOUR_ACHIEVEMENT_ID_31");
		AchievementsMap.Add("petsim_achievementGiddyUp",  "YOUR_ACHIEVEMENT_ID_32");
		AchievementsMap.Add("petsim_achievementBarrelBoom",  "YOUR_ACHIEVEMENT_ID_33");
		AchievementsMap.Add("petsim_achievementPopcornTime",  "YOUR_ACHIEVEMENT_ID_34");

		AchievementsMap.Add("petsim_achievementFeedTheBirds",  "YOUR_ACHIEVEMENT_ID_35");
		AchievementsMap.Add("petsim_achievementMmmmmCandy",  "YOUR_ACHIEVEMENT_ID_36");
		AchievementsMap.Add("petsim_achievementiveGotABrandNewCombineHarvester",  "YOUR_ACHIEVEMENT_ID_37");
		AchievementsMap.Add("petsim_achievementMintSauce",  "YOUR_ACHIEVEMENT_ID_38");
		AchievementsMap.Add("petsim_achievementBunnies",  "YOUR_ACHIEVEMENT_ID_39");
		AchievementsMap.Add("petsim_achievementParkTractor",  "YOUR_ACHIEVEMENT_ID_40");
		AchievementsMap.Add("petsim_achievementYouGotMail",  "YOUR_ACHIEVEMENT_ID_41");
		AchievementsMap.Add("petsim_achievementScareDuck",  "YOUR_ACHIEVEMENT_ID_42");
		AchievementsMap.Add("petsim_achievementHereFishyFishy",  "YOUR_ACHIEVEMENT_ID_43");
		AchievementsMap.Add("petsim_achievementBoatCruise",  "YOUR_ACHIEVEMENT_ID_44");
		AchievementsMap.Add("petsim_achievementToyTruckDrive",  "YOUR_ACHIEVEMENT_ID_45");

		AchievementsMap.Add("petsim_achievementBounceBounceBounce",  "YOUR_ACHIEVEMENT_ID_46");
		AchievementsMap.Add("petsim_achievementBurntChops",  "YOUR_ACHIEVEMENT_ID_47");
		AchievementsMap.Add("petsim_achievementDanceDanceDance",  "YOUR_ACHIEVEMENT_ID_48");
		AchievementsMap.Add("petsim_achievementSquirrelFriend",  "YOUR_ACHIEVEMENT_ID_49");
		AchievementsMap.Add("petsim_achievementYouScreamIScreamWeAllScreamForIceCream",  "YOUR_ACHIEVEMENT_ID_50");
		AchievementsMap.Add("petsim_achievementWakeUpSleepyHead",  "YOUR_ACHIEVEMENT_ID_51");
		AchievementsMap.Add("petsim_achievementRehydrate",  "YOUR_ACHIEVEMENT_ID_52");
		AchievementsMap.Add("petsim_achievementBoing",  "YOUR_ACHIEVEMENT_ID_53");
		AchievementsMap.Add("petsim_achievementFlyAway",  "YOUR_ACHIEVEMENT_ID_54");
		AchievementsMap.Add("petsim_achievementSwingSet",  "YOUR_ACHIEVEMENT_ID_55");
		AchievementsMap.Add("petsim_achievementSpinSpinSpin",  "YOUR_ACHIEVEMENT_ID_56");

		AchievementsMap.Add("petsim_achievementZipIt",  "YOUR_ACHIEVEMENT_ID_57");
		AchievementsMap.Add("petsim_achievementSlipAndSlide",  "YOUR_ACHIEVEMENT_ID_58");
		AchievementsMap.Add("petsim_achievementDonuts",  "YOUR_ACHIEVEMENT_ID_59");
		AchievementsMap.Add("petsim_achievementWhatsNew",  "YOUR_ACHIEVEMENT_ID_60");
		
		// These handlers are removed again in OnDestroy; the authentication ones also remove
		// themselves once a result arrives.
		GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent += authenticationFailedEvent;
		
		GPGManager.submitScoreSucceededEvent += submitScoreSucceededEvent;
		GPGManager.submitScoreFailedEvent += submitScoreFailedEvent;

		PlayGameServices.enableDebugLog( true );

		PlayGameServices.setAchievementToastSettings( GPGToastPlacement.BOTTOM_CENTER, 50 );

		// A later instance skips sign-in and relies on the earlier attempt, checking isSignedIn at
		// each submit.
		if(!AttemptedSignOn)
		{
			Debug.Log ("Attempting Google Play SignIn");
			AttemptedSignOn = true;
			PlayGameServices.authenticate();
		}
	}

	/// <summary>
	/// Finds the Game.LevelDict entry whose value equals the loaded scene name and builds the tag
	/// from its key: a key of "Garden" gives "petsim_leaderboardGarden", which LeaderboardMap turns
	/// into an id, and Game.TotalScore is submitted to it. If no entry matches, FirstOrDefault
	/// yields a default pair whose key makes a tag absent from LeaderboardMap, and the indexer
	/// throws KeyNotFoundException.
	/// </summary>
	public void SaveScore(string sceneName)
	{
		// When not signed in nothing is submitted and nothing is logged.
		if(AttemptedSignOn && PlayGameServices.isSignedIn())
		{
			Debug.Log ("Save Score");

			var levelKey = Game.LevelDict.FirstOrDefault(x => x.Value == Application.loadedLevelName).Key;
			var leaderboardTagName = string.Format("petsim_leaderboard{0}", levelKey);
			var leaderboardId = LeaderboardMap[leaderboardTagName];

			Debug.Log(string.Format("Save Score {0} to {1} : {2}", Game.TotalScore, leaderboardTagName, leaderboardId));

			PlayGameServices.submitScore( leaderboardId, Game.TotalScore, string.Empty );
		}
	}

	/// <summary>
	/// Prefixes "petsim_" to look up the id, so "achievementTakeANap" becomes
	/// "petsim_achievementTakeANap"; a name with no entry makes the indexer throw.
	/// </summary>
	void ReportAchievement(string achievementName)
	{
		if(AttemptedSignOn && PlayGameServices.isSignedIn())
		{
			Debug.Log ("ReportAchievement " + achievementName);
			PlayGameServices.unlockAchievement( AchievementsMap["petsim_" + achievementName], true );
		}
		else
		{
			Debug.Log ("ReportAchievement failed. Not logged in : " + achievementName);
		}

	}

	/// <summary>
	/// Removing handlers that already removed themselves after authentication has no effect.
	/// </summary>
	void OnDestroy()
	{
		GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
		
		GPGManager.submitScoreSucceededEvent -= submitScoreSucceededEvent;
		GPGManager.submitScoreFailedEvent -= submitScoreFailedEvent;
	}


	/// <summary>
	/// Each authentication handler removes both authentication handlers, so only the first result
	/// is handled.
	/// </summary>
	void authenticationFailedEvent( string error )
	{
		Debug.Log( "authenticationFailedEvent: " + error );
		GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
		GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
	}


	void authenticationSucceededEvent( string param )
	{
		Debug.Log( "authenticationSucceededEvent" );
		GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
		GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
	}

	
	#region leaderboards

	/// <summary>
	/// Both submit handlers only log; a failed submit is not retried.
	/// </summary>
	void submitScoreSucceededEvent( string leaderboardId, Dictionary<string,object> scoreReport )
	{
		Debug.Log( "submitScoreSucceededEvent" );
	}


	void submitScoreFailedEvent( string leaderboardId, string error )
	{
		Debug.Log( "submitScoreFailedEvent. leaderboardId: " + leaderboardId + ", error: " + error );
	}


	#endregion

	/// <summary>
	/// Names containing "KnockOver10" are counted and reported only on their tenth call; every
	/// other name is reported right away.
	/// </summary>
	public void HandleAchievement(string achievementName)
	{
		Debug.Log("HandleAchievement " + achievementName);
		if(achievementName.Contains("KnockOver10"))
		{
			if(AchievementCount.ContainsKey(achievementName))
			{
				AchievementCount[achievementName]++;
				// Equality rather than >= means the report fires once, when the count reaches 10;
				// calls 11 onward only increment.
				if(AchievementCount[achievementName] == 10)
				{
					// report achievement
					ReportAchievement(achievementName);
				}
				Debug.Log(string.Format("HandleAchievement {0}", achievementName));
			}
			else
			{
				// The first call stores 1, so calls two through nine raise it to 9 and the tenth
				// call reports.
				AchievementCount.Add(achievementName, 1);
			}
		}
		else
		{
			ReportAchievement(achievementName);	
		}
	}
}
