/*
 * Runs a five-entry menu. Up/W and Down/S move selection within 0..4, and this object is placed
 * constantOffset to the right of the chosen entry. A left click or joystick button 0 runs that
 * entry's action.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class InterStageSelection : MonoBehaviour
{
    public GameObject pointer;
    public GameObject continueB;
    public GameObject newGameB;
    public GameObject saveQuitB;
    public GameObject optionsB;
    public GameObject credits;
    public int selection;
    public SceneController sc;
    public GameController gc;
    public Text Continue;

    public float constantOffset = 1f;
    // Start is called before the first frame update
    void Start()
    {
        // Both lookups need objects with these tags in the scene; gc handles entries 0 and 1.
        sc = GameObject.FindGameObjectWithTag("SceneController").GetComponent<SceneController>();
        gc = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
        // The pointer is this object itself, so moving the pointer moves the script's own
        // GameObject.
        pointer = this.gameObject;
        pointer.transform.position = new Vector2(continueB.transform.position.x + constantOffset, continueB.transform.position.y);
        selection = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W)) {
            // These bounds keep selection in 0..4: Up at 0 and Down at 4 do nothing.
            if(selection > 0) {
                selection -= 1;
            }
        } else if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S)) {
            if(selection < 4) {
                selection += 1;
            }
        }

        // Placement is redone every frame, so the pointer also follows entries that move.
        if(selection == 0) {
            pointer.transform.position = new Vector2(continueB.transform.position.x + constantOffset, continueB.transform.position.y);
            
        } else if(selection == 1) {
            pointer.transform.position = new Vector2(newGameB.transform.position.x + constantOffset, newGameB.transform.position.y);
        } else if(selection == 2) {
            pointer.transform.position = new Vector2(saveQuitB.transform.position.x + constantOffset, saveQuitB.transform.position.y);
        } else if(selection == 3) {
            pointer.transform.position = new Vector2(optionsB.transform.position.x + constantOffset, optionsB.transform.position.y);
        } else if(selection == 4) {
            pointer.transform.position = new Vector2(credits.transform.position.x + constantOffset, credits.transform.position.y);
        }
        // Select is called after the move, so a key press and a click in the same frame act on the
        // new entry.
        Select();
    }

    void Select() {
        if(Input.GetKeyDown(KeyCode.Mouse0) || Input.GetKeyDown("joystick button 0")) {
            if(selection == 0) {
                gc.LoadScene();
            } else if(selection == 1) {
                gc.Delete();
                
            } else if(selection == 2) {
                // Application.Quit has no effect in the editor.
                Application.Quit();
            } else if(selection == 3) {
                SceneManager.LoadScene("OptionsMenu");
            } else if(selection == 4) {
                SceneManager.LoadScene("Credits");
            }
        }
    }
}
