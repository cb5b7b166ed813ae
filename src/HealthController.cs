using UnityEngine;

/// <summary>
/// On the player. Missiles, bombs, spikes and the fatass take their damage from health.
/// </summary>
public class HealthController : MonoBehaviour
{
    public int health = 100;
}
