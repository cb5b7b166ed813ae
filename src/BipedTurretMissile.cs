/*
 * Homes in on the object tagged Player every frame. When it touches the player, it subtracts
 * damage, makes the player blink and shakes the camera.
 */
using UnityEngine;

public class BipedTurretMissile : MonoBehaviour
{
    public GameObject player;
    public int damage;
    public CameraController cc;
    public PlayerBlink pb;
    public float speed = 1f;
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
        // Each axis moves the fraction speed × deltaTime of the remaining gap, so the missile
        // slows as it closes in. With speed 1 at 50 fps it covers 2% of the gap per frame. Lerp
        // clamps that fraction at 1.
        transform.position = new Vector2(Mathf.Lerp(transform.position.x, player.transform.position.x, speed * Time.deltaTime), Mathf.Lerp(transform.position.y, player.transform.position.y, speed * Time.deltaTime));
    }

    void OnCollisionEnter2D(Collision2D collision) {
        if(collision.gameObject.tag != "Player" && collision.gameObject.tag != "Enemy") {
            Destroy(gameObject);
        } else if(collision.gameObject.tag == "Player") {
            player.GetComponent<HealthController>().health -= damage;
            pb.isBlinking = true;
            Destroy(gameObject);
            cc.isShakcing = true;
        }
        if(collision.gameObject.tag == "Bullet") {
            Destroy(gameObject);
        }
    }
}
