using UnityEngine;

/// <summary>
/// Keeps the resolution chosen in the options menu and gives the main camera its aspect.
/// </summary>
public class Ratio : MonoBehaviour
{
    public float width;
    public float height;

    public void Reload(int width, int height) {
        this.width = width;
        this.height = height;
    }

    public void SetCamera() {
        Camera.main.aspect = width / height;
    }
}
