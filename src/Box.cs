/*
 * A ThrustActor subtype with no behaviour beyond its base class.
 */
using UnityEngine;

public class Box : ThrustActor {

}
