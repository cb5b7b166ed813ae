using System;
using UnityEngine;
using Xunit;

public class EnemyTests : Stage
{
    readonly CameraController camera;

    public EnemyTests() => camera = MainCamera();

    /// <summary>
    /// The object is active, so AddComponent sends Awake at once, before the test sets any field.
    /// </summary>
    T Enemy<T>(float x) where T : MonoBehaviour, new()
    {
        GameObject enemy = Thing(typeof(T).Name, x, 0, "Enemy");
        enemy.AddComponent<BoxCollider2D>();
        return enemy.AddComponent<T>();
    }

    [Fact]
    public void TurretFiresAlongItsFacingOncePerCoolDownWhileThePlayerIsInRange()
    {
        HealthController player = Player(0.8f, 0);
        var turret = Enemy<BipedTurretController>(0);
        turret.playerMask = 1 << PlayerLayer;
        turret.missile = Prefab("Missile");
        turret.shootPoint = turret.transform;
        turret.ps = turret.gameObject.AddComponent<ParticleSystem>();
        // The setter normalises this to (0, 1, 0, 0), a half turn about y that maps (1, 0, 0) to
        // (-1, 0, 0), so the first missile must fly with negative x velocity.
        turret.transform.rotation = new Quaternion(0, 180f, 0, 0);

        Engine.Step(Frame);
        GameObject first = turret.missileShooted;
        Assert.True(first);
        float speed = first.GetComponent<Rigidbody2D>().velocity.x;
        Assert.True(speed < 0);
        Assert.True(turret.ps.isPlaying);
        // Together with the next step this brackets the cool-down: no new missile 0.9 s after the
        // first, a new one by 1.1 s.
        Run(0.9f);
        Assert.Same(first, turret.missileShooted);
        Run(0.2f);
        Assert.NotSame(first, turret.missileShooted);

        // Five units away, the turret must hold fire for 2 s.
        player.transform.position = new Vector3(5, 0, 0);
        GameObject last = turret.missileShooted;
        Run(2);
        Assert.Same(last, turret.missileShooted);

        // At another frame rate the missile flies as fast.
        player.transform.position = new Vector3(0.8f, 0, 0);
        Engine.Step(2 * Frame);
        Assert.NotSame(last, turret.missileShooted);
        // Equal to four places after a double-length frame, so the missile's speed does not scale
        // with deltaTime.
        Assert.Equal(speed, turret.missileShooted.GetComponent<Rigidbody2D>().velocity.x, 4);
    }

    /// <summary>
    /// The missile starts at (3, 0) inside the enemy's box; the enemy has no Rigidbody2D but the
    /// missile does, so that contact is reported at once and the missile must survive it.
    /// </summary>
    void MissileHitsThePlayer(Action<GameObject> arm, Vector2 velocity)
    {
        HealthController player = Player(0, 0);
        Thing("Enemy", 3, 0, "Enemy").AddComponent<BoxCollider2D>();
        Thing("Ground", 0, -5, "Ground").AddComponent<BoxCollider2D>();
        GameObject Missile(float y)
        {
            GameObject missile = Thing("Missile", 3, y);
            missile.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);
            missile.AddComponent<Rigidbody2D>().gravityScale = 0;
            missile.GetComponent<Rigidbody2D>().velocity = velocity;
            arm(missile);
            return missile;
        }
        GameObject missile = Missile(0);

        Run(0.3f);
        Assert.True(missile);
        // For EnemyMissile at -4 units a second, 15 physics steps of 0.02 s move it 1.2 units to x
        // 1.8; the turret missile starts at rest and must move itself toward the player.
        Assert.InRange(missile.transform.position.x, 1.5f, 2.95f);
        RunUntil(() => !missile, 3);
        // 100 minus the damage of 10 that arm sets, taken once.
        Assert.Equal(90, player.health);
        Assert.True(player.GetComponent<PlayerBlink>().isBlinking);
        Assert.True(camera.isShakcing);

        // Moved onto the ground box at (0, -5), far below the player, it must be gone within 0.1
        // s.
        GameObject grounded = Missile(-5);
        grounded.transform.position = new Vector3(0, -5, 0);
        Run(0.1f);
        Assert.False(grounded);
    }

    [Fact]
    public void TurretMissileClosesInOnThePlayerAndHitsIt()
        => MissileHitsThePlayer(missile => missile.AddComponent<BipedTurretMissile>().damage = 10, new Vector2(0, 0));

    [Fact]
    public void EnemyMissileHitsThePlayer()
        => MissileHitsThePlayer(missile => missile.AddComponent<EnemyMissile>().damage = 10, new Vector2(-4, 0));

    [Fact]
    public void CentinelFliesAboveThePlayerAndDropsABombOncePerCoolDown()
    {
        Player(0, 0);
        var centinel = Enemy<CentinelMovementController>(2);
        centinel.transform.position = new Vector3(2, 2, 0);
        centinel.playerMask = 1 << PlayerLayer;
        centinel.detectionRadius = 3;
        centinel.missile = Prefab("Bomb");
        centinel.shootPoint = centinel.transform;

        Run(0.5f);
        GameObject first = centinel.missileShooted;
        Assert.True(first);
        // 0.5 s at speed 0.5 along (-0.8, -0.6), toward half a unit above the player.
        Vector3 at = centinel.transform.position;
        // 0.5 × 0.5 × 0.8 = 0.2 across, and 0.6 / 0.8 = 0.75 down per unit across; the aim point
        // (0, 0.5) lies along (-2, -1.5) from (2, 2).
        Assert.InRange(2 - at.x, 0.19f, 0.201f);
        Assert.Equal(0.75, (2 - at.y) / (2 - at.x), 2);
        // No new bomb by 0.9 s, one by 1.2 s.
        Run(0.4f);
        Assert.Same(first, centinel.missileShooted);
        Run(0.3f);
        Assert.NotSame(first, centinel.missileShooted);
    }

    [Fact]
    public void BombArmsOnTheGroundAndExplodesOnceOnAPlayerInsideItsRadius()
    {
        HealthController player = Player(0, 0);
        // 20 wide, with its top at y -0.5.
        Thing("Ground", 0, -1, "Ground").AddComponent<BoxCollider2D>().size = new Vector2(20, 1);
        CentinelBombController Bomb(float x, float y)
        {
            GameObject bomb = Thing("Bomb", x, y);
            bomb.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);
            bomb.AddComponent<Rigidbody2D>();
            bomb.AddComponent<AudioSource>();
            var controller = bomb.AddComponent<CentinelBombController>();
            controller.ps = bomb.AddComponent<ParticleSystem>();
            controller.playerMask = 1 << PlayerLayer;
            controller.damage = 10;
            return controller;
        }

        CentinelBombController near = Bomb(0, 1);
        RunUntil(() => near.armed, 1);
        // The bomb's box, 0.1 on each side of its centre, overlaps the ground only once its centre
        // is below -0.4, about half a second of fall from y 1.
        Assert.True(near.transform.position.y < -0.3f);
        // The ground stops it: the stand-in has no collision response.
        near.GetComponent<Rigidbody2D>().gravityScale = 0;
        near.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        // Armed and still, the bomb must hold off for 0.9 s and go off within the next 0.2 s, when
        // its sound plays, its particles run and 10 health is lost.
        Run(0.9f);
        Assert.Equal(100, player.health);
        RunUntil(() => near.audioSource.isPlaying, 0.2f);
        Assert.True(near.ps.isPlaying);
        Assert.Equal(90, player.health);
        Assert.True(player.GetComponent<PlayerBlink>().isBlinking);
        Assert.True(camera.isShakcing);
        // It is still there 0.1 s later without hitting again, and gone 0.15 s after that.
        Run(0.1f);
        Assert.True(near);
        Assert.Equal(90, player.health);
        Run(0.15f);
        Assert.False(near);

        // At y -0.45 its box already overlaps the ground's top at -0.5 and, without gravity, stays
        // there; 5 units from the player, it must arm and vanish within 1.5 s without taking
        // health.
        CentinelBombController far = Bomb(5, -0.45f);
        far.GetComponent<Rigidbody2D>().gravityScale = 0;
        Run(1.5f);
        Assert.True(far.armed);
        Assert.False(far);
        Assert.Equal(90, player.health);
    }

    [Fact]
    public void EnemyWalksUpToThePlayerFiresAlongItsFacingAndTurnsAtItsBackDetector()
    {
        Player(-2, 0);
        var enemy = Enemy<EnemyController>(0);
        enemy.playerMask = 1 << PlayerLayer;
        enemy.detectionRadius = 3;
        enemy.AproachDistance = 1;
        enemy.missile = Prefab("Missile");
        enemy.shootPoint = enemy.transform;
        enemy.backDetector = Thing("Back detector", 4, 0).transform;

        RunUntil(() => enemy.missileShooted, 3);
        // With AproachDistance 1, it stops about 1 unit short of the player at -2.
        Assert.InRange(enemy.transform.position.x, -1.05f, -0.95f);
        GameObject first = enemy.missileShooted;
        Assert.True(first.GetComponent<Rigidbody2D>().velocity.x < 0);
        Run(0.9f);
        Assert.Same(first, enemy.missileShooted);
        Run(0.2f);
        Assert.NotSame(first, enemy.missileShooted);

        GameObject player = GameObject.FindGameObjectWithTag("Player");
        // Once the player stands to its right at x 2, a single physics step must leave isRigt at
        // -1.
        player.transform.position = new Vector3(2, 0, 0);
        Engine.Step(Engine.fixedStep);
        Assert.Equal(-1, enemy.isRigt);
        // With the player raised to y 1.2, isRigt stays -1 and the enemy ends between x -0.8 and
        // -0.7.
        player.transform.position = new Vector3(1.5f, 1.2f, 0);
        Run(0.5f);
        Assert.Equal(-1, enemy.isRigt);
        Assert.InRange(enemy.transform.position.x, -0.8f, -0.7f);
    }

    [Fact]
    public void EnemyAtNoHealthIsRemovedShakesTheCameraAndDropsOnARollThatPasses()
    {
        // The inactive template is not found by tag; only a dropped copy is.
        GameObject item = Thing("Item", 0, 0, "Item");
        item.SetActive(false);
        EnemyHealthController Enemy(float x, int roll)
        {
            var health = Thing("Enemy", x).AddComponent<EnemyHealthController>();
            health.drops = new[] { item };
            health.probabilityPercentage = 50;
            Engine.Step(Frame);
            // Roll and health are set after one frame, once Start has run, so they are the values
            // the next frame acts on.
            health.diceRoll = roll;
            health.health = 0;
            Engine.Step(Frame);
            Assert.False(health);
            return health;
        }

        // With probability 50, a roll of 49 drops nothing and a roll of 50 drops the item where
        // the enemy stood, at x 2.
        Enemy(1, 49);
        Assert.True(camera.isShakcing);
        Assert.Null(GameObject.FindGameObjectWithTag("Item"));
        Enemy(2, 50);
        Assert.Equal(2, GameObject.FindGameObjectWithTag("Item").transform.position.x);
    }

    [Fact]
    public void FatassWalksUpToThePlayerFiresThreeMissilesAndTakesFiftyHealth()
    {
        HealthController player = Player(-2, 0);
        var fatass = Enemy<FatassController>(0);
        fatass.playerMask = 1 << PlayerLayer;
        fatass.detectionRadius = 3;
        fatass.AproachDistance = 1;
        fatass.actualTime = 0;
        fatass.missile = Prefab("Missile");
        fatass.missile1 = Prefab("Missile 1");
        fatass.missile2 = Prefab("Missile 2");
        fatass.shootPoint = fatass.transform;
        fatass.backDetector = Thing("Back detector", 4, 0).transform;

        // It must stop about 1 unit short of the player, take 50 of the player's health and remove
        // itself, all within the RunUntil limit of 3.
        RunUntil(() => !fatass, 3);
        Assert.InRange(fatass.transform.position.x, -1.05f, -0.95f);
        Assert.Equal(50, player.health);
        Assert.True(fatass.missileShooted);
        // The two extra missiles leave with upward velocity.
        Assert.True(fatass.missileShooted1.GetComponent<Rigidbody2D>().velocity.y > 0);
        Assert.True(fatass.missileShooted2.GetComponent<Rigidbody2D>().velocity.y > 0);
    }
}
