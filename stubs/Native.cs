// Stand-in for the phone's native services (ads, rating, more games, analytics, leaderboard and
// the store): each request is printed as a line and otherwise ignored. The store answers every
// purchase unpaid ("false") and never answers a restore.
using System;

namespace UnityEngine
{
	public static class NativeServices
	{
		// Only the tests may change this answer.
		internal static string PurchaseAnswer = "false";

		public static void Send(string requestType, string data, Action<string> answer)
		{
			Console.WriteLine("[native] " + requestType + (string.IsNullOrEmpty(data) ? "" : " " + data));
			if (answer != null && requestType.StartsWith("InApp")) answer(PurchaseAnswer);
		}

		public static void SendLeaderboard(string requestType, int id, double value, int score)
		{
			Console.WriteLine("[native] leaderboard " + requestType + " " + score);
		}
	}
}
