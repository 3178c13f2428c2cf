/*
 * Cycles the material's main texture through a list at a fixed delay, either looping or bouncing
 * between the ends; a zero delay freezes it.
 */
using UnityEngine;

public class TextureAnim : MonoBehaviour
{
	public Texture[] textures;
	public AnimType type;
	public float delay = 0.5f;
	private int t;
	private float timestamp;
	private int inc = 1;
	
	public int NumFrames { get { return textures.Length; } }
	
	public enum AnimType {
		Linear,
		PingPong
	}
	
	void Start ()
	{
		timestamp = Time.time;
		SetFrame(0);
	}
	
	void Update ()
	{
		if (delay == 0) {
			return;
		}
		if (Time.time - timestamp > delay) {
			timestamp = Time.time;
			NextFrame();
		}
	}
	
	public void SetFrame(int index)
	{
		t = index;
		renderer.material.SetTexture("_MainTex", textures[t]);
	}
	
	public void NextFrame()
	{
		t += inc;
		
		// PingPong turns back without repeating the end frame: with 4 textures, frames run
		// 0,1,2,3,2,1,0,1.
		if (t == textures.Length) {
			switch (type) {
			case AnimType.PingPong:
				inc = -1;
				t = textures.Length-2;
				break;
			case AnimType.Linear:
				t = 0;
				break;
			}
		}
		// Only reached when stepping backward, e.g. after SwitchDirection in Linear mode, where it
		// wraps to the last frame.
		if (t < 0) {
			switch (type) {
			case AnimType.PingPong:
				inc = 1;
				t = 1;
				break;
			case AnimType.Linear:
				t = textures.Length-1;
				break;
			}
		}
		renderer.material.SetTexture("_MainTex", textures[t]);
	}
	
	public void SwitchDirection()
	{
		inc = -inc;
	}
}
