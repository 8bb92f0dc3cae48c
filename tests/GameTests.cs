using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class GameTests
{
    static GameObject Spawn(GameObject prefab, float x, float y) => Object.Instantiate(prefab, new Vector3(x, y), Quaternion.identity);

    static string[] LastSounds(int count) => AudioManager.Instance.characterSound.played.TakeLast(count).ToArray();

    /// <summary>
    /// Speed 0 keeps the flyer where it is put, and maxLife sets how much damage kills it, so tests
    /// can place a target on or off the ray.
    /// </summary>
    static GameObject StillFlyer(GameManager game, float x, float y, int life)
    {
        var flyer = Spawn(game.flyManObj, x, y);
        flyer.GetComponent<FlyMan>().speed = 0;
        flyer.GetComponent<EnemyDamage>().maxLife = life;
        return flyer;
    }

    [Fact]
    public void DistanceGrowsAndAStageStartsEvery300()
    {
        // Spawning stays on, and the speed is raised to 300 so the first 300-distance stage
        // boundary is crossed in about a second.
        var game = Begin.Game();
        game.speed = 300;
        Scenes.Run(1.1f);
        // A zero-length frame lets per-frame code run once more without moving time on, so the
        // icon check reads the same distance the UI used. With distance about 330, the icon sits
        // at -184 + 30 = -154.
        Engine.Frame(0);
        Assert.Equal(1, GameManager.level);
        Assert.InRange(GameManager.distance, 320, 340);
        var ui = Scenes.Find<UIManager>();
        Assert.Equal("Stage 2", ui.levelText.text);
        Assert.Equal(-184 + GameManager.distance - 300f, ui.carIcon.localPosition.x);
    }

    [Fact]
    public void ChosenCarsJoinAndTheirLifeBarsFollow()
    {
        // Begin.Home clears PlayerPrefs, so only the keys set here mark cars chosen; a value of 2
        // is what these tests use for a selected car.
        Begin.Home();
        PlayerPrefs.SetInt("Car1", 2);
        Scenes.Load("Game");
        var ui = Scenes.Find<UIManager>();
        Assert.True(ui.car2.activeSelf);
        Assert.False(ui.car3.activeSelf);
        PlayerPrefs.SetInt("Car1", 0);
        PlayerPrefs.SetInt("Car2", 2);
        Scenes.Load("Game");
        ui = Scenes.Find<UIManager>();
        Assert.False(ui.car2.activeSelf);
        Assert.True(ui.car3.activeSelf);
        Engine.Frame(Scenes.Step);
        // With a 0.75 fill after 25 damage, the bar shows life over a maximum of 100; the frame
        // before the hit lets the new car start, and the frame after lets the bar update.
        ui.car3.GetComponent<PlayerDamage>().TakeDamage(25);
        Engine.Frame(Scenes.Step);
        Assert.Equal(0.75f, ui.life3.fillAmount);
    }

    [Fact]
    public void EnemiesArriveOnTheirTimersAtTheirSpawnPoints()
    {
        Begin.Game();
        // The bike is absent at 1.9 s and present by 2.1 s, near the spawn point (9, -3); the
        // truck and flyer are expected by 3.1 s.
        Scenes.Run(1.9f);
        Assert.Null(GameObject.Find("Bike"));
        Scenes.Run(0.2f);
        Assert.InRange(Vector3.Distance(GameObject.Find("Bike").transform.position, new Vector3(9, -3)), 0, 1);
        Assert.Null(GameObject.Find("Truck"));
        Scenes.Run(1);
        Assert.NotNull(GameObject.Find("Truck"));
        Assert.NotNull(GameObject.Find("FlyMan"));
    }

    [Fact]
    public void EnemiesDriveTheirRoutesAndABikeTurnsBackAfter10Seconds()
    {
        Begin.Game();
        // The absolute start time lets the later run end 12.1 s after the scene began, however
        // long the frame-by-frame wait took.
        float start = Time.time;
        Scenes.Run(2.1f);
        var bike = GameObject.Find("Bike").GetComponent<AIBike>();
        // Steps one frame at a time until the bike stands exactly on its first route point, so the
        // 1.5 s pause and the move to point 1 are timed from arrival.
        while (Vector3.Distance(bike.transform.position, bike.customPath[0]) > 0)
        {
            Engine.Frame(Scenes.Step);
        }
        Scenes.Run(1.5f);
        Assert.Equal(0, bike.currentPoint);
        Scenes.Run(1);
        Assert.Equal(1, bike.currentPoint);

        // Each route point must keep its path child's height exactly, while x may differ by up to
        // 2 units either way.
        void Route(Vector3[] route, string pathName)
        {
            var path = GameObject.Find(pathName).transform;
            Assert.Equal(path.childCount, route.Length);
            for (int i = 0; i < route.Length; i++)
            {
                Assert.InRange(route[i].x - path.GetChild(i).position.x, -2, 2);
                Assert.Equal(path.GetChild(i).position.y, route[i].y);
            }
        }
        Route(bike.customPath, "BikePath");
        Route(GameObject.Find("Truck").GetComponent<AITruck>().customPath, "TruckPath");
        Route(GameObject.Find("FlyMan").GetComponent<FlyMan>().customPath, "FlyPath");

        Scenes.Run(start + 12.1f - Time.time);
        float x = bike.transform.position.x;
        Scenes.Run(0.1f);
        // A bike spawned at about 2 s turns back about 10 s later, so by 12.1 s it moves left by
        // more than 0.5 units in 0.1 s.
        Assert.True(x - bike.transform.position.x > 0.5f);
    }

    [Fact]
    public void BikesAndFlyingMenShootInBursts()
    {
        var game = Begin.Game(false);
        var car = GameObject.Find("Car1").GetComponent<PlayerDamage>();
        var bike = Spawn(game.bikeObj, 9, -3).GetComponent<Animator>();
        var flyer = Spawn(game.flyManObj, 9, 3).GetComponent<Animator>();
        // Nothing has been fired by 2.9 s; by 3.1 s both shooters have set Shoot and a bullet
        // exists; 1.6 s later the burst is over and the car has lost 10 to 12 life.
        Scenes.Run(2.9f);
        Assert.Equal(100, car.currentLife);
        Assert.Null(GameObject.Find("Bullet"));
        Scenes.Run(0.2f);
        Assert.True(bike.GetBool("Shoot") && flyer.GetBool("Shoot"));
        Assert.NotNull(GameObject.Find("Bullet"));
        Scenes.Run(1.6f);
        Assert.InRange(100 - car.currentLife, 10, 12);
        Assert.False(bike.GetBool("Shoot") || flyer.GetBool("Shoot"));
    }

    [Fact]
    public void TrucksThrowBombsThatRollLeftAndHitACar()
    {
        var game = Begin.Game(false);
        // Turning the arm 90 degrees takes the gunner's ray off the road, so the bomb rolls on to
        // the car instead of meeting the ray as in the next test.
        Scenes.Find<Player>().RotateArm(90);
        Spawn(game.truckObj, 4, -3);
        Scenes.Run(9.9f);
        Assert.Null(GameObject.Find("Bomb"));
        Scenes.Run(0.3f);
        var bomb = GameObject.Find("Bomb").transform;
        float x = bomb.position.x;
        Scenes.Run(0.5f);
        Assert.True(bomb.position.x < x);
        // Bounded at 120 frames so a bomb that never lands fails the asserts below instead of
        // looping for ever.
        for (int frame = 0; frame < 120 && GameObject.Find("Bomb"); frame++)
        {
            Engine.Frame(Scenes.Step);
        }
        Assert.Null(GameObject.Find("Bomb"));
        Assert.Equal(90, GameObject.Find("Car1").GetComponent<PlayerDamage>().currentLife);
        Assert.NotNull(GameObject.Find("Explosion"));
        Assert.Equal("explosion1", LastSounds(1)[0]);
    }

    [Fact]
    public void ABombOnTheRayExplodesWithoutHarmingACar()
    {
        var game = Begin.Game(false);
        // With the arm unturned, a bomb at (2, -3) lies in the ray's path and explodes within 1.5
        // s without touching the car's life.
        Spawn(game.truckObj.GetComponent<Truck>().bombObj, 2, -3);
        Scenes.Run(1.5f);
        Assert.Null(GameObject.Find("Bomb"));
        Assert.NotNull(GameObject.Find("Explosion"));
        Assert.Equal(100, GameObject.Find("Car1").GetComponent<PlayerDamage>().currentLife);
    }

    [Fact]
    public void TheGunnerAimsWherePressedAndShootsTheFirstEnemy()
    {
        var game = Begin.Game(false);
        StillFlyer(game, 3, 1, 1);
        var arm = Scenes.Find<Player>().shootArm;
        Scenes.Press(400 + 3 * 48, 240 + 1 * 48);
        Vector3 aim = arm.rotation * new Vector3(1, 0), want = new Vector3(3, 1) - arm.position;
        // Compares the angle of the arm's local x axis with the angle from the arm to (3, 1),
        // within 0.001 radians.
        Assert.InRange(Mathf.Atan2(aim.y, aim.x) - Mathf.Atan2(want.y, want.x), -0.001f, 0.001f);
        Scenes.Run(0.4f);
        Assert.Null(GameObject.Find("FlyMan"));
        Assert.Equal(1, GameManager.killed);
    }

    [Fact]
    public void APressOnAButtonDoesNotAim()
    {
        Begin.Game(false);
        var arm = Scenes.Find<Player>().shootArm;
        // The first press is expected to land on a UI element and leave the arm unturned; the
        // second, in the same column but higher, must aim.
        Scenes.Press(740, 60);
        Assert.Equal(Quaternion.identity, arm.rotation);
        Scenes.Press(740, 200);
        Assert.NotEqual(Quaternion.identity, arm.rotation);
    }

    [Fact]
    public void AnEnemyEnteringTheRayTakesOneDamage()
    {
        var game = Begin.Game(false);
        // A one-life flyer placed in the ray's path dies within two frames without any press.
        StillFlyer(game, 0.5f, -2.2f, 1);
        Engine.Frame(Scenes.Step);
        Engine.Frame(Scenes.Step);
        Assert.Null(GameObject.Find("FlyMan"));
        Assert.Equal(1, GameManager.killed);
    }

    [Fact]
    public void AHitEnemyBlinksAndDiesAtZeroWithItsEffects()
    {
        var game = Begin.Game(false);
        var bike = Spawn(game.bikeObj, 5, 0);
        bike.GetComponent<AIBike>().speed = 0;
        Engine.Frame(Scenes.Step);
        bike.GetComponent<EnemyDamage>().TakeDamage(1);
        // After the first hit and 0.06 s the sprite is red; two more points of damage kill it,
        // leaving an explosion where the bike stood and a wreck.
        Scenes.Run(0.06f);
        Assert.Equal(Color.red, bike.GetComponent<SpriteRenderer>().material.color);
        bike.GetComponent<EnemyDamage>().TakeDamage(2);
        Engine.Frame(Scenes.Step);
        Assert.Null(GameObject.Find("Bike"));
        Assert.Equal(new Vector3(5, 0), GameObject.Find("Explosion").transform.position);
        Assert.NotNull(GameObject.Find("Wreck"));
        Assert.Equal(1, GameManager.killed);
        Assert.Equal("explosion1", LastSounds(1)[0]);
    }

    [Fact]
    public void AFlyingManSoundsTheAirExplosionAndABikeRammingACarDies()
    {
        var game = Begin.Game(false);
        var flyer = StillFlyer(game, 5, 2, 1);
        Engine.Frame(Scenes.Step);
        // A flyer's death plays explosion2 and leaves no wreck, unlike a bike's.
        flyer.GetComponent<EnemyDamage>().TakeDamage(2);
        Engine.Frame(Scenes.Step);
        Assert.Equal("explosion2", LastSounds(1)[0]);
        Assert.Null(GameObject.Find("Wreck"));
        // A bike placed at (-2, -3) meets the car within one frame and dies, raising killed to 2
        // while the car keeps full life.
        Spawn(game.bikeObj, -2, -3);
        Engine.Frame(Scenes.Step);
        Assert.Null(GameObject.Find("Bike"));
        Assert.Equal(2, GameManager.killed);
        Assert.Equal(100, GameObject.Find("Car1").GetComponent<PlayerDamage>().currentLife);
    }

    [Fact]
    public void AFullGaugeLaunchesARocketFromEachPoint()
    {
        var game = Begin.Game(false);
        var ui = Scenes.Find<UIManager>();
        // With rocketSpeed 1 the gauge reads 100% after 1.1 s; the life-5 flyer at (2.5, 2) is
        // there to be destroyed by the rockets.
        ui.rocketSpeed = 1;
        StillFlyer(game, 2.5f, 2, 5);
        Scenes.Run(1.1f);
        Assert.Equal("100%", ui.rockerPercent.text);
        game.SpawnRocket();
        Assert.Equal(0, UIManager.reloadRocket);
        Assert.Equal("rocket", LastSounds(1)[0]);
        Scenes.Run(0.25f);
        Assert.Equal(0, GameObject.Find("Rocket").transform.position.x);
        Assert.InRange(GameObject.Find("Rocket").transform.position.y, 3, 5);
        Scenes.Run(1.5f);
        Assert.Null(GameObject.Find("Rocket"));
        Assert.Null(GameObject.Find("FlyMan"));
        // Rocket kills leave killed at 0, and the log ends with one rocket sound followed by three
        // explosion1 sounds.
        Assert.Equal(0, GameManager.killed);
        Assert.Equal(new[] { "rocket", "explosion1", "explosion1", "explosion1" }, LastSounds(4));
    }

    [Fact]
    public void SpawnRocketDoesNothingBeforeTheGaugeIsFull()
    {
        var game = Begin.Game(false);
        int sounds = AudioManager.Instance.characterSound.played.Count;
        game.SpawnRocket();
        Engine.Frame(Scenes.Step);
        Assert.Null(GameObject.Find("Rocket"));
        Assert.Equal(sounds, AudioManager.Instance.characterSound.played.Count);
        // The gauge is still reloading here, so the call spawns nothing, plays nothing and leaves
        // reloadRocket positive.
        Assert.True(UIManager.reloadRocket > 0);
    }

    [Fact]
    public void AHitCarBlinksAndAFatalHitStopsAtZeroAndSwitchesItOff()
    {
        Begin.Game(false);
        var car = GameObject.Find("Car1");
        var damage = car.GetComponent<PlayerDamage>();
        damage.TakeDamage(10);
        Scenes.Run(0.15f);
        Assert.Equal(90, damage.currentLife);
        Assert.Equal(Color.red, car.GetComponent<SpriteRenderer>().material.color);
        // Damage beyond the remaining life clamps currentLife at 0 and switches the car off at
        // once; the explosion appears on the following frame.
        damage.TakeDamage(200);
        Assert.Equal(0, damage.currentLife);
        Assert.False(car.activeSelf);
        Engine.Frame(Scenes.Step);
        Assert.NotNull(GameObject.Find("Explosion"));
        Assert.Equal("explosion1", LastSounds(1)[0]);
    }

    [Fact]
    public void GameOverStopsTimeShowsTheScoreAndAddsItToTheCash()
    {
        Begin.Game();
        PlayerPrefs.SetInt("Cash", 100);
        int shown = InterstitialAd.shown;
        var ui = Scenes.Find<UIManager>();
        Scenes.Run(0.5f);
        // At 10 per kill, 2 kills give the 20 $ bonus; the total adds the floored distance, and
        // the same sum is added to the 100 cash set above.
        GameManager.killed = 2;
        GameObject.Find("Car1").GetComponent<PlayerDamage>().TakeDamage(1000);
        // The game-over panel comes between 0.9 s and 1.1 s after the fatal hit, when time stops
        // and one interstitial is shown.
        Scenes.Run(0.9f);
        Assert.Equal(1, Time.timeScale);
        Assert.False(ui.gameOverPanel.activeSelf);
        Scenes.Run(0.2f);
        Assert.Equal(0, Time.timeScale);
        Assert.True(ui.gameOverPanel.activeSelf);
        Assert.Equal(shown + 1, InterstitialAd.shown);
        int distance = Mathf.FloorToInt(GameManager.distance);
        Assert.Equal(new[] { distance + "", distance + " $", "2", "20 $", distance + 20 + " $" },
            new[] { ui.distanceText, ui.distanceBonusText, ui.killText, ui.killBonusText, ui.totalValue }.Select(t => t.text));
        Assert.Equal(100 + distance + 20, PlayerPrefs.GetInt("Cash"));
    }

    [Fact]
    public void BackShowsAnAdRestartsTimeAndGoesHome()
    {
        Begin.Game(false);
        int shown = InterstitialAd.shown;
        // Time is stopped as at game over, so the test can see Back restore the time scale to 1.
        Time.timeScale = 0;
        Scenes.Find<UIManager>().Back();
        Assert.Equal(shown + 1, InterstitialAd.shown);
        Assert.Equal(1, Time.timeScale);
        // The scene change takes effect on the next frame, after which only the home scene's
        // manager is found.
        Engine.Frame(Scenes.Step);
        Assert.NotNull(Scenes.Find<HomeManager>());
        Assert.Null(Scenes.Find<UIManager>());
    }

    [Fact]
    public void EffectsRemoveThemselvesSpinScrollAndSound()
    {
        var game = Begin.Game(false);
        var road = Scenes.Find<BackGroundMove>().renderer.material;
        var wheel = GameObject.Find("Wheel").transform;
        Quaternion turned = wheel.rotation;
        float offset = road.mainTextureOffset.x;
        Engine.Frame(Scenes.Step);
        // One frame shifts the road texture by 0.01, compared to 4 decimal places, and turns the
        // wheel.
        Assert.Equal(offset + 0.01f, road.mainTextureOffset.x, 4);
        Assert.NotEqual(turned, wheel.rotation);
        Spawn(game.bikeObj.GetComponent<EnemyDamage>().explosion1, 0, 0);
        // A spawned explosion is still there at 1.9 s and gone by 2.1 s.
        Scenes.Run(1.9f);
        Assert.NotNull(GameObject.Find("Explosion"));
        Scenes.Run(0.2f);
        Assert.Null(GameObject.Find("Explosion"));
        var sounds = AudioManager.Instance;
        sounds.PlayShoot();
        sounds.PlayExplosion1();
        sounds.PlayExplosion2();
        sounds.PlayRocket();
        Assert.Equal(new[] { "shoot", "explosion1", "explosion2", "rocket" }, LastSounds(4));
    }
}
