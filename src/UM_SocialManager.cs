/*
 * Wraps the UM_GameServiceManager singleton to connect to game services, submit leaderboard scores
 * and open the leaderboard and achievement screens. Static methods reach the scene object through
 * Instance, which is found with FindObjectOfType on first use. Connection attempts are counted
 * both in the static connectionTries and in OptionsManager.gameServicesConnectionTries. A screen
 * requested while disconnected subscribes a one-shot OnPlayerConnected handler, calls Connect, and
 * opens the screen only if the connection succeeds. Scores are submitted only while connected;
 * nothing is queued otherwise.
 */
using SA.Common.Pattern;
using UnityEngine;
using SA.Common.Models;
using System;
using UnityEngine.SocialPlatforms.GameCenter;

public class UM_SocialManager : MonoBehaviour
{

	public static string leaderboardName = "leaderboard_highest_waves"; //classic

	public static string leaderboardNameGlitchfield = "leaderboard_highest_waves_glitchfield";

	public static string leaderboardNameTotalWaves = "leaderboard_total_waves_jumped_over";
	public static string leaderboardNameTotalPassengers = "leaderboard_total_passengers_collected";
	public static string leaderboardNameTotalCoins = "leaderboard_total_coins_caught";

	public static string leaderboardNameHoops = "leaderboard_most_baskets";


		/// <summary>
		/// InitGameServices connects only while this is zero, and each attempt it starts increments
		/// it. Nothing in this class resets it.
		/// </summary>
		public static int connectionTries;
	/// <summary>
	/// Set while a user-requested connection is pending, so that repeated taps do not subscribe
	/// more handlers or call Connect again.
	/// </summary>
	private bool tryingConnection;

	

	private static UM_SocialManager _instance;

	/// <summary>
	/// Instance is null if no UM_SocialManager exists in the scene; once found, the object is
	/// cached.
	/// </summary>
	public static UM_SocialManager Instance{
		get{

			if(_instance == null)
				_instance = FindObjectOfType(typeof(UM_SocialManager)) as UM_SocialManager;

			return _instance;
				
		}
	}

		/// <summary>
		/// Runs after an automatic connection succeeds. It clears the stored try count and
		/// unsubscribes itself, so it fires once per InitGameServices attempt.
		/// </summary>
		void OnConnectGameservices(){
			AnalyticsManager.Instance.ConnectGameServices();
			OptionsManager.gameServicesConnectionTries = 0;
			tryingConnection = false;
			UM_GameServiceManager.OnPlayerConnected -= OnConnectGameservices;
		}

	public static void InitGameServices(){

				// Stops after more than three stored attempts. For example, a stored count of 0 to
				// 3 allows a try, and 4 returns early. A successful connection resets the count,
				// and so does opening the leaderboard or achievements.
				if(Singleton<UM_GameServiceManager>.Instance.ConnectionSate != UM_ConnectionState.CONNECTED  && connectionTries == 0){

						if(OptionsManager.gameServicesConnectionTries > 3){
							return;
						}


				UM_GameServiceManager.OnPlayerConnected += Instance.OnConnectGameservices;
						Singleton<UM_GameServiceManager>.Instance.Connect();
					OptionsManager.gameServicesConnectionTries ++;
					connectionTries ++;
			}
	}



	/// <summary>
	/// Calls Unity's GameCenterPlatform directly rather than the wrapper, and only logs the result.
	/// </summary>
	public static void ResetAchievements() {
		GameCenterPlatform.ResetAllAchievements (resetResult => Debug.Log (resetResult ? "Reset done." : "Reset failed."));
	}



	public static void WriteHoops(int hoops ){
		if (Singleton<UM_GameServiceManager>.Instance.ConnectionSate == UM_ConnectionState.CONNECTED){
				Singleton<UM_GameServiceManager>.Instance.SubmitScore (leaderboardNameHoops, hoops);
			} 
	}

	public void ScoreResult(UM_LeaderboardResult res){
		Debug.Log ("UM ScoreResult success" +res.IsSucceeded);
	}

	public static void WriteScoreGlitchfield(int points){
		WriteScore (points, leaderboardNameGlitchfield);
	}

		public static void WriteNewScore(int points ){
		WriteScore (points, leaderboardName);
	}



	/// <summary>
	/// Each call also submits three running totals from StatisticsManager.statsObject, so those
	/// leaderboards refresh whenever a score is written.
	/// </summary>
	public static void WriteScore(int points, string leaderboardName){

		if (Singleton<UM_GameServiceManager>.Instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
			// Removed first, so ScoreResult stays subscribed once whatever the submissions.
			UM_GameServiceManager.ActionScoreSubmitted  -= Instance.ScoreResult;
			UM_GameServiceManager.ActionScoreSubmitted  += Instance.ScoreResult;

			Singleton<UM_GameServiceManager>.Instance.SubmitScore (leaderboardName, points);
			Singleton<UM_GameServiceManager>.Instance.SubmitScore (leaderboardNameTotalCoins, StatisticsManager.statsObject.totalCoinsInGame);
			Singleton<UM_GameServiceManager>.Instance.SubmitScore(leaderboardNameTotalPassengers, StatisticsManager.statsObject.totalPeopleHit);
			Singleton<UM_GameServiceManager>.Instance.SubmitScore(leaderboardNameTotalWaves, StatisticsManager.statsObject.totalWavesJumped);
		}


		}

		public void ShowLeaderBoard(){
		Debug.Log ("ShowLeaderBoard UM_GameServiceManager.Instance.ConnectionSate " + Singleton<UM_GameServiceManager>.Instance.ConnectionSate);


		AnalyticsManager.Instance.ShowLeaderboard();
		

			

			// A request made by the user clears the stored attempt count, so automatic connection
			// attempts are allowed again.
			OptionsManager.gameServicesConnectionTries = 0;

			// When a connection is already pending, this goes to the else branch and asks for the
			// UI directly.
			if(Singleton<UM_GameServiceManager>.Instance.ConnectionSate != UM_ConnectionState.CONNECTED && !tryingConnection){
							 tryingConnection = true;
							UM_GameServiceManager.OnPlayerConnected += ActionConnectionResultReceivedLeaderboard;
							Singleton<UM_GameServiceManager>.Instance.Connect();

					} else {

							Singleton<UM_GameServiceManager>.Instance.ShowLeaderBoardsUI();

					}

				

		
	}

			public void ShowAchievements(){

		AnalyticsManager.Instance.ShowAchievements();

		Debug.Log("ShowAchievements UM_GameServiceManager.Instance.ConnectionSate " + Singleton<UM_GameServiceManager>.Instance.ConnectionSate);
				
			OptionsManager.gameServicesConnectionTries = 0;

				if(Singleton<UM_GameServiceManager>.Instance.ConnectionSate != UM_ConnectionState.CONNECTED && !tryingConnection){
							 tryingConnection = true;
							UM_GameServiceManager.OnPlayerConnected += ActionConnectionResultReceivedAchievements;
							Singleton<UM_GameServiceManager>.Instance.Connect();

					} else {

							Singleton<UM_GameServiceManager>.Instance.ShowAchievementsUI();

					}

				

		}
	


	/// <summary>
	/// One-shot handler: it clears the pending flag and unsubscribes itself, then opens the
	/// achievements UI only if the state is now CONNECTED.
	/// </summary>
	private void ActionConnectionResultReceivedAchievements() {

			tryingConnection = false;

			Debug.Log("UM_GameServiceManager.Instance.ConnectionSate " + Singleton<UM_GameServiceManager>.Instance.ConnectionSate);
			UM_GameServiceManager.OnPlayerConnected -= ActionConnectionResultReceivedAchievements;

			OptionsManager.gameServicesConnectionTries = 0;
			if(Singleton<UM_GameServiceManager>.Instance.ConnectionSate == UM_ConnectionState.CONNECTED){
				Singleton<UM_GameServiceManager>.Instance.ShowAchievementsUI();
			}


		}

		/// <summary>
		/// Mirrors the achievements handler, but opens the leaderboard UI.
		/// </summary>
		private void ActionConnectionResultReceivedLeaderboard() {
			tryingConnection = false;

			Debug.Log("UM_GameServiceManager.Instance.ConnectionSate " + Singleton<UM_GameServiceManager>.Instance.ConnectionSate);
			UM_GameServiceManager.OnPlayerConnected -= ActionConnectionResultReceivedLeaderboard;

			OptionsManager.gameServicesConnectionTries = 0;
			if(Singleton<UM_GameServiceManager>.Instance.ConnectionSate == UM_ConnectionState.CONNECTED){
				Singleton<UM_GameServiceManager>.Instance.ShowLeaderBoardsUI();
			}

		}


	private static  Action<bool> ga;
		
}
