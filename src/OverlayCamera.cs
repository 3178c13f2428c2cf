/*
 * Holds inspector references to the overlay windows, the pause button and the heads-up display
 * elements; it has no behaviour of its own.
 */
using UnityEngine;

public class OverlayCamera : MonoBehaviour {

	public Window defeated;
	public Window victory;
	public Window nagwall;

	public Window received;

	public Window lower;
	public Window lowerToggle;
	public Window upper;
	
	public Button pause;

	// heads up display
	public Gauge energy;
	public TextMesh bonusText;
	public TextMesh bonusPoints;
	public TextMesh hiscore;



}
