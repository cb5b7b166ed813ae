using UnityEngine;

public class BipedTurretController : MonoBehaviour
{
    public LayerMask playerMask;
    public GameObject missile;
    public GameObject missileShooted;
    public Transform shootPoint;
    public ParticleSystem ps;

    public float detectionRadius = 0.5f;
    public float shootSpeed = 0.5f;
    public float coolDown = 1f;
    public float actualTime = 1f;
    public float psStop = 3f;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    
    // Update is called once per frame
    void Update()
    {
        Search();
    }

    void Search() {
        if(Physics2D.OverlapCircle(gameObject.transform.position, detectionRadius, playerMask)) {
            // While the player is in range, particles play until actualTime exceeds psStop.
            if(actualTime > psStop) {
                ps.Stop();
            } else {
                ps.Play();
            }
            if(actualTime >= coolDown) {
                missileShooted = Instantiate(missile, new Vector2(shootPoint.position.x, shootPoint.position.y), transform.rotation);
                // The physics step, not the frame's time, sets the speed, so it is the same at any
                // frame rate and under slow motion. Example: 0.02 × 0.5 × 100 = 1.
                missileShooted.GetComponent<Rigidbody2D>().velocity = transform.TransformDirection(Vector2.right * Time.fixedDeltaTime * shootSpeed * 100f);
                actualTime = 0;
            } 
        }
        // Recharges whether or not the player is in range.
        Recharge();
    }

    void Recharge() {
        if(actualTime < coolDown) {
            actualTime += Time.deltaTime;
        }
    }

    void OnDrawGizmos() {
        Gizmos.DrawWireSphere(gameObject.transform.position, detectionRadius);
    }
}
