/*
 * Component that only records which actor the shield belongs to.
 */
using UnityEngine;

public class Shield : MonoBehaviour {
	
	public Actor user;
	
}
