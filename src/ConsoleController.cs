/*
 * Provides a text console that survives scene loads and is shown or hidden with the Period key. It
 * runs one of three exact commands and writes its replies into Text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ConsoleController : MonoBehaviour {
    public bool isActive;

    public InputField CommandText;
    public Text Text;
    public Camera mainCamera; 

    private void Awake() {
        // Because the console is kept across scenes, the camera it follows changes with each
        // scene.
        DontDestroyOnLoad(gameObject);
    }

    void Start() {
        GetComponent<Canvas>().enabled = false;
        isActive = false;
    }

    // Update is called once per frame
    void Update() {
        // The camera is looked up every frame because each loaded scene brings its own camera. The
        // canvas is then placed 1 unit left of and 1 unit below it.
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        GetComponent<Canvas>().worldCamera = mainCamera;
        transform.position = new Vector3(mainCamera.transform.position.x - 1.0f, mainCamera.transform.position.y - 1.0f, 90f);

        if(Input.GetKeyDown(KeyCode.Period)) {
            isActive = !isActive;
            // The cursor is shown only while the console is open.
            Cursor.visible = isActive;
        }

        GetComponent<Canvas>().enabled = isActive;


    }

    public void Command() {
        // Matching is exact and case-sensitive; any other text, including extra spaces, falls to
        // the default case.
        switch(CommandText.text) {
            case "Quit": {
                Application.Quit();
                break;
            }
            case "Reload": {
                Text.text = Text.text + "\n Reloading";
                SceneManager.LoadScene("InterStage");
                break;
            }
            case "Delete saves": {
                // If there is no save file, nothing is reloaded and only a message is added to the
                // log.
                if(System.IO.File.Exists(Application.persistentDataPath + "/UpStairs.sav")) {
                    Text.text = Text.text + "\n Deleting saved data";
                    System.IO.File.Delete(Application.persistentDataPath + "/UpStairs.sav");
                    Text.text = Text.text + "\n Reloading";
                    SceneManager.LoadScene("InterStage");
                } else {
                    Text.text = Text.text + "\n Can't find any data file";
                }
                
                break;
            }
            default: {
                Text.text = Text.text + "\n Can't understand " + CommandText.text;
                break;
            }
        }
    }
}
