using UnityEngine;

/// <summary>
/// On the main camera. Every hit sets isShakcing: the camera shakes around where it stood for
/// shakeDuration, then goes back there and clears the flag.
/// </summary>
public class CameraController : MonoBehaviour
{
    public bool isShakcing;
    public bool shaking;
    public Vector3 origin;
    public float actualTime;
    public float shakeDuration = 0.25f;
    public float shakeAmount = 0.1f;

    // Update is called once per frame
    void Update()
    {
        if(isShakcing && !shaking) {
            origin = transform.position;
            actualTime = 0;
            shaking = true;
        }
        if(shaking) {
            actualTime += Time.deltaTime;
            if(actualTime < shakeDuration) {
                transform.position = new Vector3(origin.x + Random.Range(-shakeAmount, shakeAmount), origin.y + Random.Range(-shakeAmount, shakeAmount), origin.z);
            } else {
                transform.position = origin;
                shaking = false;
                isShakcing = false;
            }
        }
    }
}
