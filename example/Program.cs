// The host's run: plays the two scenes as a player would and prints what each job gives.
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Each step below acts on the scenes through Scenes and the engine, then prints what it reads
/// back, so the output is the record of the run.
/// </summary>
public static class Program
{
    static void Print(string line) => System.Console.WriteLine(line);

    /// <summary>
    /// Reads the first three entries of each garage list, the count that Scenes.BuildHome gives
    /// them, and marks a car whose icon object is active.
    /// </summary>
    static void ShowGarage(Garage garage) => Print("Garage: " + string.Join(" | ", Enumerable.Range(0, 3).Select(i =>
        garage.carTextList[i].text + (garage.carIconList[i].activeSelf ? " (icon)" : ""))) + "; cash " + garage.cashText.text);

    /// <summary>
    /// One status line per call; a name shows in the on-screen list when GameObject.Find returns an
    /// object of that name, and in this engine Find sees only live objects, never the prefabs that
    /// Scenes builds.
    /// </summary>
    static void ShowGame(UIManager ui) => Print($"{Time.time:0.0}s: {ui.levelText.text}, distance {GameManager.distance:0}, " +
        $"kills {GameManager.killed}, rocket {ui.rockerPercent.text}, life bars {ui.life1.fillAmount:0.00} {ui.life2.fillAmount:0.00} " +
        $"{ui.life3.fillAmount:0.00}, car icon x {ui.carIcon.localPosition.x:0}, road offset {Scenes.Find<BackGroundMove>().renderer.material.mainTextureOffset.x:0.00}; " +
        "on screen: " + string.Join(", ", new[] { "Bike", "Truck", "FlyMan", "Bomb", "Bullet", "Explosion", "Wreck" }.Where(n => GameObject.Find(n))));

    /// <summary>
    /// Turns the arm's rotation back into degrees about z: for a turn of θ about z alone, z =
    /// sin(θ/2) and w = cos(θ/2), so 2·atan2(z, w) gives θ. For 30°, z ≈ 0.259 and w ≈ 0.966, atan2
    /// gives 15°, doubled to 30. A rotation with x or y parts would not read right here.
    /// </summary>
    static float ArmAngle(Player gunner) => 2 * Mathf.Atan2(gunner.shootArm.rotation.z, gunner.shootArm.rotation.w) * 180 / Mathf.PI;

    static Garage OpenGarage()
    {
        Scenes.Find<HomeManager>().OpenPanel();
        // One frame, so that behaviours made active by OpenPanel get Start before the garage is
        // read; Find returns the Garage only once its panel is live.
        Engine.Frame(Scenes.Step);
        var garage = Scenes.Find<Garage>();
        Print("Garage panel open");
        ShowGarage(garage);
        return garage;
    }

    static void Play(Garage garage)
    {
        garage.PlayGame();
        // Two frames, as in Scenes.Load: if PlayGame asks for a level, it is built at the end of
        // the first frame and its behaviours get Start in the second.
        Scenes.Run(2 * Scenes.Step);
        var ui = Scenes.Find<UIManager>();
        Print($"Game loaded; car2 {(ui.car2.activeSelf ? "joins" : "stays home")}, car3 {(ui.car3.activeSelf ? "joins" : "stays home")}");
    }

    public static void Main()
    {
        Scenes.Load("Home");
        var garage = OpenGarage();
        // Index 1 is the second car, priced 200 in BuildHome.
        garage.BuyCar(1);
        Print("Tried to buy car 2 without the cash:");
        ShowGarage(garage);
        var home = Scenes.Find<HomeManager>();
        home.ShowFacebook();
        home.ShowMoreGame();
        home.Back();
        Print("Garage panel open: " + home.garagePanel.activeSelf);
        Play(garage);

        var ui = Scenes.Find<UIManager>();
        var game = Scenes.Find<GameManager>();
        var gunner = Scenes.Find<Player>();
        // Press holds the screen down at that pixel for exactly one frame.
        Scenes.Press(592, 336);
        Print($"Pressed the screen at (592, 336): arm turned to {ArmAngle(gunner):0} degrees");
        // This is the pixel where BuildGame puts the MoreGameButton, so the angle printed next
        // shows whether a press on that button also turned the arm.
        Scenes.Press(60, 440);
        ui.ShowMoreGame();
        Print($"Pressed More Games: arm stays at {ArmAngle(gunner):0} degrees");
        // The three aim points are used in turn: second % 3 picks 0, 1, 2, 0, and so on.
        float[][] aims = { new[] { 592f, 336f }, new[] { 496f, 384f }, new[] { 640f, 330f } };
        // Each pass spends one press frame plus Scenes.Run(1), about 31 frames, or a second at
        // time scale 1; the cap of 300 ends the run if the game-over panel never shows.
        for (int second = 0; !ui.gameOverPanel.activeSelf && second < 300; second++)
        {
            Scenes.Press(aims[second % 3][0], aims[second % 3][1]);
            // A gauge of 1 or more means a rocket is ready. The button is pressed and SpawnRocket
            // is called, and the print shows what the gauge reads afterwards.
            if (UIManager.reloadRocket >= 1)
            {
                Scenes.Press(740, 60);
                game.SpawnRocket();
                Print($"Rocket strike: gauge back to {UIManager.reloadRocket}, rockets flying: {(GameObject.Find("Rocket") ? "yes" : "no")}");
            }
            Scenes.Run(1);
            // Prints on every fifth pass: seconds 4, 9, 14 and so on.
            if (second % 5 == 4)
            {
                ShowGame(ui);
            }
        }
        ShowGame(ui);
        // GetInt gives 0 when Cash was never saved.
        Print($"Game over: time scale {Time.timeScale}, distance {ui.distanceText.text} ({ui.distanceBonusText.text}), " +
            $"kills {ui.killText.text} ({ui.killBonusText.text}), total {ui.totalValue.text}, saved cash {PlayerPrefs.GetInt("Cash")}");
        // Groups the clip names played on the character source and prints each one with its count.
        Print("Sounds played: " + string.Join(", ", AudioManager.Instance.characterSound.played.GroupBy(n => n).Select(g => $"{g.Key} x{g.Count()}")));

        ui.Back();
        // Two frames again, for the scene swap; the time scale and ad count printed next show what
        // Back left behind.
        Scenes.Run(2 * Scenes.Step);
        Print($"Back home: time scale {Time.timeScale}, interstitials shown: {InterstitialAd.shown}");
        garage = OpenGarage();
        // Two calls on the same car: going by the printout, the first buys it and the second
        // selects it.
        garage.BuyCar(1);
        garage.BuyCar(1);
        Print("Bought and selected car 2:");
        ShowGarage(garage);
        Play(garage);
        Scenes.Run(1);
        ShowGame(Scenes.Find<UIManager>());
    }
}
