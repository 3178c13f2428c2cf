/*
 * Relays trigger hits on a turret to its SpaceBoss, passing the index that Initialize gave it.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class SpaceBossGun : MonoBehaviour
{
    public bool debug;

    private SpaceBoss boss;
    private int index;

    /// <summary>
    /// SpaceBoss.OnStart calls this with the turret's array index before any shot can be relayed.
    /// </summary>
    public void Initialize(int index, SpaceBoss boss)
    {
        this.boss = boss;
        this.index = index;
    }

     //the gun shoots if something saw it comming
    //its limited by the GetComponent<PlaneTrigger>() while the collider on the tower has been dissabled so the gun
    //doesnt shoot on player before the boss starts
    void OnTriggerEnter(Collider other)
    {
        // skip if the collider is not a sensor
        if(!other.isTrigger)
        {
            return;
        }
        
        // With debug set, every trigger entry is logged by name, including ones without
        // PlaneTrigger.
        if(debug)
        {
            Debug.Log("OnTriggerEnter : " + other.name);
        }

        // ShootGun ignores the call outside the shooting state.
        if (other.GetComponent<PlaneTrigger>())
        {
            boss.ShootGun(index);
        }
    }
}
