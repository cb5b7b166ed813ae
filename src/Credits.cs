/*
 * Returns to InterStage after creditsDuration seconds have passed or on any key press, whichever
 * comes first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Credits : MonoBehaviour
{
    public float elapsedTime;
    public float creditsDuration;

    // Update is called once per frame
    void Update()
    {
        elapsedTime += Time.deltaTime;

        if(elapsedTime >= creditsDuration) {
            SceneManager.LoadScene("InterStage");
        }

        if(Input.anyKey) {
            SceneManager.LoadScene("InterStage");
        }
    }
}
