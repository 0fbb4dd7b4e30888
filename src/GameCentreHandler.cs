/*
 * Hands leaderboard requests (log in, send a score, show the board, ...) to the phone's native
 * leaderboard service.
 */
using UnityEngine;

public class GameCentreHandler
{
	public delegate void ReceivedCallBack(eGAMECENTER_REQ_TYPE eRequestType, string result);

	public static GameCentreHandler Instance = new GameCentreHandler();

	public void SendGCRequest(eGAMECENTER_REQ_TYPE peRequestType, int piLeaderboardID, ReceivedCallBack pCallBack, double pdValue, int piScore)
	{
		NativeServices.SendLeaderboard(peRequestType.ToString(), piLeaderboardID, pdValue, piScore);
	}
}
