/*
 * Button that jumps the leaderboard viewer back to page zero, clickable only when not already
 * there.
 */
using UnityEngine;

public class LBShowFirstEntriesButton : Button {
	
	public LeaderboardViewer leaderboardViewer;
	
	public override void OnRelease () {
		leaderboardViewer.ShowFirstPage();
	}
	
	public override void Update(){
		
		base.Update();
		
		clickable = leaderboardViewer.PreviousEntriesAvailable();
		
	}
}
