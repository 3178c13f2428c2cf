/*
 * Steps through a list of objects, deactivating the current one and activating its neighbor; Next
 * and Prev stop at the ends instead of wrapping.
 */
using UnityEngine;

public class Switch : MonoBehaviour {
	
	public bool debug = false;
	private int index = 0;
	
	public GameObject[] obj;
	
	public int Index{
		get{return index;}
	}
	/// <summary>
	/// Last valid index, not the count.
	/// </summary>
	public int NumSlots{
		get{return obj.Length-1;}
	}
	
	public void Next(){
		
		if (debug == true)
			Debug.Log(name+".Next()");
		
		if(index == obj.Length-1)
			return;
		
		obj[index].SetActive(false);
		index++;
		obj[index].SetActive(true);
	}
	
	public void Prev(){
		
		if (debug == true)
			Debug.Log(name+".Prev()");
		
		if(index == 0)
			return;
		
		obj[index].SetActive(false);
		index--;
		obj[index].SetActive(true);
	}
}
