/*
 * Marker for a trigger collider: SpaceBossGun calls ShootGun only when one enters.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class PlaneTrigger : MonoBehaviour 
{
}
