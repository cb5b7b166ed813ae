using UnityEngine;

/// <summary>
/// Found by its tag in the between-levels menu; no member of it is used.
/// </summary>
public class SceneController : MonoBehaviour
{
}
