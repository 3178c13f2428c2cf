/*
 * Shows the leaderboard page holding the local user's score; clickable only when that score is
 * listed and nothing is loading.
 */
using UnityEngine;

public class LBShowUserEntriesButton : Button {
	
	public LeaderboardViewer leaderboardViewer;
	
	public override void OnRelease () {
		leaderboardViewer.ShowLocalUserEntry();
	}
	
	public override void Update(){
		
		base.Update();
		
		clickable = leaderboardViewer.IsLocalUserScoreAvailable() && !leaderboardViewer.IsLoading();
		
	}
}
