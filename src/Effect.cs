using UnityEngine;

// the type of the effect prefabs; what an effect shows or does is on its prefab
public class Effect : MonoBehaviour {}
