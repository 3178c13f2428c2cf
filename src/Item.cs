/*
 * Base for usable items. Use records the user and time, spawns an optional effect, calls the
 * subclass's BeginEffect and raises ItemUsed. Update later calls EndEffect and raises ItemExpired
 * once duration seconds have passed. A second Use while the item is still effective is ignored.
 */
using UnityEngine;

public abstract class Item : MonoBehaviour {
	
	public enum Type {
		Consumable,
		Infinite
	};
	
	public bool debug = false;
	
	public Effect useEffectPrefab;
	
	public Type type = Type.Consumable;
	public float duration = 5;
	
	public int cost = 5;
	
	protected Actor user;
	
	private bool effective;
	private float timestamp;
	
	protected Effect useEffect;
	
	
	public delegate void ItemUsedHandler(Item item, Actor usedBy); 
	public static event ItemUsedHandler ItemUsed; 
	
	public delegate void ItemExpiredHandler(Item item, Actor usedBy); 
	public static event ItemExpiredHandler ItemExpired; 
	
	
	// Update is called once per frame
	void Update () {
		// Uses strictly greater than duration: with duration 5 and use at time 10, the item
		// expires on the first frame after time 15.
		if (effective == true && Time.time - timestamp > duration) {
			EndEffect();
			effective = false;
			if(ItemExpired != null ){
				ItemExpired(this, user);
			}
		}
	}
	
	public void Use(Actor usedBy){
		
		if (debug == true)
			Debug.Log(name+".Use()");
		
		if(effective)
			return;
		
		user = usedBy;
		effective = true;	
		timestamp = Time.time;
		if(useEffectPrefab)
			useEffect = Instantiate(useEffectPrefab, usedBy.transform.position, Quaternion.identity) as Effect;
		BeginEffect(usedBy);
		if(ItemUsed != null ){
			ItemUsed(this,usedBy);
		}
	}
	
	
	public bool IsEffective(){
		
		return effective;
		
	}
	
	
	public virtual void EndEffect(){}
	
	
	public abstract void BeginEffect(Actor a);
}
