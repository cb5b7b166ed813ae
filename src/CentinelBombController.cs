/*
 * Works as a bomb that arms when it touches Ground and then counts DetonationCountdown down each
 * frame. When it goes off, it plays its sound and particles and damages the player once if the
 * player is within detonationRadius. It removes itself 0.2 seconds later.
 */
using UnityEngine;

public class CentinelBombController : MonoBehaviour
{
    public GameObject player;
    public int damage;
    public CameraController cc;
    public PlayerBlink pb;
    public bool armed;
    public ParticleSystem ps;
    public Collider2D overlapContent;
    public LayerMask playerMask;
    public bool exploted;
    public float detonationTime = 1f;
    public float DetonationCountdown = 1f;
    public float detonationRadius = 1f;
    public AudioSource audioSource;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        pb = player.GetComponent<PlayerBlink>();
        cc = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraController>();
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if(armed) {
            CountDown();
        }
    }

    void CountDown() {
        // Starting from 1 at 0.02 s per frame, the value reaches about 0 after 50 frames and drops
        // below 0 on the next frame. The blast branch runs from the frame after that.
        if(DetonationCountdown >= 0) {
            DetonationCountdown = DetonationCountdown - Time.deltaTime;
        } else if (DetonationCountdown < 0) {
            audioSource.Play();
            ps.Play();
            if(overlapContent = Physics2D.OverlapCircle(gameObject.transform.position, detonationRadius, playerMask)) {
                // The blast branch repeats every frame until the delayed Destroy takes effect, so
                // exploted limits the damage to one hit.
                if(!exploted) {
                    try
                    {
                        player.GetComponent<HealthController>().health -= damage;
                        exploted = true;
                        pb.isBlinking = true;
                        cc.isShakcing = true;
                    } catch(MissingReferenceException) {
                        Destroy(gameObject, 0.2f);
                    }
                }
            }
            Destroy(gameObject, 0.2f);
        }
    }

    void OnCollisionEnter2D(Collision2D collision) {
        if (collision.gameObject.tag == "Ground"){
            armed = true;
        }
    }

    void OnDrawGizmos() {
        Gizmos.DrawWireSphere(gameObject.transform.position, detonationRadius);
    }
}
