/*
 * A walking shooter driven from FixedUpdate. It turns around when the player crosses the line to
 * backDetector. It walks along its local -x toward a player inside detectionRadius until within
 * AproachDistance, then fires a missile with a set velocity whenever actualTime has reached
 * coolDown.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour
{
    public LayerMask playerMask;
    public GameObject missile;
    public GameObject missileShooted;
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
            // The facing flips on every step the line stays blocked, so a player standing on the
            // line makes it alternate.
            isRigt = isRigt * -1;
        }

        if(isRigt == -1) {
            transform.rotation = new Quaternion(0, 180f, 0, 0);
        } else if(isRigt == 1) {
           transform.rotation = Quaternion.identity;
        }

        // The assignment keeps the first collider found, and Unity treats a non-null Collider2D as
        // true.
        if(overlapContent = Physics2D.OverlapCircle(gameObject.transform.position, detectionRadius, playerMask)) {
            if(Vector2.Distance(overlapContent.transform.position, gameObject.transform.position) > AproachDistance) {
                // Translate works in local space, so after turning around the same -x step moves
                // the other way in the world.
                transform.Translate(new Vector2(1,0) * Time.deltaTime * -speed);
            } else if(actualTime >= coolDown) {
                missileShooted = Instantiate(missile, new Vector2(shootPoint.position.x, shootPoint.position.y), transform.rotation);
                // Fires along local -x, the way it walks, at the biped turret's speed: in FixedUpdate
                // deltaTime is the physics step, which slow motion leaves as it is.
                missileShooted.GetComponent<Rigidbody2D>().velocity = transform.TransformDirection(Vector2.right * Time.deltaTime * -shootSpeed * 100f);
                actualTime = 0;
            } 
        }
        Recharge();
    }

    void Recharge() {
        // The <= lets actualTime end one step past coolDown, which the >= check accepts.
        if(actualTime <= coolDown) {
                actualTime += Time.deltaTime;
            }
    }

    void OnDrawGizmos() {
        Gizmos.DrawWireSphere(gameObject.transform.position, detectionRadius);
    }
}
