using UnityEngine;

/// <summary>
/// The submarine's radar; the battle screen switches it on and off.
/// </summary>
public class RadarSystem : MonoBehaviour {
}
