using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScreenController : MonoBehaviour
{
    public float deltaTime;
    public Canvas canvas;
    public GameObject image;
    public int ImageTime;
    public int loadTime; 
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Total seconds since this scene started, not the frame delta.
        deltaTime += Time.deltaTime;
        // Whole seconds. If loadTime is not greater than ImageTime, the scene changes before the
        // image is seen.
        if(deltaTime >= ImageTime) {
            
            canvas.enabled = false;
            image.GetComponent<SpriteRenderer>().enabled = true;
        }
        if(deltaTime >= loadTime) {
            SceneManager.LoadScene("MainMenu");
        }
    }
}
