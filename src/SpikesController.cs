using UnityEngine;

public class SpikesController : MonoBehaviour
{
    public GameObject player;
    public int damage;
    public CameraController cc;
    // Start is called before the first frame update
    void Start() {
        cc = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraController>();
    }

    // Update is called once per frame
    void Update()
    {
        // Found again every frame rather than cached.
        player = GameObject.FindGameObjectWithTag("Player");
    }

    /// <summary>
    /// Damage happens only on a new contact, not for each frame the player stays on the spikes.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision) {
        if(collision.gameObject.tag == "Player") {
            player.GetComponent<HealthController>().health -= damage;
            cc.isShakcing = true;
        }
    }
}
