/*
 * Shows a social-platform leaderboard one page at a time in rows of text meshes. Once the local
 * user signs in, Update loads all scores once. The Show methods then move the clamped Page and
 * redraw from those scores in memory, fetching user profiles only for the visible rows and tinting
 * the local user's row with hiliteColor. Browse buttons poll the availability and IsLoading checks
 * to enable themselves.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
 
public class LeaderboardViewer : MonoBehaviour {

	public bool debug = false;
	
	public string leaderboardID;
	/// <summary>
	/// Parallel arrays: index i of each mesh array forms one row, so all three need the same
	/// length.
	/// </summary>
	public TextMesh[] rankTextMeshes;
	public TextMesh[] nameTextMeshes;
	public TextMesh[] scoreTextMeshes;
	
	public Color hiliteColor = Color.yellow;
	
	private Color defaultColor;
	
	private string loading;
	
    private ILeaderboard leaderboard;
	private int page;
	
	/// <summary>
	/// Clamps every assignment into 0..MaxPage(), so Page++ past the end or Page-- below zero
	/// leaves the page unchanged.
	/// </summary>
	private int Page {
		get{return page;}
		set{
			if(value < 0){
				page = 0;
			}else if(value > MaxPage()){
				page = MaxPage();
			}else{
				page = value;
			}
		}
	}
	
	/// <summary>
	/// Last page index from score count and rows per page: 23 scores with 10 rows gives ceil(2.3) -
	/// 1 = 2, while zero scores gives -1, raised to 0.
	/// </summary>
	private int MaxPage() {
		if (leaderboard != null && leaderboard.scores != null) {
			return Mathf.Max(0, Mathf.CeilToInt((float)leaderboard.scores.Length / (float)nameTextMeshes.Length) - 1);
		} else {
			return 0;
		}
	}
	
	void Start () {
		if (nameTextMeshes.Length != scoreTextMeshes.Length) {
			Debug.LogError(name+".Start(): nameTextMeshes.length != scoreTextMeshes.length!");
		}
		
		defaultColor = scoreTextMeshes[0].renderer.material.color;
		
		loading = nameTextMeshes[0].text;
		
		if (hiliteColor.a < 1) {
			Debug.LogWarning(name+": Hilite color opacity < 1");
		}
	}
	
	void Update () {

		if (Social.localUser == null) {
			return;
		}
		
		if (Social.localUser.authenticated == false) {
			return;
		}
				
		Refresh(delegate (bool success) {
			if (success) {
				ShowFirstPage();
			} else {
				Debug.LogWarning(name+": Could not refresh Leaderboard");
			}
		});

		this.enabled = false;
	}
	
	/// <summary>
	/// Redraws from scores already in memory without reloading them; the load callbacks call this
	/// to display fresh data.
	/// </summary>
	public void ShowFirstPage() {
		
		if (leaderboard.loading && debug) {
			Debug.LogWarning(name+".ShowFirstLeaderboardEntries(): Called while Updating!");
		}
		
		Page = 0;
		
		if (debug == true)
			Debug.Log(name+".ShowFirstLeaderboardEntries(Page="+Page+"/"+MaxPage()+")");
		
		Refresh();
		
	}
	
	public void ShowLocalUserEntry() {

		if (leaderboard.loading && debug) {
			Debug.LogWarning(name+".ShowLeaderboardEntriesWithLocalUser(): Called while Updating!");
		}
		
		int index = GetLocalUserScoreID();
		
		if (index > leaderboard.scores.Length) {
			index = leaderboard.scores.Length - 1;
		}
		
		// Integer division picks the page holding the score: index 23 with 10 rows is page 2, and
		// an unlisted user's -1 truncates to page 0.
		Page = index / scoreTextMeshes.Length;
		
		if (debug == true)
			Debug.Log(name+".ShowLeaderboardEntriesWithIndex(Page="+Page+"/"+MaxPage()+")");
		
		Refresh();
	}
	
	public void ShowNextPage() {

		if (leaderboard.loading && debug) {
			Debug.LogWarning(name+".ShowNextLeaderboardEntries(): Called while updating leaderboard!");
		}
		
		Page++;

		if (debug == true)
			Debug.Log(name+".ShowNextLeaderboardEntries(Page="+Page+"/"+MaxPage()+")");
		
		Refresh();
		
	}
	
	public void ShowPreviousPage() {

		if (leaderboard.loading && debug) {
			Debug.LogWarning("LeaderboardView.ShowPreviousLeaderboardEntries(): Called while updating leaderboard!");
		}
		
		Page--;

		
		if (debug == true)
			Debug.Log(name+".ShowPreviousLeaderboardEntries(Page="+Page+"/"+MaxPage()+")");
		
		Refresh();
		
	}
	
	public bool MoreEntriesAvailable() {
		return Page < MaxPage();
	}
	
	public bool PreviousEntriesAvailable() {
		return Page > 0;
	}
	
	public bool IsLoading() {
		return leaderboard.loading;
	}
	
	public bool IsLocalUserScoreAvailable() {
		return leaderboard != null && GetLocalUserScoreID() != -1;
	}
	
	public bool IsLeaderboardAvailable() {
		return leaderboard != null && leaderboard.scores != null;
	}
	
	/// <summary>
	/// Linear search returning the local user's score index, or -1 when no scores are loaded or
	/// none matches.
	/// </summary>
	private int GetLocalUserScoreID() {
		
		if (leaderboard == null || leaderboard.scores == null) {
			return -1;
		}
		
		for (int i=0; i<leaderboard.scores.Length; i++) {
			if (leaderboard.scores[i].userID == Social.localUser.id) {
				return i;
			}
		}
		
		return -1;
	}
	
	private string[] GetIdsOfScores(int firstScoreIndex, int numberOfIndexes) {
		
		string[] ids = new string[numberOfIndexes]; 
		for(int i=0; i<numberOfIndexes; i++) {
			ids[i] = leaderboard.scores[i + firstScoreIndex].userID;
		}
		
		return ids;
	}
	
	
	/// <summary>
	/// Creates the leaderboard on the first call and loads its scores asynchronously, passing
	/// success to callback; it does not redraw the rows itself.
	/// </summary>
	public void Refresh(System.Action<bool> callback) {
		
		if (leaderboard == null) {
			leaderboard = Social.CreateLeaderboard();
			leaderboard.id = leaderboardID;
			// Requests every rank from 0 up, so all scores are held in memory for local paging.
			leaderboard.range = new Range(0, int.MaxValue);
		}
		
		if (leaderboard.loading) {
			Debug.LogWarning(name+".Refresh(): Called while updating leaderboard!");
		}
		
		if (debug) {
			Debug.Log(name+".Refresh(): Loading Scores...");
		}
		
		leaderboard.LoadScores(delegate (bool result) {
			
			if (debug) {
				Debug.Log(name+".Refresh() finished, success="+result);
			}
	
			if (callback != null) {
				callback(result);
			}
		});
	}
	
	
	/// <summary>
	/// Redraws the current page from loaded scores; returns at once while no scores exist yet.
	/// </summary>
	private void Refresh () {
		
		if (debug) {
			Debug.Log(name+".Refresh() page="+Page+" of "+MaxPage());
		}
		
		if (leaderboard == null || leaderboard.scores == null) {
			return;
		}
		
		// Resets every row to the placeholder and default color first, so stale text and the old
		// highlight clear during the asynchronous profile load.
		for (int i=0; i<scoreTextMeshes.Length; i++) {
			
			rankTextMeshes[i].text = string.Empty;
			nameTextMeshes[i].text = loading;
			scoreTextMeshes[i].text = string.Empty;
			
			rankTextMeshes[i].renderer.material.color = defaultColor;
			nameTextMeshes[i].renderer.material.color = defaultColor;
			scoreTextMeshes[i].renderer.material.color = defaultColor;
		}
		
		int elementsToShow = scoreTextMeshes.Length;
		
		// A page running past the end shows the remainder: 23 scores, 10 rows, page 2 gives 20 +
		// 10 > 23, so 23 % 10 = 3 rows.
		if (Page * scoreTextMeshes.Length + elementsToShow > leaderboard.scores.Length) {
			elementsToShow = leaderboard.scores.Length % scoreTextMeshes.Length;
		}
		
		int first = Page * scoreTextMeshes.Length;
		Social.LoadUsers(GetIdsOfScores(first,elementsToShow),delegate(IUserProfile[] userprofiles) {
			
		    if (debug)
		        Debug.Log(" --- Social.UpdateEntries(): result.length="+userprofiles.Length);
		
			if (debug) {
		        foreach(IUserProfile up in userprofiles)
		            Debug.Log(" --- Got Player Profile from id " + up.id + ", name='" + up.userName + "'");
			}

		
		    // Pairs profile i with score first + i, relying on profiles arriving in the order
		    // their IDs were requested.
		    for(int i=0; i<userprofiles.Length; i++) {
				rankTextMeshes[i].text = (leaderboard.scores[first + i].rank.ToString() + ".");
		        nameTextMeshes[i].text = userprofiles[i].userName;
		        scoreTextMeshes[i].text = leaderboard.scores[first + i].value.ToString();
		        
		        if (userprofiles[i].id == Social.localUser.id) {
					rankTextMeshes[i].renderer.material.color = hiliteColor;
		    		nameTextMeshes[i].renderer.material.color = hiliteColor;
		    		scoreTextMeshes[i].renderer.material.color = hiliteColor;
				}
		    }
			
			for(int i=userprofiles.Length; i<scoreTextMeshes.Length; i++) {
				rankTextMeshes[i].text = string.Empty;
				nameTextMeshes[i].text = string.Empty;
				scoreTextMeshes[i].text = string.Empty;
			}
		});
	}
}
