using UnityEngine;

/// <summary>
/// On the player. Pause takes the gun away while paused.
/// </summary>
public class WeaponController : MonoBehaviour
{
    public bool haveGun;
}
