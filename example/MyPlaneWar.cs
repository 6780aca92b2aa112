// The scene MyPlaneWar as the host builds it: its objects and prefabs, wired to the scripts.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class MyPlaneWar {
    public static void Start() {
        // Registering Build under this name lets SceneManager.Load, and any later LoadScene of the
        // same name, clear every object and rebuild the scene from scratch.
        SceneManager.scenes["MyPlaneWar"] = Build;
        SceneManager.Load("MyPlaneWar");
    }

    public static void Build() {
        // Body defaults to a prefab, so the asteroid, peki and light are templates kept out of
        // SceneManager.objects: they get no Start or Update, and FindWithTag cannot see them.
        var asteroid = Body("Untagged");
        var contact = asteroid.AddComponent<DestoryByContact>();
        contact.boom1 = Explosion("boom1");
        contact.boom2 = Explosion("boom2");
        contact.scoreValue = 10;
        var rotator = asteroid.AddComponent<RandomRotator>();
        rotator.maxLeft = -6;
        rotator.maxRight = 6;
        var peki = Body("Untagged");
        peki.AddComponent<AsteroidMover>();
        peki.AddComponent<Peki>().scoreValue = 5;
        var light = Body("Untagged");
        light.AddComponent<AsteroidMover>();
        light.AddComponent<Light>();

        var controller = new GameObject("GameController").AddComponent<GameController>();
        controller.gb = asteroid;
        controller.Peki = peki;
        controller.Light = light;
        controller.spawnValue = new Vector3(6, 0, 16);
        controller.count = 10;
        controller.starttime = 1;
        controller.wavetime = 2;
        controller.timestep = 0.5f;
        // Each Text starts with null text, and the host prints nothing until scoreText has been
        // set.
        controller.scoreText = new Text();
        controller.skillText = new Text();
        controller.gameOverText = new Text();
        controller.restartText = new Text();

        var player = Body("Player", false);
        var ship = player.AddComponent<PlayerController>();
        ship.bj = new Boundary { xMin = -6, xMax = 6, yMin = -4, yMax = 8 };
        ship.firerate = 0.25f;
        ship.bolt = Shot("bolt", 20);
        // Bolt2 carries the same tag as bolt, so only the Mover speed, 10 against 20, tells them
        // apart.
        ship.bolt2 = Shot("bolt", 10);
        ship.help = Shot("Help", 5);
        ship.help.AddComponent<DestoryByTime>().destorytime = 3;
        // Both spawn points are the ship object itself, so shots and the helper start at its
        // position.
        ship.shotspawn = ship.helpspawn = player;

        // Holds the ship's whole range and both spawn rows (z = 16 and z = 14).
        var boundary = new GameObject("Boundary");
        boundary.transform.position = new Vector3(0, 0, 5);
        // Centred at z = 5 with size 30, the box spans x from -10 to 10 and z from -10 to 20.
        // Overlap uses a strict test, so boxes that only touch its edge do not overlap it.
        boundary.AddComponent<Collider>().size = new Vector3(20, 10, 30);
        boundary.AddComponent<DestoryByBoundary>();
    }

    static GameObject Body(string tag, bool prefab = true) {
        var o = new GameObject(tag, prefab);
        o.AddComponent<Rigidbody>();
        o.AddComponent<Collider>();
        return o;
    }

    static GameObject Shot(string tag, float speed) {
        var o = Body(tag);
        o.AddComponent<Mover>().speed = speed;
        return o;
    }

    /// <summary>
    /// Explosions get no Rigidbody or Collider, so they take no part in overlap checks.
    /// </summary>
    static GameObject Explosion(string tag) {
        var o = new GameObject(tag, true);
        o.AddComponent<DestoryByTime>().destorytime = 1;
        return o;
    }
}
