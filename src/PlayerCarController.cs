using UnityEngine;

/// <summary>
/// Marks a player's car. PlayerCarAudio starts the engine loop only on cars that have one.
/// </summary>
public class PlayerCarController : MonoBehaviour
{
}
