/*
 * Toggles pause with P. Every frame it sets Time.timeScale and enables or disables the player's
 * movement, time, weapon and space-time components to match. While paused, Escape goes to
 * InterStage and R reloads the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Pause : MonoBehaviour
{
    public Canvas pauseUI;
    public bool paused;
    public GameObject Player;
    public AudioSource AudioSource;
    public GameObject MainCamera;
    // Start is called before the first frame update
    void Start()
    {
        MainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        AudioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // The player is looked up every frame rather than cached, so the reference is always to
        // whatever object holds the tag now.
        Player = GameObject.FindGameObjectWithTag("Player");
        if(Input.GetKeyDown(KeyCode.P)) {
            paused = !paused;
            AudioSource.Play();
            pauseUI.enabled = paused;
            // The camera's audio source is off while paused, and this object's own source plays
            // the toggle sound.
            MainCamera.GetComponent<AudioSource>().enabled = !paused;
        }
        // Update still runs at timeScale 0, which is why the keys below keep working while paused.
        if(paused) {
            Time.timeScale = 0;
            Player.GetComponent<PlayerMovementController>().enabled = false;
            Player.GetComponent<TimeController>().enabled = false;
            Player.GetComponent<WeaponController>().haveGun = false;
            Player.GetComponent<SpaceTimeController>().enabled = false;
            if(Input.GetKeyDown(KeyCode.Escape)) {
                SceneManager.LoadScene("InterStage");
            }
            if(Input.GetKeyDown(KeyCode.R)) {
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            }

        } else {
            if(Player.GetComponent<TimeController>().isActive) {
                // When unpaused, the time scale comes from TimeController while it is active, so
                // this script sets timeScale every frame.
                Time.timeScale = Player.GetComponent<TimeController>().timeSpeed;
            } else {
                Time.timeScale = 1;
            }
            Player.GetComponent<PlayerMovementController>().enabled = true;
            Player.GetComponent<TimeController>().enabled = true;
            Player.GetComponent<WeaponController>().haveGun = true;
            Player.GetComponent<SpaceTimeController>().enabled = true;
        }
    }
}
