// The host's part: the "Home" and "Game" scenes, built in code from the classes of src/ with the
// fields that a scene file would set, and the frames and input that an engine would run.
// No art: blank renderers stand where sprites would be.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds each scene by hand, object by object, and drives the engine one fixed frame at a time, so
/// a run gives the same frame count each time.
/// </summary>
public static class Scenes
{
    /// <summary>Length of one frame, in seconds.</summary>
    public const float Step = 1 / 30f;
    /// <summary>
    /// Enemies go on layer 8, and the gunner's enemyMask below is 1 &lt;&lt; 8 = 256, so that mask
    /// selects them and nothing else.
    /// </summary>
    const int EnemyLayer = 8;

    /// <summary>
    /// The builders are registered before the first call into Scenes; Engine.Frame looks the name
    /// up in its table, so loading an unregistered scene would throw there.
    /// </summary>
    static Scenes()
    {
        Engine.RegisterScene("Home", BuildHome);
        Engine.RegisterScene("Game", BuildGame);
    }

    /// <summary>Asks for a scene, then runs the frame that loads it and the one that starts it.</summary>
    public static void Load(string scene)
    {
        // LoadLevel only records the name. The first frame runs the old scene, clears its root
        // objects that are not kept and builds the new one at its end; the second frame sends
        // Start, then Update.
        Application.LoadLevel(scene);
        Engine.Frame(Step);
        Engine.Frame(Step);
    }

    /// <summary>
    /// Float steps decide the count: t runs 0, Step, 2·Step and so on while below seconds, so
    /// Run(1) gives about 30 frames, and rounding in the sum can add one.
    /// </summary>
    public static void Run(float seconds)
    {
        for (float t = 0; t < seconds; t += Step)
        {
            Engine.Frame(Step);
        }
    }

    /// <summary>Presses the screen at a pixel for one frame.</summary>
    public static void Press(float x, float y)
    {
        // The position stays after the press; only the pressed flag is cleared, so the next frame
        // sees no touch.
        Input.mousePosition = new Vector3(x, y);
        Input.pressed = true;
        Engine.Frame(Step);
        Input.pressed = false;
    }

    /// <summary>
    /// Returns the first live match in creation order; inactive, prefab and dying objects are
    /// skipped, and null comes back when there are none.
    /// </summary>
    public static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    /// <summary>
    /// A null parent makes a root object, and root objects are cleared on the next scene load
    /// unless DontDestroyOnLoad kept them.
    /// </summary>
    static GameObject Make(string name, float x, float y, Transform parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent);
        // The position is local, so with a parent it is relative to that parent's position and
        // rotation.
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    /// <summary>
    /// Engine.Triggers pairs up these boxes each frame; an object with no box never touches
    /// anything.
    /// </summary>
    static void Box(GameObject go, float width, float height) => go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);

    /// <summary>A UI object at a pixel of the screen.</summary>
    static T Ui<T>(string name, float x, float y, Transform parent, float width = 0, float height = 0) where T : Component
    {
        var go = new GameObject(name);
        // The RectTransform has to come first: AddComponent swaps it in for the object's
        // Transform, so the parent and position set after it stay on it.
        var rect = go.AddComponent<RectTransform>();
        rect.SetParent(parent);
        rect.localPosition = new Vector3(x, y);
        // Width and height default to 0; only the buttons below get a size.
        rect.sizeDelta = new Vector2(width, height);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Both scenes start with these two objects, a camera tagged MainCamera set back to z = -10 and
    /// an EventSystem.
    /// </summary>
    static void Basics()
    {
        var camera = Make("Main Camera", 0, 0, null, "MainCamera");
        camera.transform.localPosition = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        Make("EventSystem", 0, 0).AddComponent<EventSystem>();
    }

    static void BuildHome()
    {
        Basics();
        var audio = Make("AudioManager", 0, 0);
        var sounds = audio.AddComponent<AudioManager>();
        // The source sits on the AudioManager's own object.
        sounds.characterSound = audio.AddComponent<AudioSource>();
        sounds.shoot = new AudioClip("shoot");
        sounds.explosion1 = new AudioClip("explosion1");
        sounds.explosion2 = new AudioClip("explosion2");
        sounds.rocket = new AudioClip("rocket");

        // Inactive until its fields are set, so that Awake sees them, as it would in a scene file.
        var ads = Make("AdmobHandler", 0, 0);
        ads.SetActive(false);
        // When Home is built again, the handler kept from the first load still holds
        // AdmobHandler.instance, so this new copy's Awake leaves it alone and requests no ad.
        var admob = ads.AddComponent<AdmobHandler>();
        admob.interstitialId = "interstitial";
        admob.facebookUrl = "https://example.com/facebook";
        admob.moreGameUrl = "https://example.com/more-games";
        ads.SetActive(true);

        var canvas = Make("Canvas", 0, 0).transform;
        var panel = Make("GaragePanel", 0, 0, canvas);
        Make("HomeManager", 0, 0).AddComponent<HomeManager>().garagePanel = panel;
        // The Garage sits on the panel itself, so it wakes only when the panel is made active, and
        // Find cannot see it before then.
        var garage = panel.AddComponent<Garage>();
        // A price's index matches the car's index, so the first car costs 0 and BuyCar(1) asks for
        // 200.
        garage.priceList = new[] { 0, 200, 400 };
        garage.carTextList = new Text[3];
        garage.carIconList = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // The labels go at x = 200, 400 and 600, with the icons 100 pixels above them.
            garage.carTextList[i] = Ui<Text>("CarText" + i, 200 + 200 * i, 200, panel.transform);
            garage.carIconList[i] = Ui<Image>("CarIcon" + i, 200 + 200 * i, 300, panel.transform).gameObject;
        }
        garage.cashText = Ui<Text>("Cash", 700, 440, panel.transform);
        // Deactivated last, after every child exists; AddComponent wakes a behaviour only while
        // its object is active in the hierarchy.
        panel.SetActive(false);
    }

    /// <summary>An effect that removes itself.</summary>
    static GameObject Effect(string name) => new GameObject(name, true).AddComponent<AutoDestroy>().gameObject;

    /// <summary>
    /// An enemy prefab: its box, renderer, animator and EnemyDamage are copied with it.
    /// explosionPos points at its own transform, so Instantiate repoints that field to each copy's
    /// own transform, while explosion1 lies outside the enemy and stays shared.
    /// </summary>
    static GameObject Enemy(string name, string tag, float width, float height, int life, GameObject explosion)
    {
        var go = new GameObject(name, true) { tag = tag, layer = EnemyLayer };
        Box(go, width, height);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<Animator>();
        var damage = go.AddComponent<EnemyDamage>();
        damage.maxLife = life;
        damage.explosion1 = explosion;
        damage.explosionPos = go.transform;
        return go;
    }

    /// <summary>
    /// xy holds x, y pairs, so it needs an even length. Path("TruckPath", 7, -3, 4.5f, -3) makes
    /// TruckPath0 at (7, -3) and TruckPath1 at (4.5, -3), both under a root named TruckPath.
    /// </summary>
    static void Path(string name, params float[] xy)
    {
        var path = Make(name, 0, 0).transform;
        for (int i = 0; i < xy.Length; i += 2)
        {
            Make(name + i / 2, xy[i], xy[i + 1], path);
        }
    }

    static void BuildGame()
    {
        Basics();
        // Both effects are shared prefabs; every enemy below points at this one explosion.
        var explosion = Effect("Explosion");
        var wreck = Effect("Wreck");

        var bomb = Enemy("Bomb", "Bomb", 0.5f, 0.5f, 1, explosion);
        // With a Rigidbody2D, the engine moves each bomb copy by its velocity every frame.
        bomb.AddComponent<Rigidbody2D>();
        var bombMove = bomb.AddComponent<Bomb>();
        bombMove._speed = 3;
        bombMove.explosion = explosion;

        var bike = Enemy("Bike", "Enemy", 1, 1, 3, explosion);
        // Pairs the Shoot animation event with the SpawnBullet method name.
        bike.GetComponent<Animator>().events["Shoot"] = "SpawnBullet";
        bike.GetComponent<EnemyDamage>().bikeBroken = wreck;
        bike.GetComponent<EnemyDamage>().genDeathEffect = true;
        var rider = bike.AddComponent<AIBike>();
        rider.speed = 2;
        rider.reachDist = 0.1f;
        rider._bullet = Effect("Bullet");

        var truck = Enemy("Truck", "Enemy", 2, 1, 10, explosion);
        truck.GetComponent<Animator>().events["Attack"] = "ThrowBomb";
        var driver = truck.AddComponent<AITruck>();
        driver.speed = 1.5f;
        driver.reachDist = 0.1f;
        var thrower = truck.AddComponent<Truck>();
        // The bomb point is a child, 1.2 units to the truck's left, so each truck copy gets its
        // own point through Instantiate's remapping.
        thrower.pos = Make("BombPoint", -1.2f, 0, truck.transform).transform;
        thrower.bombObj = bomb;

        var flyMan = Enemy("FlyMan", "Enemy", 0.8f, 0.8f, 2, explosion);
        flyMan.GetComponent<EnemyDamage>().isAirEnemy = true;
        var flier = flyMan.AddComponent<FlyMan>();
        flier.speed = 2;
        flier.reachDist = 0.1f;

        var rocket = new GameObject("Rocket", true);
        Box(rocket, 0.4f, 1);
        var strike = rocket.AddComponent<Rocket>();
        strike.speed = 8;
        strike.explosion = explosion;

        // Cars sit at x = -2, -4.5 and -7 on y = -3, tagged Player, as root objects; only the
        // first starts active.
        var cars = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            cars[i] = Make("Car" + (i + 1), -2 - 2.5f * i, -3, null, "Player");
            Box(cars[i], 2, 1);
            cars[i].AddComponent<SpriteRenderer>();
            var damage = cars[i].AddComponent<PlayerDamage>();
            damage.maxLife = 100;
            damage.explosion1 = explosion;
            damage.explosionPos = cars[i].transform;
            cars[i].SetActive(i == 0);
        }
        // Only the first car gets a turning wheel.
        Make("Wheel", 0.6f, -0.5f, cars[0].transform).AddComponent<AutoRotate>();

        // ShootPoint and Ray are children of the arm, so their world positions turn with it:
        // position applies the parent's rotation to the local offset.
        var gunner = Make("Gunner", -2, -2.2f).AddComponent<Player>();
        gunner.shootArm = Make("Arm", 0, 0, gunner.transform).transform;
        gunner.shootPoint = Make("ShootPoint", 0.8f, 0, gunner.shootArm).transform;
        gunner.enemyMask = 1 << EnemyLayer;
        gunner.coolDown = 0.3f;
        // The ray box reaches 2.5 units along the arm and is tagged Ray.
        var ray = Make("Ray", 2.5f, 0, gunner.shootArm, "Ray");
        Box(ray, 1, 1.6f);
        ray.AddComponent<ShootRay>();

        // A 40-unit wide box at y = -4.5, under the cars, tagged Ground.
        Box(Make("Ground", 0, -4.5f, null, "Ground"), 40, 1);
        // The renderer is set by hand on the component; Program reads its material's texture
        // offset to show the road moving.
        var road = Make("Road", 0, -3).AddComponent<BackGroundMove>();
        road.speedMove = 0.01f;
        road.renderer = road.gameObject.AddComponent<MeshRenderer>();
        // Each path's points become numbered children, as Path lays out.
        Path("BikePath", 6, -3, 3.5f, -3, 7, -3);
        Path("TruckPath", 7, -3, 4.5f, -3);
        Path("FlyPath", 5, 2, 2, 3, 4, 1.5f);

        var canvas = Make("Canvas", 0, 0).transform;
        var ui = Make("UIManager", 0, 0).AddComponent<UIManager>();
        ui.carIcon = (RectTransform)Ui<Image>("CarIcon", 216, 460, canvas).transform;
        ui.levelText = Ui<Text>("Level", 400, 460, canvas);
        // The gauge, its text and the 100 × 100 rocket button share the pixel (740, 60) that
        // Program presses.
        ui.rocketImage = Ui<Image>("RocketGauge", 740, 60, canvas);
        ui.rockerPercent = Ui<Text>("RocketPercent", 740, 60, canvas);
        ui.rocketSpeed = 0.05f;
        Ui<Button>("RocketButton", 740, 60, canvas, 100, 100);
        Ui<Button>("MoreGameButton", 60, 440, canvas, 100, 60);
        ui.life1 = Ui<Image>("Life1", 100, 30, canvas);
        ui.life2 = Ui<Image>("Life2", 220, 30, canvas);
        ui.life3 = Ui<Image>("Life3", 340, 30, canvas);
        ui.car1 = cars[0];
        ui.car2 = cars[1];
        ui.car3 = cars[2];
        // The panel starts hidden; Program's loop stops as soon as it is active.
        var panel = Make("GameOverPanel", 0, 0, canvas);
        ui.gameOverPanel = panel;
        ui.distanceText = Ui<Text>("Distance", 300, 300, panel.transform);
        ui.distanceBonusText = Ui<Text>("DistanceBonus", 500, 300, panel.transform);
        ui.killText = Ui<Text>("Kills", 300, 250, panel.transform);
        ui.killBonusText = Ui<Text>("KillBonus", 500, 250, panel.transform);
        ui.totalValue = Ui<Text>("Total", 500, 200, panel.transform);
        Ui<Button>("BackButton", 400, 80, panel.transform, 160, 60);
        panel.SetActive(false);

        // Made last: Start goes out in creation order, so every object above, the UIManager
        // included, has had Start before the GameManager gets its own.
        var game = Make("GameManager", 0, 0).AddComponent<GameManager>();
        game.speed = 10;
        // Spawn points lie to the right of the cars: bikes at (9, -3), trucks at (10, -3) and
        // fliers at (9, 3).
        game.bikePos = Make("BikeSpawn", 9, -3).transform;
        game.bikeObj = bike;
        game.truckPos = Make("TruckSpawn", 10, -3).transform;
        game.truckObj = truck;
        game.flyManPos = Make("FlyManSpawn", 9, 3).transform;
        game.flyManObj = flyMan;
        // The three rocket points sit above the road at y = 6, at x = 0, 2.5 and 5.
        game.rocketPos = new List<Transform> { Make("RocketPoint0", 0, 6).transform, Make("RocketPoint1", 2.5f, 6).transform, Make("RocketPoint2", 5, 6).transform };
        game.rocketObj = rocket;
        // The GameManager gets the same three car objects as the UIManager.
        game.car1 = cars[0];
        game.car2 = cars[1];
        game.car3 = cars[2];
    }
}
