/*
 * Tests single components outside any scene: each test resets the engine, builds game objects by
 * hand, and attaches components with their serialized fields through Scenes.Add. It then runs
 * frames and checks transforms, rigid body velocities or printed sound lines. The constructor
 * swaps console output for a buffer and Dispose restores it, so the sound test can read exactly
 * what was printed.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Components that no scene of the example holds, on objects placed as a scene would place them.
/// </summary>
public class ComponentTests : IDisposable
{
    private readonly TextWriter console = Console.Out;
    private readonly StringWriter output = new StringWriter();

    public ComponentTests()
    {
        // Reset comes first so that objects, errors and held keys left by an earlier test do not
        // carry into this one.
        Engine.Reset();
        Console.SetOut(output);
    }

    public void Dispose() => Console.SetOut(console);

    /// <summary>
    /// Holds the given key down for all count frames, releases it, and fails the test if any frame
    /// logged an engine error.
    /// </summary>
    private static void Frames(int count, KeyCode? held = null)
    {
        if (held.HasValue) Input.SetKey(held.Value, true);
        for (int i = 0; i < count; ++i) Engine.RunFrame();
        if (held.HasValue) Input.SetKey(held.Value, false);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void HomingMissile_TurnsTowardThePinSpawner_FliesAt50_AndLeavesItsEffectOnAHit()
    {
        new GameObject("pinSpawner").transform.position = new Vector3(30, 0, 40);
        var effect = new GameObject("Blast");
        Engine.Prefab(effect);
        var missile = new GameObject("Missile");
        var body = Scenes.Add<Rigidbody>(missile);
        Scenes.Add<HomingMissile>(missile, "rigidBody", body, "effect", effect);

        Frames(30);
        var facing = missile.transform.TransformDirection(Vector3.forward);
        // After 30 frames the forward axis has swung toward the spawner at (30, 0, 40), so both
        // its x and z parts are positive.
        Assert.True(facing.x > 0.1f && facing.z > 0.5f, facing.ToString());
        Assert.Equal(50f, body.velocity.magnitude, 3);
        Assert.True(missile.transform.position.z > 20f);

        var hitAt = missile.transform.position.ToString();
        // The position string is taken before the hit. One more frame lets the missile be removed
        // and the blast clone appear at that spot.
        missile.SendMessage("OnCollisionEnter", new Collision());
        Frames(1);
        Assert.Null(GameObject.Find("Missile"));
        Assert.Equal(hitAt, GameObject.Find("Blast(Clone)").transform.position.ToString());
    }

    [Fact]
    public void Plane_IsPushedAlongItsFacing_AndTheArrowsAndSpaceTurnIt()
    {
        var plane = new GameObject("Plane");
        var body = Scenes.Add<Rigidbody>(plane);
        Scenes.Add<PlaneController>(plane, "rigidBody", body);

        Frames(1, KeyCode.W);
        Assert.Equal("(0.00, 0.00, 0.20)", body.velocity.ToString());

        body.velocity = Vector3.zero;
        // Thirty-one frames of LeftArrow turn the push by 30 degrees: 0.2 × sin 30° = 0.10 on x
        // and 0.2 × cos 30° ≈ 0.17 on z.
        Frames(31, KeyCode.LeftArrow);
        Frames(1, KeyCode.W);
        Assert.Equal("(0.10, 0.00, 0.17)", body.velocity.ToString());

        body.velocity = Vector3.zero;
        // Ninety frames of UpArrow leave the push pointing straight down, with all 0.2 on negative
        // y.
        Frames(90, KeyCode.UpArrow);
        Frames(1, KeyCode.W);
        Assert.Equal("(0.00, -0.20, 0.00)", body.velocity.ToString());

        var before = plane.transform.rotation;
        Frames(11, KeyCode.Space);
        Assert.Equal(10f, Quaternion.Angle(before, plane.transform.rotation), 2);
    }

    [Fact]
    public void Sound_EachPlayPlaysTheClipOnce_AndTheExVersionThroughTheLastStarted()
    {
        var gun = new GameObject("Gun");
        Scenes.Add<AudioSource>(gun, "clip", new AudioClip { name = "fire" });
        var manager = Scenes.Add<AudioManager>(gun);
        foreach (var name in new[] { "first", "second" })
        {
            var obj = new GameObject(name);
            Scenes.Add<AudioSource>(obj, "clip", new AudioClip { name = name });
            Scenes.Add<AudioManagerEx>(obj);
        }
        Frames(1);

        manager.Play();
        manager.Play();
        AudioManagerEx.Play();
        // Each manager Play prints its own clip. The static AudioManagerEx.Play goes through the
        // object named second, the last one added.
        Assert.Equal("(sound) fire\n(sound) fire\n(sound) second\n", output.ToString());
    }
}
