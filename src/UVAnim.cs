/*
 * While playing, scrolls the main texture offset by time times the shift on each axis.
 */
using UnityEngine;

public class UVAnim : MonoBehaviour
{
	public float shiftX;
	public float shiftY;
	public bool playOnAwake;
	
	private bool playing;
	
	void Start()
	{
		playing = playOnAwake;
	}
	
	void Update()
	{
		if (!playing) {
			return;
		}
		
		// Uses total game time, so resuming after Stop jumps to where the scroll would have been.
		Vector2 offset = new Vector2(
			Time.time * shiftX,
			Time.time * shiftY);
		
		renderer.material.SetTextureOffset("_MainTex", offset);
	}
	
	public void Play()
	{
		playing = true;
	}
	
	public void Stop()
	{
		playing = false;
	}
}
