/*
 * Destroys the enemy when its health reaches zero, shakes the camera and may spawn the one drop
 * chosen at Start.
 */
using UnityEngine;

public class EnemyHealthController : MonoBehaviour
{
    public int health = 20;
    public CameraController cc;
    public GameObject[] drops;
    public int selectedDrop;
    public float probabilityPercentage;
    public int diceRoll;
    // Start is called before the first frame update
    void Start()
    {
        cc = Camera.main.GetComponent<CameraController>();
        selectedDrop = Random.Range(0, drops.Length);
        // The integer Range excludes 100, giving 0..99. A drop spawns when the roll is at least
        // probabilityPercentage, so a value of 30 gives a 70% chance.
        diceRoll = Random.Range(0,100);
    }

    // Update is called once per frame
    void Update()
    {
        if(health <= 0) {
            if(diceRoll >= probabilityPercentage) {
                Instantiate(drops[selectedDrop], transform.position, Quaternion.identity);
            }
            Destroy(gameObject);
            cc.isShakcing = true;
        }
    }
}
