/*
 * Waits until the local social-platform user is signed in, then loads that user's achievements
 * once and writes each matching achievement's whole-number completion percentage into the text
 * mesh at the same index as its ID.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
 
public class AchievementsViewer : MonoBehaviour {
	
	public bool debug = false;
	
	public string[] achievementIDs;
	
	public TextMesh[] progressTextMesh;
	
	
	void Update () {

		if (Social.localUser == null) {
			return;
		}
		
		if (Social.localUser.authenticated == false) {
			return;
		}
		
		Refresh();

		// Disabling stops Update, so the automatic load runs once per enable.
		this.enabled = false;
	}
	
	private void ProcessAchievements(IAchievement[] achievements) {
        
        foreach (IAchievement a in achievements) {
			
			if (debug == true)
				Debug.Log(name+": processing achievement "+a.id);
			
			for(int i=0; i<achievementIDs.Length; i++){
				if(a.id.Equals(achievementIDs[i])){
					if (debug == true)
						Debug.Log(" --- found, "+a.percentCompleted+"%");
					progressTextMesh[i].text = ((int)a.percentCompleted).ToString()+"%";
				}
			}
        }
    }
	
	public void Refresh(){
		Social.LoadAchievements(ProcessAchievements);
	}
	
}
