/*
 * Button that moves a leaderboard viewer one page forward or backward on release. Each frame it
 * makes itself clickable only when a page exists in its direction and no score load is running.
 */
using UnityEngine;

public class LBBrowseButton : Button {
	
	public LeaderboardViewer leaderboardViewer;
	
	public BrowseDirection direction;
	
	public override void OnRelease () {
		
		switch(direction){
			
			case BrowseDirection.forward:
				leaderboardViewer.ShowNextPage();
				break;
			
			case BrowseDirection.backward:
				leaderboardViewer.ShowPreviousPage();
				break;
			default:
				break;
		}
		
	}
	
	public override void Update(){
		
		base.Update();
				
		switch(direction){
			
			case BrowseDirection.forward:
				
				clickable = leaderboardViewer.MoreEntriesAvailable() && !leaderboardViewer.IsLoading();
				
				break;
			
			case BrowseDirection.backward:
				
				clickable = leaderboardViewer.PreviousEntriesAvailable() && !leaderboardViewer.IsLoading();
				
				break;
			default:
				break;
		}
		
	}
}
