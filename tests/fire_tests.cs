/*
 * Tests the PyroParticles fire scripts inside the stub engine. They check that a timed effect is
 * destroyed once its times have run, that a constant effect's looping audio fades in and out, that
 * a projectile kills an enemy it touches, and where DemoScript places each kind of effect. Each
 * test builds its objects in code, clones a prefab with Object.Instantiate, advances time with
 * frames and then reads positions, audio, Rigidbody flags and health. The placement tests share a
 * caster at (1, 2, 3) turned 90 degrees about Y and a main camera at (0, 1, -10), which xUnit
 * builds anew for each test through the constructor.
 */
using DigitalRuby.PyroParticles;
using UnityEngine;
using Xunit;

public class fire_tests : game_test
{
    [Fact]
    public void a_base_effect_expires_and_is_destroyed()
    {
        var prefab = Engine.Prefab("flash");
        var script = prefab.AddComponent<FireBaseScript>();
        script.StartTime = 1;
        script.Duration = 2;
        script.StopTime = 3;
        var effect = Object.Instantiate(prefab);
        // The start, duration and stop times add up to 6 seconds, so the two checks fall at 5.9
        // and 6.1 seconds, either side of that point.
        frames(5.9f);
        Assert.True(effect != null);
        frames(0.2f);
        Assert.True(effect == null);
    }

    [Fact]
    public void a_constant_effect_loops_its_audio_until_it_is_stopped()
    {
        var prefab = Engine.Prefab("fire");
        prefab.AddComponent<AudioSource>();
        prefab.AddComponent<FireConstantBaseScript>();
        var effect = Object.Instantiate(prefab).GetComponent<FireConstantBaseScript>();
        var audio = effect.GetComponent<AudioSource>();
        frames(0.5f);
        Assert.True(audio.isPlaying && audio.loop);
        // Half a second in, the volume is expected to be near halfway; a minute later it must have
        // settled at exactly 1 while the sound still plays.
        Assert.InRange(audio.volume, 0.4f, 0.6f);
        frames(60);
        Assert.True(effect != null && audio.isPlaying);
        Assert.Equal(1, audio.volume);

        // After Stop the volume is expected back near 0.5 by 1.5 s, and by 3.02 s the sound has
        // stopped and the effect has been destroyed.
        effect.Stop();
        frames(1.5f);
        Assert.InRange(audio.volume, 0.4f, 0.6f);
        frames(1.52f);
        Assert.False(audio.isPlaying);
        Assert.True(effect == null);
    }

    [Fact]
    public void a_projectile_hitting_an_enemy_kills_it_and_stops()
    {
        var enemy = new GameObject("enemy") { tag = "Enemy" };
        var health = enemy.AddComponent<HealthSystem>();
        var body = enemy.AddComponent<Rigidbody>();
        enemy.AddComponent<BoxCollider>();
        var prefab = Engine.Prefab("projectile");
        prefab.AddComponent<FireProjectileScript>();
        var tip = new GameObject("tip");
        tip.transform.SetParent(prefab.transform);
        tip.AddComponent<BoxCollider>();
        tip.AddComponent<FireCollisionForwardScript>();

        // With the enemy's unit box centred 3 units away, the two half-size 0.5 boxes cannot
        // overlap, so Hp stays 100. Moving the enemy to the origin makes them overlap, and the
        // enemy's Rigidbody lets Physics.step report the collision.
        enemy.transform.position = new Vector3(0, 0, 3);
        var projectile = Object.Instantiate(prefab);
        frames(0.02f);
        Assert.Equal(100, health.Hp);
        enemy.transform.position = Vector3.zero;
        frames(0.02f);
        // Besides emptying the health, the hit is expected to switch off both gravity and
        // collision detection on the enemy's Rigidbody.
        Assert.False(body.detectCollisions || body.useGravity);
        Assert.Equal(0, health.Hp);
        frames(2.9f);
        Assert.True(projectile != null);
        frames(0.2f);
        Assert.True(projectile == null);
    }
}

public class fire_placement_tests : game_test
{
    readonly DemoScript caster;

    public fire_placement_tests()
    {
        caster = new GameObject("caster").AddComponent<DemoScript>();
        caster.transform.position = new Vector3(1, 2, 3);
        // A 90 degree turn about Y points the caster's forward at (1, 0, 0) and its right at (0,
        // 0, -1). The placement checks below are derived from these axes.
        caster.transform.rotation = Quaternion.Euler(0, 90, 0);
        caster.cam_particles = new GameObject("cam_particles");
        caster.cam_particles.transform.position = new Vector3(0, 4, -2);
        var camera = new GameObject("camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 1, -10);
    }

    GameObject cast<T>(bool second = false) where T : FireBaseScript, new()
    {
        caster.Fire_Prefab = Engine.Prefab("effect");
        caster.Fire_Prefab.AddComponent<T>();
        if (second) {
            caster.BeginEffect_2();
        } else {
            caster.BeginEffect();
        }
        // Find matches only an active object whose whole name is effect(Clone), so any earlier
        // clone must be gone before a second cast.
        return GameObject.Find("effect(Clone)");
    }

    [Fact]
    public void a_constant_effect_starts_five_ahead_on_the_ground()
    {
        var effect = cast<FireConstantBaseScript>();
        // Five units along forward from (1, 2, 3) gives (6, 2, 3), and the effect is expected on
        // the ground at y = 0, which gives (6, 0, 3).
        near(new Vector3(6, 0, 3), effect.transform.position);
        near(new Vector3(0, 90, 0), effect.transform.eulerAngles);
    }

    [Fact]
    public void a_projectile_starts_beside_the_caster_and_ignores_fire()
    {
        var effect = cast<FireProjectileScript>();
        // (2, 3, 2) is the caster's (1, 2, 3) plus one unit each of its forward (1, 0, 0), up (0,
        // 1, 0) and right (0, 0, -1).
        near(new Vector3(2, 3, 2), effect.transform.position);
        near(new Vector3(0, 90, 0), effect.transform.eulerAngles);
        // The mask is expected to hold every layer bit except the FireLayer bit.
        Assert.Equal(~(1 << LayerMask.NameToLayer("FireLayer")), (int)effect.GetComponent<FireProjectileScript>().ProjectileCollisionLayers);
    }

    [Fact]
    public void another_effect_starts_behind_the_player_or_at_the_camera()
    {
        // With no object tagged Player yet, the effect is expected at the main camera's position.
        near(new Vector3(0, 1, -10), cast<FireBaseScript>().transform.position);
        // The first clone is removed at once so that the next Find returns the new clone; both
        // clones have the same name.
        Object.Destroy(GameObject.Find("effect(Clone)"));
        var player = new GameObject("player") { tag = "Player" };
        player.transform.position = new Vector3(10, 0, 10);
        player.transform.rotation = Quaternion.Euler(0, 45, 0);
        near(new Vector3(5, 0, 10), cast<FireBaseScript>().transform.position);
    }

    [Fact]
    public void the_second_effect_starts_at_the_camera_particles()
    {
        near(new Vector3(0, 4, -2), cast<FireBaseScript>(second: true).transform.position);
    }
}
