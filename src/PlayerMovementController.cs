using UnityEngine;

/// <summary>
/// On the player; Pause turns it off and on. No member of it is used.
/// </summary>
public class PlayerMovementController : MonoBehaviour
{
}
