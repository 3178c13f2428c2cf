// Stands in for the Lumos sign-in and leaderboard service, which is not rebuilt: Lumos (ready on
// its first frame), LumosUser and LumosSocial. Registered users, their names, leaderboard scores
// and achievements live in one plain file, lumos.txt, beside the PlayerPrefs file; each line is
// "user id password name", "score board id value" or "achievement id achievementID percent",
// tab-separated. The service answers from that file.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class Lumos : MonoBehaviour
{
	public static bool ready { get; private set; }
	public static event Action OnReady;

	void Awake()
	{
		ready = false;
	}

	void Update()
	{
		if (ready) {
			return;
		}
		ready = true;
		Action handlers = OnReady;
		OnReady = null;
		if (handlers != null) {
			handlers();
		}
	}

	static string FilePath { get { return Path.Combine(PlayerPrefs.Folder, "lumos.txt"); } }

	/// <summary>The lines of the store, each split at its tabs.</summary>
	internal static List<string[]> Read()
	{
		List<string[]> rows = new List<string[]>();
		if (File.Exists(FilePath)) {
			foreach (string line in File.ReadAllLines(FilePath)) {
				rows.Add(line.Split('\t'));
			}
		}
		return rows;
	}

	internal static void Write(List<string[]> rows)
	{
		Directory.CreateDirectory(PlayerPrefs.Folder);
		List<string> lines = new List<string>();
		foreach (string[] row in rows) {
			lines.Add(string.Join("\t", row));
		}
		File.WriteAllLines(FilePath, lines);
	}

	internal static string[] Find(List<string[]> rows, string kind, string key)
	{
		foreach (string[] row in rows) {
			if (row[0] == kind && row[1] == key) {
				return row;
			}
		}
		return null;
	}
}

public class LumosUser : ILocalUser
{
	internal readonly string password;

	public LumosUser(string id, string password)
	{
		this.id = id;
		this.password = password;
	}

	public string id { get; private set; }
	public string userName { get; internal set; }
	public bool authenticated { get; internal set; }

	/// <summary>Signs in when the service holds this id with this password.</summary>
	public void Authenticate(Action<bool> callback)
	{
		string[] row = Lumos.Find(Lumos.Read(), "user", id);
		authenticated = row != null && row[2] == password;
		if (authenticated) {
			userName = row[3];
			LumosSocial.signedIn = this;
		}
		callback(authenticated);
	}

	public void UpdateInfo(string name, string email, string newPassword, object avatar, object other, Action<bool> callback)
	{
		List<string[]> rows = Lumos.Read();
		string[] row = Lumos.Find(rows, "user", id);
		if (!authenticated || row == null) {
			callback(false);
			return;
		}
		row[3] = name;
		userName = name;
		Lumos.Write(rows);
		callback(true);
	}
}

public class LumosSocial : ISocialPlatform
{
	internal static LumosUser signedIn;

	public ILocalUser localUser { get { return signedIn ?? new LumosUser("", ""); } }

	/// <summary>Stores a new id with its password and signs it in; false for a taken id.</summary>
	public static void RegisterUser(LumosUser user, Action<bool> callback)
	{
		List<string[]> rows = Lumos.Read();
		if (Lumos.Find(rows, "user", user.id) != null) {
			callback(false);
			return;
		}
		rows.Add(new[] { "user", user.id, user.password, "" });
		Lumos.Write(rows);
		user.authenticated = true;
		user.userName = "";
		signedIn = user;
		callback(true);
	}

	public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
	{
		List<string[]> rows = Lumos.Read();
		List<IUserProfile> found = new List<IUserProfile>();
		foreach (string userID in userIDs) {
			string[] row = Lumos.Find(rows, "user", userID);
			if (row != null) {
				found.Add(new LumosUser(userID, null) { userName = row[3] });
			}
		}
		callback(found.ToArray());
	}

	/// <summary>Keeps the signed-in user's best score on the board.</summary>
	public void ReportScore(long score, string board, Action<bool> callback)
	{
		if (signedIn == null) {
			callback(false);
			return;
		}
		List<string[]> rows = Lumos.Read();
		string[] own = null;
		foreach (string[] row in rows) {
			if (row[0] == "score" && row[1] == board && row[2] == signedIn.id) {
				own = row;
			}
		}
		if (own == null) {
			rows.Add(new[] { "score", board, signedIn.id, score.ToString() });
		} else if (long.Parse(own[3]) < score) {
			own[3] = score.ToString();
		}
		Lumos.Write(rows);
		callback(true);
	}

	public void LoadAchievements(Action<IAchievement[]> callback)
	{
		List<IAchievement> found = new List<IAchievement>();
		foreach (string[] row in Lumos.Read()) {
			if (signedIn != null && row[0] == "achievement" && row[1] == signedIn.id) {
				found.Add(new LumosAchievement { id = row[2], percentCompleted = double.Parse(row[3]) });
			}
		}
		callback(found.ToArray());
	}

	public ILeaderboard CreateLeaderboard()
	{
		return new Leaderboard(board => {
			Dictionary<string, long> best = new Dictionary<string, long>();
			foreach (string[] row in Lumos.Read()) {
				if (row[0] == "score" && row[1] == board) {
					best[row[2]] = Math.Max(best.ContainsKey(row[2]) ? best[row[2]] : long.MinValue, long.Parse(row[3]));
				}
			}
			return Leaderboard.Rank(best);
		});
	}

	class LumosAchievement : IAchievement
	{
		public string id { get; set; }
		public double percentCompleted { get; set; }
	}
}
