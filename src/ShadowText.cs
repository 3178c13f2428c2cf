using UnityEngine;

public class ShadowText : MonoBehaviour {
	
	private TextMesh mytm;
	
	public TextMesh textMesh;
	
	// Use this for initialization
	void Start () {
		mytm = GetComponent<TextMesh>();
	}
	
	// Update is called once per frame
	void Update () {
		
		mytm.text = textMesh.text;
		
	}
}
