using UnityEngine;

// tractor bean behaviour
public class Tractor : MonoBehaviour {}
