/*
 * On each physics step it finds the player. While the player is inside detectionRadius, it flies
 * toward a point 0.5 above the player and spawns a missile at shootPoint whenever actualTime has
 * reached coolDown. The missile gets no velocity here.
 */
using UnityEngine;

public class CentinelMovementController : MonoBehaviour
{
    public LayerMask playerMask;
    public GameObject missile;
    public GameObject missileShooted;
    public Transform shootPoint;
    public Collider2D overlapContent;
    public GameObject Player;

    public float detectionRadius = 0.5f;
    public float shootSpeed = 0.5f;
    public float coolDown = 1f;
    public float actualTime = 1f;
    public float speed = 0.5f;

    // Start is called before the first frame update
    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
    }

    
    void FixedUpdate()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        if(overlapContent = Physics2D.OverlapCircle(gameObject.transform.position, detectionRadius, playerMask)) {

            // MoveTowards never overshoots the target; each step moves at most speed × deltaTime.
            transform.position = Vector2.MoveTowards(transform.position, new Vector2(Player.transform.position.x , Player.transform.position.y + 0.5f), speed * Time.deltaTime);
            if(actualTime >= coolDown) {
                missileShooted = Instantiate(missile, new Vector2(shootPoint.position.x, shootPoint.position.y), transform.rotation);
                actualTime = 0;
            } 
        }
        Recharge();
    }


    void Recharge() {
        // This runs whether or not the player is seen. With coolDown 1 and a 0.02 s step, a shot
        // is ready every 50 steps.
        if(actualTime <= coolDown) {
                actualTime += Time.deltaTime;
            }
    }
    void OnDrawGizmos() {
        Gizmos.DrawWireSphere(gameObject.transform.position, detectionRadius);
    }

}
