/*
 * Button that reloads leaderboard scores and then shows the first page, clickable only when scores
 * exist and none are loading.
 */
using UnityEngine;

public class LBRefreshButton : Button {
	
	public LeaderboardViewer leaderboard;
	
	public override void OnRelease () {
		
		leaderboard.Refresh(delegate (bool result) {
			leaderboard.ShowFirstPage();
		});
		
	}
	
	public override void Update(){
		
		base.Update();
		
		clickable = leaderboard.IsLeaderboardAvailable() && !leaderboard.IsLoading();
		
	}
}
