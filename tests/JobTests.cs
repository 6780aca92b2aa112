/*
 * Runs the MyPlaneWar scene frame by frame through SceneManager.RunFrame at 0.02 s a frame, then
 * checks spawning, movement, shooting, scoring, pause, game over and restart. It does this by
 * looking at SceneManager.objects and at the controller's four texts. Each test starts from a
 * freshly loaded scene, with timeScale set to 1 and the random generator seeded with 1. The
 * helpers find live objects by component or by tag, and they place prefab copies with
 * Object.Instantiate. Run holds the same controls down for every frame it runs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine state is static, so the tests stay in this one class and run one at a time.
public class JobTests {
    public JobTests() {
        // Engine state is static and survives from one test to the next, so timeScale and the seed
        // are reset before the scene loads.
        Time.timeScale = 1;
        Random.InitState(1);
        MyPlaneWar.Start();
    }

    /// <summary>
    /// The controller is looked up again on every use, because a reload clears SceneManager.objects
    /// and Build makes a new controller.
    /// </summary>
    static GameController GC => GameObject.FindWithTag("GameController").GetComponent<GameController>();
    static GameObject Ship => GameObject.FindWithTag("Player");
    /// <summary>
    /// Only live objects are searched, so prefab templates are never counted.
    /// </summary>
    static GameObject[] With<T>() => SceneManager.objects.Where(o => o.GetComponent<T>() != null).ToArray();
    static GameObject[] Tagged(string tag) => SceneManager.objects.Where(o => o.CompareTag(tag)).ToArray();
    static GameObject Spawn(GameObject prefab, float x, float z) => Object.Instantiate(prefab, new Vector3(x, 0, z), Quaternion.identity);
    static Vector3 Velocity(GameObject o) => o.GetComponent<Rigidbody>().velocity;

    static void Run(int frames, params string[] held) {
        for (int i = 0; i < frames; i++) SceneManager.RunFrame(0.02f, held);
    }

    /// <summary>
    /// Checks done before each frame and returns how many frames ran before it held, up to 1000. It
    /// returns 0 if done holds at once.
    /// </summary>
    static int RunUntil(System.Func<bool> done) {
        int frames = 0;
        for (; !done() && frames < 1000; frames++) Run(1);
        return frames;
    }

    [Fact]
    public void StartShowsZeroScoreAndSkill() {
        Run(1);
        Assert.Equal(new[] { "得分:0", "技能:0", " ", " " },
            new[] { GC.scoreText.text, GC.skillText.text, GC.gameOverText.text, GC.restartText.text });
    }

    [Fact]
    public void AsteroidsComeInWavesOfTen() {
        // The windows are 50 frames × 0.02 s = 1 s and 25 frames = 0.5 s, the starttime and
        // timestep set in Build.
        Assert.InRange(RunUntil(() => With<DestoryByContact>().Any()), 50, 52);
        var first = With<DestoryByContact>()[0].transform.position;
        Assert.Equal(16, first.z);
        Assert.InRange(first.x, -6, 6);
        Assert.InRange(RunUntil(() => With<DestoryByContact>().Length == 2), 24, 26);
        Run(300);
        Assert.Equal(10, With<DestoryByContact>().Length);
        Run(40);
        Assert.Equal(11, With<DestoryByContact>().Length);
    }

    [Fact]
    public void PickupsAppearOnRow14() {
        // 150 frames is 3 s and 250 frames is 5 s of game time.
        Assert.InRange(RunUntil(() => With<Peki>().Any()), 149, 151);
        var peki = With<Peki>()[0].transform.position;
        Assert.Equal(14, peki.z);
        Assert.InRange(peki.x, -4, 4);
        Assert.InRange(RunUntil(() => With<Light>().Any()), 249, 251);
    }

    [Fact]
    public void ArrowsMoveAndRollTheShip() {
        Run(10, "Right", "Up");
        Assert.Equal(1, Ship.transform.position.x, 3);
        Assert.Equal(1, Ship.transform.position.z, 3);
        // No roll stays on the ship after ten frames: the rotation must equal a -25° turn about z.
        Assert.Equal(Quaternion.Euler(0, 0, -25), Ship.transform.rotation);
    }

    [Fact]
    public void Fire1FiresABoltAndFire2ABolt2() {
        Run(1, "Fire1");
        Assert.Equal(20, Tagged("bolt").Single().GetComponent<Mover>().speed);
        Run(20);
        Run(1, "Fire2");
        // Bolt and bolt2 share the tag "bolt", so the speed is what tells them apart. The 20 idle
        // frames (0.4 s) outlast firerate 0.25 s.
        Assert.Equal(10, Tagged("bolt")[1].GetComponent<Mover>().speed);
    }

    [Fact]
    public void ShotsFlyPickupsFallAsteroidsTumbleAndZigzag() {
        Spawn(GC.Peki, 0, 10);
        var rock = Spawn(GC.gb, 6.5f, 10);
        Run(1, "Fire1");
        // A bolt fired during Update gets its Start only at the start of the next frame, so one
        // more frame runs before velocities are read.
        Run(1);
        Assert.Equal(new Vector3(0, 0, 20), Velocity(Tagged("bolt")[0]));
        Assert.Equal(new Vector3(0, 0, -5), Velocity(With<Peki>()[0]));
        Assert.Equal(new Vector3(-2, 0, -2), Velocity(rock));
        var spin = rock.GetComponent<Rigidbody>().angularVelocity;
        Assert.InRange(spin.x * spin.x + spin.y * spin.y + spin.z * spin.z, 0.001f, 100);
        // Moving the rock from x = 6.5 to -6.5 must flip its sideways velocity from -2 to 2.
        rock.transform.position = new Vector3(-6.5f, 0, 10);
        Run(1);
        Assert.Equal(new Vector3(2, 0, -2), Velocity(rock));
    }

    [Fact]
    public void BoltDestroysAsteroidAndScores() {
        // The rock sits at z = 3, straight ahead of the ship at the origin, so the first bolt
        // meets it within the ten frames.
        var rock = Spawn(GC.gb, 0, 3);
        Run(1, "Fire1");
        Run(10);
        Assert.DoesNotContain(rock, SceneManager.objects);
        Assert.Empty(Tagged("bolt"));
        Assert.Single(Tagged("boom1"));
        Assert.Equal("得分:10", GC.scoreText.text);
    }

    [Fact]
    public void ShipCollectsPekiAndLight() {
        var peki = Spawn(GC.Peki, 0, 0);
        var light = Spawn(GC.Light, 0, 0);
        // The first frame runs Start on both copies. They overlap the ship at the origin, giving
        // Peki's 5 points and one charge.
        Run(2);
        Assert.Equal("得分:5", GC.scoreText.text);
        Assert.Equal("技能:1", GC.skillText.text);
        Assert.DoesNotContain(peki, SceneManager.objects);
        Assert.DoesNotContain(light, SceneManager.objects);
    }

    [Fact]
    public void SpaceSpendsAChargeOnTheHelper() {
        Spawn(GC.Light, 0, 0);
        Run(2);
        Run(1, "Space");
        Assert.Equal("技能:0", GC.skillText.text);
        var helper = Tagged("Help").Single();
        Run(40);
        // The rock and the peki are placed on the helper's z so that they overlap it in the next
        // frame. 15 is asteroid 10 plus peki 5.
        Spawn(GC.gb, 0, helper.transform.position.z);
        Spawn(GC.Peki, 0, helper.transform.position.z);
        Run(1);
        Assert.Equal("得分:15", GC.scoreText.text);
        Assert.Empty(With<DestoryByContact>());
        Assert.Empty(With<Peki>());
        Assert.Contains(helper, SceneManager.objects);
    }

    [Fact]
    public void AsteroidOnShipEndsGameAndRRestarts() {
        Run(1);
        // Called after one frame so the controller's Start has already run before points are
        // added.
        GC.AddScore(10);
        Spawn(GC.gb, 0, 0);
        Run(1);
        Assert.Null(Ship);
        Assert.Empty(With<DestoryByContact>());
        Assert.Single(Tagged("boom2"));
        Assert.Equal("游戏结束", GC.gameOverText.text);
        RunUntil(() => GC.restartText.text == "按R重新开始");
        // R only queues the load, which happens at the end of that frame. The new controller's
        // Start fills the texts one frame later.
        Run(1, "R");
        Run(1);
        Assert.Equal("得分:0", GC.scoreText.text);
        Assert.Equal(" ", GC.gameOverText.text);
        Assert.NotNull(Ship);
    }

    [Fact]
    public void PFreezesAndOResumes() {
        // After P, deltaTime is 0, so Time.time stops and FixedUpdate is skipped. Update still
        // runs, so O is still read.
        Run(1, "P");
        var time = Time.time;
        Run(50, "Right");
        Assert.Equal(time, Time.time);
        Assert.Equal(0, Ship.transform.position.x);
        Run(1, "O");
        Run(10, "Right");
        Assert.True(Ship.transform.position.x > 0);
    }

    [Fact]
    public void LeftoversAreCleanedUp() {
        Run(1, "Fire1");
        var boom = Spawn(GC.gb.GetComponent<DestoryByContact>().boom1, 0, 0);
        var helper = Spawn(Ship.GetComponent<PlayerController>().help, 0, 0);
        // 70 frames is 1.4 s, past the explosion's 1 s but short of the helper's 3 s. 170 frames
        // (3.4 s) pass that too.
        Run(70);
        Assert.Empty(Tagged("bolt"));
        Assert.DoesNotContain(boom, SceneManager.objects);
        Assert.Contains(helper, SceneManager.objects);
        Run(100);
        Assert.DoesNotContain(helper, SceneManager.objects);
    }

    [Fact]
    public void FanWidthFollowsScore() {
        Run(1);
        GC.AddScore(199);
        Run(1, "Fire1");
        Assert.Single(Tagged("bolt"));
        Run(15);
        GC.AddScore(51);
        Run(1, "Fire1");
        // Skip(1) drops the single bolt from the first shot. 0.259 is sin 15°, so the outer bolts
        // of the fan turn 15° to either side.
        Assert.Equal(new[] { -0.259, 0, 0.259 }, Tagged("bolt").Skip(1).Select(b => System.Math.Round(b.transform.forward.x, 3)));
    }

    [Fact]
    public void FireButtonsShareTheFireRate() {
        Run(1, "Fire1", "Fire2");
        // 10 frames after the first shot is 0.2 s, under firerate 0.25 s. Five more frames make
        // 0.3 s, which allows exactly one more bolt.
        Run(10, "Fire2");
        Assert.Single(Tagged("bolt"));
        Run(5, "Fire2");
        Assert.Equal(2, Tagged("bolt").Length);
    }

    [Fact]
    public void SpaceWithoutChargeAndRBeforeGameOverDoNothing() {
        Run(1);
        var controller = GC;
        Run(1, "Space", "R");
        Run(1);
        Assert.Empty(Tagged("Help"));
        Assert.Equal("技能:0", GC.skillText.text);
        // Same instance means R before game over caused no reload.
        Assert.Same(controller, GC);
    }

    [Fact]
    public void BoundaryAndBoltsSpareWhatTheyTouch() {
        var rock = Spawn(GC.gb, 5, 10);
        var peki = Spawn(GC.Peki, 0, 5);
        var light = Spawn(GC.Light, 0, 8);
        // The bolt flies along x = 0 through the peki at z = 5 and the light at z = 8. The rock at
        // x = 5 lies off its path.
        Run(1, "Fire1");
        Run(20);
        Assert.Contains(rock, SceneManager.objects);
        Assert.Contains(peki, SceneManager.objects);
        Assert.Contains(light, SceneManager.objects);
    }

    [Fact]
    public void PickupsAndWavesStopAfterGameOver() {
        Spawn(GC.gb, 0, 0);
        // 200 frames is 4 s, past the 3 s mark where a peki otherwise appears.
        Run(200);
        Assert.Single(With<DestoryByContact>());
        Assert.Equal(0, GC.timerPeki);
        Assert.Empty(With<Peki>());
        Assert.Empty(With<Light>());
    }

    [Fact]
    public void ShipIsHeldInsideBjAtYZero() {
        Ship.transform.position = new Vector3(-10, 3, 20);
        Run(1);
        // x = -10 is clamped to xMin -6, z = 20 to yMax 8 (bj's y limits bound z), and y is set to
        // 0. 150 frames of Right and Down then reach the opposite corner.
        Assert.Equal(new Vector3(-6, 0, 8), Ship.transform.position);
        Run(150, "Right", "Down");
        Run(1);
        Assert.Equal(new Vector3(6, 0, -4), Ship.transform.position);
    }
}
