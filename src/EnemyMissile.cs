/*
 * A projectile with no motion of its own that disappears when it touches anything other than
 * Player or Enemy. On hitting the player it subtracts damage, starts the blink and shakes the
 * camera.
 */
using UnityEngine;

public class EnemyMissile : MonoBehaviour
{
    public GameObject player;
    public int damage;
    public CameraController cc;
    public PlayerBlink pb;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        pb = player.GetComponent<PlayerBlink>();
        cc = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraController>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnCollisionEnter2D(Collision2D collision) {
        if(collision.gameObject.tag != "Player" && collision.gameObject.tag != "Enemy") {
            Destroy(gameObject);
        } else if(collision.gameObject.tag == "Player") {
            player.GetComponent<HealthController>().health -= damage;
            pb.isBlinking = true;
            // Destroy takes effect at the end of the frame, so the shake flag below is still set.
            Destroy(gameObject);
            cc.isShakcing = true;
        }
    }
}
