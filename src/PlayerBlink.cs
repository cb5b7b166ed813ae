using UnityEngine;

/// <summary>
/// On the player. isBlinking hides and shows the sprite every blinkInterval for blinkDuration, then
/// leaves it shown and clears the flag.
/// </summary>
public class PlayerBlink : MonoBehaviour
{
    public bool isBlinking;
    public SpriteRenderer sprite;
    public float actualTime;
    public float blinkDuration = 1f;
    public float blinkInterval = 0.1f;

    // Start is called before the first frame update
    void Start()
    {
        sprite = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if(isBlinking) {
            actualTime += Time.deltaTime;
            // Hidden in the first interval, shown in the next, and so on.
            sprite.enabled = Mathf.FloorToInt(actualTime / blinkInterval) % 2 == 1;
            if(actualTime >= blinkDuration) {
                sprite.enabled = true;
                actualTime = 0;
                isBlinking = false;
            }
        }
    }
}
