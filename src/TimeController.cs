using UnityEngine;

/// <summary>
/// On the player. While isActive, the game runs at timeSpeed, which Pause restores on unpausing.
/// </summary>
public class TimeController : MonoBehaviour
{
    public bool isActive;
    public float timeSpeed = 0.5f;
}
