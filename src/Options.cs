/*
 * Runs an options menu with six entries: four fixed resolutions, a full screen toggle and a mute
 * toggle. Arrows or W/S move selection within 0..5, and this object is moved beside the chosen
 * entry. A click or joystick button 0 applies the entry, the two toggle labels are rewritten every
 * frame, and Escape returns to InterStage.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Options : MonoBehaviour
{
    public GameObject pointer;
    public GameObject res1;
    public GameObject res2;
    public GameObject res3;
    public GameObject res4;
    public GameObject fullScreen;
    public GameObject Muted;
    /// <summary>
    /// Starts as true from this initializer and is never read back from Screen.
    /// </summary>
    public bool fullscreen = true;
    public bool muted;
    public Ratio ratio;
    public int selection;
    public SceneController sc;
    public GameController gc;
    public float constantOffset = 1f;
    // Start is called before the first frame update
    void Start()
    {
        pointer = this.gameObject;
        pointer.transform.position = new Vector2(res1.transform.position.x + constantOffset, res1.transform.position.y);
        selection = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Up and W are checked first, so if both directions are pressed in one frame only Up
        // counts.
        if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W)) {
            if(selection > 0) {
                selection -= 1;
            }
        } else if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S)) {
            // Down stops at 5, the mute entry, and Up stops at 0.
            if(selection < 5) {
                selection += 1;
            }
        }

        if(selection == 0) {
            pointer.transform.position = new Vector2(res1.transform.position.x + constantOffset, res1.transform.position.y);
            
        } else if(selection == 1) {
            pointer.transform.position = new Vector2(res2.transform.position.x + constantOffset, res2.transform.position.y);
        } else if(selection == 2) {
            pointer.transform.position = new Vector2(res3.transform.position.x + constantOffset, res3.transform.position.y);
        } else if(selection == 3) {
            pointer.transform.position = new Vector2(res4.transform.position.x + constantOffset, res4.transform.position.y);
        } else if(selection == 4) {
            pointer.transform.position = new Vector2(fullScreen.transform.position.x + constantOffset, fullScreen.transform.position.y);
        } else if(selection == 5) {
            pointer.transform.position = new Vector2(Muted.transform.position.x + constantOffset, Muted.transform.position.y);
        }
        // Select runs before the labels are rewritten, so a toggle shows its new text in the same
        // frame.
        Select();

        if(fullscreen) {
            fullScreen.GetComponent<Text>().text = "Full Screen: YES";
        } else {
            fullScreen.GetComponent<Text>().text = "Full Screen: NO";
        }

        if(muted) {
            Muted.GetComponent<Text>().text = "Muted: YES";
        } else {
            Muted.GetComponent<Text>().text = "Muted: NO";
        }

        // Escape leaves without undoing anything, so settings already applied stay in place.
        if(Input.GetKeyDown(KeyCode.Escape)) {
            SceneManager.LoadScene("InterStage");
        }
    }

    void Select() {
        if(Input.GetKeyDown(KeyCode.Mouse0) || Input.GetKeyDown("joystick button 0")) {
            if(selection == 0) {
                // Each resolution entry passes the current fullscreen flag, then hands the same
                // size to ratio and calls SetCamera.
                Screen.SetResolution(800, 600, fullscreen);
                ratio.Reload(800, 600);
                ratio.SetCamera();
            } else if(selection == 1) {
                Screen.SetResolution(1024, 720, fullscreen);
                ratio.Reload(1024, 720);
                ratio.SetCamera();
            } else if(selection == 2) {
                Screen.SetResolution(1280, 720, fullscreen);
                ratio.Reload(1280, 720);
                ratio.SetCamera();
            } else if(selection == 3) {
                Screen.SetResolution(1920, 1080, fullscreen);
                ratio.Reload(1920, 1080);
                ratio.SetCamera();
            } else if(selection == 4) {
                // The flag flips first, so the call below reapplies the current width and height
                // with the new mode.
                fullscreen = !fullscreen;
                Screen.SetResolution(Screen.width, Screen.height, fullscreen);
            } else if(selection == 5) {
                // Flips the flag and the volume. The label follows later in this Update.
                muted = !muted;
                // The volume is set to exactly 0 or 1, so any other level set earlier is replaced.
                AudioListener.volume = muted ? 0f : 1f;
            }
        }
    }

}
