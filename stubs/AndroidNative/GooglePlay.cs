// Stand-in for the Android Native plugin's Google Play sign-in, leaderboards and achievements:
// Connect answers connected, each board keeps its best submitted score, achievements unlock when
// told, and the boards' screens are written to standard output.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

	public void Connect()
	{
		// Reports a successful connection inside this call, with no sign-in or network, where the
		// plugin's Google Play connection answers later and can fail.
		ActionConnectionResultReceived?.Invoke(new GooglePlayConnectionResult(true));
	}
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	public static event Action<GooglePlayResult> ActionAchievementsLoaded;
	public static event Action<GP_LeaderboardResult> ActionScoreSubmited;

	readonly SortedDictionary<string, long> bestScores = new SortedDictionary<string, long>();
	readonly SortedDictionary<string, GPAchievement> achievements = new SortedDictionary<string, GPAchievement>();

	public void SubmitScoreById(string leaderboardId, long score)
	{
		if (!bestScores.TryGetValue(leaderboardId, out long best) || score > best)
		{
			bestScores[leaderboardId] = score;
		}
		ActionScoreSubmited?.Invoke(new GP_LeaderboardResult(true));
	}

	public void UnlockAchievementById(string achievementId)
	{
		GetAchievement(achievementId).State = GPAchievementState.STATE_UNLOCKED;
	}

	public void LoadAchievements()
	{
		ActionAchievementsLoaded?.Invoke(new GooglePlayResult(true));
	}

	public GPAchievement GetAchievement(string achievementId)
	{
		if (!achievements.TryGetValue(achievementId, out GPAchievement achievement))
		{
			achievement = achievements[achievementId] = new GPAchievement(achievementId);
		}
		return achievement;
	}

	public void ShowLeaderBoardsUI()
	{
		// Logs the kept best scores instead of opening the Google Play leaderboards screen.
		Debug.Log("leaderboards: " + string.Join(", ", bestScores.Select(p => p.Key + " best " + p.Value)));
	}

	public void ShowAchievementsUI()
	{
		Debug.Log("achievements: " + string.Join(", ", achievements.Values.Select(a => a.Id + " " + a.State)));
	}
}

public class GPAchievement
{
	public string Id { get; private set; }
	public GPAchievementState State { get; set; } = GPAchievementState.STATE_REVEALED;

	public GPAchievement(string id)
	{
		Id = id;
	}
}

public class GooglePlayResult
{
	public bool IsSucceeded { get; private set; }

	public GooglePlayResult(bool isSucceeded)
	{
		IsSucceeded = isSucceeded;
	}
}

public class GP_LeaderboardResult : GooglePlayResult
{
	public GP_LeaderboardResult(bool isSucceeded) : base(isSucceeded)
	{
	}
}

public class GooglePlayConnectionResult
{
	public bool IsSuccess { get; private set; }

	public GooglePlayConnectionResult(bool isSuccess)
	{
		IsSuccess = isSuccess;
	}
}
