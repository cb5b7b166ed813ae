// Does the host's part for one stage: builds its objects in code, as the stage scene would hold
// them, then runs frames through the Unity stand-in. Usage: [seconds] [keys pressed, one a second].
using System;
using System.Linq;
using UnityEngine;

const int playerLayer = 8;
const int fps = 60;

GameObject Thing(string name, float x, float y, string tag = "Untagged", float width = 1, float height = 1)
{
    var thing = new GameObject(name) { tag = tag };
    thing.transform.position = new Vector3(x, y, 0);
    thing.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
    return thing;
}

// A prefab is an inactive object that Instantiate copies.
GameObject Prefab(string name, float gravityScale = 0)
{
    GameObject prefab = Thing(name, 0, 0, "Untagged", 0.2f, 0.2f);
    prefab.SetActive(false);
    prefab.AddComponent<Rigidbody2D>().gravityScale = gravityScale;
    return prefab;
}

GameObject camera = Thing("Main Camera", 0, 0, "MainCamera", 0, 0);
camera.AddComponent<Camera>();
camera.AddComponent<CameraController>();
camera.AddComponent<AudioSource>();

GameObject player = Thing("Player", 0, 0, "Player");
player.layer = playerLayer;
player.AddComponent<Rigidbody2D>().gravityScale = 0;
player.AddComponent<SpriteRenderer>();
HealthController health = player.AddComponent<HealthController>();
player.AddComponent<PlayerBlink>();
player.AddComponent<PlayerMovementController>();
player.AddComponent<TimeController>();
player.AddComponent<WeaponController>();
player.AddComponent<SpaceTimeController>();

Thing("Ground", 0, -1, "Ground", 40, 1);
// The spikes' box spans y -0.75 to -0.45 and the player's -0.5 to 0.5, so they overlap from the
// first physics step and both get OnCollisionEnter2D.
Thing("Spikes", 0, -0.6f, "Untagged", 1, 0.3f).AddComponent<SpikesController>().damage = 10;

GameObject enemy = Thing("Enemy", 3, 0, "Enemy");
var gunner = enemy.AddComponent<EnemyController>();
gunner.playerMask = 1 << playerLayer;
gunner.detectionRadius = 4;
gunner.backDetector = Thing("Back detector", 6, 0, "Untagged", 0, 0).transform;
gunner.shootPoint = enemy.transform;
gunner.missile = Prefab("Enemy missile");
gunner.missile.AddComponent<EnemyMissile>().damage = 5;
GameObject item = Prefab("Item");
enemy.AddComponent<EnemyHealthController>().drops = new[] { item };

GameObject turret = Thing("Biped turret", -2.5f, 0, "Enemy");
var biped = turret.AddComponent<BipedTurretController>();
biped.playerMask = 1 << playerLayer;
biped.detectionRadius = 3;
biped.shootPoint = turret.transform;
biped.ps = turret.AddComponent<ParticleSystem>();
biped.missile = Prefab("Biped turret missile");
biped.missile.AddComponent<BipedTurretMissile>().damage = 10;

GameObject centinel = Thing("Centinel", -3, 3, "Enemy");
var flyer = centinel.AddComponent<CentinelMovementController>();
flyer.playerMask = 1 << playerLayer;
flyer.detectionRadius = 5;
flyer.shootPoint = centinel.transform;
flyer.missile = Prefab("Bomb", 0.1f);
flyer.missile.AddComponent<AudioSource>();
var bomb = flyer.missile.AddComponent<CentinelBombController>();
bomb.ps = flyer.missile.AddComponent<ParticleSystem>();
bomb.playerMask = 1 << playerLayer;
bomb.damage = 15;

GameObject fatass = Thing("Fatass", 4, 0, "Enemy");
var charger = fatass.AddComponent<FatassController>();
charger.playerMask = 1 << playerLayer;
charger.detectionRadius = 4;
charger.actualTime = 0;
charger.backDetector = Thing("Fatass back detector", 7, 0, "Untagged", 0, 0).transform;
charger.shootPoint = fatass.transform;
// All three of its missiles use the gunner's missile template.
charger.missile = charger.missile1 = charger.missile2 = gunner.missile;

GameObject menu = Thing("Pause", 0, 0, "Untagged", 0, 0);
menu.AddComponent<AudioSource>();
var pause = menu.AddComponent<Pause>();
pause.pauseUI = menu.AddComponent<Canvas>();
pause.pauseUI.enabled = false;

// Ten seconds when no argument is given; a value that is not a number makes int.Parse throw.
int seconds = args.Length > 0 ? int.Parse(args[0]) : 10;
// Each further argument must be a KeyCode name such as P or Escape; any other name makes
// Enum.Parse throw.
KeyCode[] keys = args.Skip(1).Select(Enum.Parse<KeyCode>).ToArray();
GameObject[] enemies = { enemy, turret, centinel, fatass };
// Each frame is 1/60 s, so 60 frames make one printed second and, at time scale 1, about 50
// physics steps of 0.02 s.
for (int frame = 1; frame <= seconds * fps; frame++)
{
    // At the end of second n, key n is pressed, so it is down in the frame after; with keys P and
    // Escape, P goes in at frame 60 and Escape at frame 120. The length check stops the presses
    // once the keys run out.
    if (frame % fps == 0 && frame / fps <= keys.Length) Engine.Press(keys[frame / fps - 1]);
    Engine.Step(1f / fps);
    // Only the last frame of each second prints.
    if (frame % fps != 0) continue;
    // Destroyed enemies count as false and drop out of the list; the missile counts take only
    // active objects, so the inactive templates are not counted.
    Console.WriteLine($"{frame / fps,2} s  health {health.health,4}  {(pause.paused ? "paused" : "playing")}  "
        + $"enemies: {string.Join(", ", enemies.Where(e => e).Select(e => e.name))}  missiles: "
        + $"{GameObject.FindObjectsOfType<EnemyMissile>().Length} enemy, {GameObject.FindObjectsOfType<BipedTurretMissile>().Length} turret, "
        + $"{GameObject.FindObjectsOfType<CentinelBombController>().Length} bombs");
}
