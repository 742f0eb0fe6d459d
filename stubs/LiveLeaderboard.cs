// Stand-in for the live leaderboard server of the leaderboard asset (namespace Leaderboards.Generic)
// that src/LeaderBoardSample.cs marks the player on- and offline with. No server is reached: the
// stand-in keeps the players that are online.
using System.Collections.Generic;

namespace Leaderboards.Generic
{
	public static class LiveLeaderboard
	{
		/// <summary>The players marked online.</summary>
		public static readonly HashSet<string> Online = new HashSet<string>();

		public static void SetOnline(string playerName) { Online.Add(playerName); }

		public static void SetOffline(string playerName) { Online.Remove(playerName); }
	}
}
