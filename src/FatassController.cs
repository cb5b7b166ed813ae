/*
 * A walker that turns and approaches a detected player by the same rules as EnemyController. When
 * the shot check passes, it spawns three missiles, deals 50 damage directly to the player and
 * destroys itself.
 */
using UnityEngine;

public class FatassController : MonoBehaviour
{
    public LayerMask playerMask;
    public GameObject missile;
    public GameObject missileShooted;
    public GameObject missile1;
    public GameObject missileShooted1;
    public GameObject missile2;
    public GameObject missileShooted2;
    public Transform shootPoint;
    public Collider2D overlapContent;
    public Transform backDetector;

    public float detectionRadius = 0.5f;
    public float shootSpeed = 0.5f;
    public float coolDown = 1f;
    public float actualTime = 1f;
    public float speed = 0.5f;
    public float AproachDistance = 0.5f;
    public float direction = 180f;
    public int isRigt = 1;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {
        Search();
    }

    void Search() {

        if(Physics2D.Linecast(gameObject.transform.position, backDetector.position, playerMask)) {
            isRigt = isRigt * -1;
        }

        if(isRigt == -1) {
            transform.rotation = new Quaternion(0, 180f, 0, 0);
        } else if(isRigt == 1) {
           transform.rotation = Quaternion.identity;
        }

        if(overlapContent = Physics2D.OverlapCircle(gameObject.transform.position, detectionRadius, playerMask)) {
            if(Vector2.Distance(overlapContent.transform.position, gameObject.transform.position) > AproachDistance) {
                transform.Translate(new Vector2(1,0) * Time.deltaTime * -speed);
            } else {
                // Within AproachDistance, actualTime is forced to 1, so with coolDown at most 1
                // the attack fires on that step.
                actualTime = 1;
            }
            // With the defaults (actualTime 1, coolDown 1), this check also passes on first
            // detection, while the player is still beyond AproachDistance.
            if(actualTime >= coolDown) {
                // The centre missile gets no velocity here. The side missiles spawn 0.2 to the
                // right and to the left, each 0.2 higher.
                missileShooted = Instantiate(missile, new Vector2(shootPoint.position.x, shootPoint.position.y), transform.rotation);
                missileShooted1 = Instantiate(missile1, new Vector2(shootPoint.position.x + 0.2f , shootPoint.position.y + 0.2f), transform.rotation);
                // Side missiles launch upward at random speed. Example: 0.02 × (0.5+2) × 100..200
                // gives 5..10.
                missileShooted1.GetComponent<Rigidbody2D>().velocity = transform.TransformDirection(Vector2.up * Time.deltaTime * (shootSpeed + 2) * Random.Range(100f, 200f));
                missileShooted2 = Instantiate(missile2, new Vector2(shootPoint.position.x - 0.2f , shootPoint.position.y + 0.2f), transform.rotation);
                // The other side missile uses shootSpeed + 4: 0.02 × 4.5 × 100..200 gives 9..18.
                missileShooted2.GetComponent<Rigidbody2D>().velocity = transform.TransformDirection(Vector2.up * Time.deltaTime * (shootSpeed + 4) * Random.Range(100f, 200f));

                // The damage goes to the collider found by OverlapCircle, which must carry a
                // HealthController.
                overlapContent.gameObject.GetComponent<HealthController>().health -= 50;
                // Destroy is deferred to the end of the frame, so the reset below still runs.
                Destroy(gameObject);
                actualTime = 0;
            } 
        }
    }

    void Recharge() {
        if(actualTime <= coolDown) {
                actualTime += Time.deltaTime;
            }
    }

    void OnDrawGizmos() {
        Gizmos.DrawWireSphere(gameObject.transform.position, detectionRadius);
    }
}
