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
                // Scaled deltaTime shrinks with timeScale and the division restores it. Example:
                // 0.016 × 0.5 × 100 = 0.8 at scale 1; at scale 0.5, 0.008 × 0.5 × 100 × 2 = 0.8.
                missileShooted.GetComponent<Rigidbody2D>().velocity = transform.TransformDirection(Vector2.right * Time.deltaTime * shootSpeed * 100f * (1/Time.timeScale));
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
