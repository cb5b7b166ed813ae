using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Continue and New game of the between-levels menu. The save file holds, as plain text, the name of
/// the scene to continue in.
/// </summary>
public class GameController : MonoBehaviour
{
    /// <summary>
    /// The scene a new game starts in. The Inspector value replaces this default.
    /// </summary>
    public string scene = "Bootstrap";

    /// <summary>
    /// Continue: the saved scene, or the start scene when there is no save.
    /// </summary>
    public void LoadScene() {
        if(System.IO.File.Exists(Application.persistentDataPath + "/UpStairs.sav")) {
            SceneManager.LoadScene(System.IO.File.ReadAllText(Application.persistentDataPath + "/UpStairs.sav").Trim());
        } else {
            SceneManager.LoadScene(scene);
        }
    }

    /// <summary>
    /// New game: deletes the save, if there is one, and starts the start scene.
    /// </summary>
    public void Delete() {
        System.IO.File.Delete(Application.persistentDataPath + "/UpStairs.sav");
        SceneManager.LoadScene(scene);
    }
}
