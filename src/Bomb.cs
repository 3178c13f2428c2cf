/*
 * A ThrustActor with no added behaviour; Bomber instantiates it as its dropped bomb.
 */
using UnityEngine;

public class Bomb : ThrustActor {

}
