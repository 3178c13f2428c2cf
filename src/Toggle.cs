/*
 * Every interval seconds, hides the current object and shows the next, wrapping to the first after
 * the last; null entries are skipped.
 */
using UnityEngine;

public class Toggle : MonoBehaviour {
	
	public GameObject[] obj;
	
	private int index = 0;
	
	private float timestamp = 0;
	public float interval = 0.3f;
	
	void Start(){
		timestamp = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (Time.time - timestamp < interval) {
			return;
		}
		
		timestamp = Time.time;
		
		if(obj[index])
			obj[index].SetActive(false);
		
		index++;
		
		if(index >= obj.Length){
			index=0;
		}
		
		if(obj[index])
			obj[index].SetActive(true);		
	}
}
