using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour
{
    /// <summary>
    /// The Inspector value replaces this default.
    /// </summary>
    public string scene = "Bootstrap";
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Only keypad Enter counts, not the main Return key.
        if(Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Mouse0)) {
            SceneManager.LoadScene(scene);
        }
    }
}
