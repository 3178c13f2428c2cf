// Stands in for the Unity engine's social API (UnityEngine.SocialPlatforms): the interfaces the
// scripts call, Social, and the default local platform, whose user signs in at once under the
// name in the environment variable SOCIAL_USER_NAME ("Player" when unset) and whose leaderboards
// live in memory.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string id { get; }
		string userName { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface IScore
	{
		string userID { get; }
		long value { get; }
		int rank { get; }
	}

	public interface IAchievement
	{
		string id { get; }
		double percentCompleted { get; }
	}

	public interface ILeaderboard
	{
		string id { get; set; }
		Range range { get; set; }
		bool loading { get; }
		IScore[] scores { get; }
		void LoadScores(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void LoadAchievements(Action<IAchievement[]> callback);
		ILeaderboard CreateLeaderboard();
	}

	public struct Range
	{
		public int from;
		public int count;

		public Range(int fromValue, int valueCount)
		{
			from = fromValue;
			count = valueCount;
		}
	}

	/// <summary>A score as a leaderboard lists it.</summary>
	public class Score : IScore
	{
		public string userID { get; set; }
		public long value { get; set; }
		public int rank { get; set; }
	}

	/// <summary>A leaderboard that asks its platform for the scores, highest first.</summary>
	public class Leaderboard : ILeaderboard
	{
		readonly Func<string, IScore[]> source;

		public Leaderboard(Func<string, IScore[]> source)
		{
			this.source = source;
		}

		public string id { get; set; }
		public Range range { get; set; }
		public bool loading { get { return false; } }
		public IScore[] scores { get; private set; }

		public void LoadScores(Action<bool> callback)
		{
			scores = source(id);
			callback(true);
		}

		/// <summary>Ranks each user's best score, highest first, from 1.</summary>
		public static IScore[] Rank(Dictionary<string, long> best)
		{
			List<KeyValuePair<string, long>> sorted = new List<KeyValuePair<string, long>>(best);
			sorted.Sort((a, b) => b.Value.CompareTo(a.Value));
			IScore[] ranked = new IScore[sorted.Count];
			for (int i = 0; i < ranked.Length; i++) {
				ranked[i] = new Score { userID = sorted[i].Key, value = sorted[i].Value, rank = i + 1 };
			}
			return ranked;
		}
	}

	/// <summary>The default platform: one local user, signed in at once (the answer comes on the next frame), scores in memory, kept only while signed in.</summary>
	public class Local : ISocialPlatform, ILocalUser
	{
		readonly Dictionary<string, Dictionary<string, long>> boards = new Dictionary<string, Dictionary<string, long>>();

		public string id { get { return "local"; } }
		public string userName { get { return Environment.GetEnvironmentVariable("SOCIAL_USER_NAME") ?? "Player"; } }
		public bool authenticated { get; private set; }
		public ILocalUser localUser { get { return this; } }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			Host.Later(() => callback(true));
		}

		public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
		{
			List<IUserProfile> found = new List<IUserProfile>();
			foreach (string userID in userIDs) {
				if (userID == id) {
					found.Add(this);
				}
			}
			callback(found.ToArray());
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!authenticated) {
				callback(false);
				return;
			}
			if (!boards.ContainsKey(board)) {
				boards[board] = new Dictionary<string, long>();
			}
			long best;
			boards[board].TryGetValue(id, out best);
			boards[board][id] = Math.Max(best, score);
			callback(true);
		}

		public void LoadAchievements(Action<IAchievement[]> callback)
		{
			callback(new IAchievement[0]);
		}

		public ILeaderboard CreateLeaderboard()
		{
			return new Leaderboard(board => Leaderboard.Rank(boards.ContainsKey(board) ? boards[board] : new Dictionary<string, long>()));
		}
	}
}

namespace UnityEngine
{
	public static class Social
	{
		internal static ISocialPlatform active;

		public static ISocialPlatform Active {
			get { return active ?? (active = new Local()); }
			set { active = value; }
		}

		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) { Active.LoadUsers(userIDs, callback); }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void LoadAchievements(Action<IAchievement[]> callback) { Active.LoadAchievements(callback); }
		public static ILeaderboard CreateLeaderboard() { return Active.CreateLeaderboard(); }
	}
}
