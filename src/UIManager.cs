using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// UI LEVEL
    /// </summary>
    public RectTransform carIcon;
    /// <summary>
    /// Text level
    /// </summary>
    public Text levelText;
    /// <summary>
    /// Rocket percent counter
    /// </summary>
    public Text rockerPercent;
    /// <summary>
    /// Gameover Penel
    /// </summary>
    public GameObject gameOverPanel;
    /// <summary>
    /// Final distance
    /// </summary>
    public Text distanceText;
    /// <summary>
    /// Final distance bonus
    /// </summary>
    public Text distanceBonusText;
    /// <summary>
    /// Total kills
    /// </summary>
    public Text killText;
    /// <summary>
    /// Total Kills Convertion Bonus
    /// </summary>
    public Text killBonusText;
    /// <summary>
    /// Total Score
    /// </summary>
    public Text totalValue;

    // ROCKET CONTROLLER
    public float rocketSpeed;
    /// <summary>
    /// Static, so the value outlives the scene; Start resets it to 0 for each new game.
    /// </summary>
    public static float reloadRocket;
    public Image rocketImage;

    // PLAYER LIFE
    public Image life1;
    public Image life2;
    public Image life3;

    public GameObject car1;
    public GameObject car2;
    public GameObject car3;

    // Use this for initialization
    void Start()
    {
        // RESET ROCKET VALUE
        reloadRocket = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // ROCKET CONTROLLER
        if (reloadRocket < 1)
        {
            // One step can overshoot past 1; the next frame clamps it back to 1.
            reloadRocket += rocketSpeed * Time.deltaTime;
        }
        else {
            reloadRocket = 1;
        }
        // TEXT PERCENT
        rockerPercent.text = Mathf.CeilToInt(rocketImage.fillAmount * 100).ToString() + "%";

        // The percent text above is read from the previous frame's fill, so it lags the gauge by
        // one frame.
        rocketImage.fillAmount = reloadRocket;

        // ICON PROGRESS
        carIcon.localPosition = new Vector3(-184 + GameManager.distance - (GameManager.level * 300f), 0f, 0f);

        // LEVEL TOP
        levelText.text = "Stage " + (GameManager.level + 1).ToString();

        // LIFE CONTROLLER
        // PLAYER 1
        if (car1.activeSelf)
        {
            // currentLife is cast to float so a ratio like 30/100 gives 0.3 instead of integer 0.
            // A car that is not active keeps its last shown fill.
            life1.fillAmount = (float)car1.GetComponent<PlayerDamage>().currentLife / car1.GetComponent<PlayerDamage>().maxLife;
        }
        // PLAYER 2
        if (car2.activeSelf)
        {
            life2.fillAmount = (float)car2.GetComponent<PlayerDamage>().currentLife / car2.GetComponent<PlayerDamage>().maxLife;
        }
        // PLAYER 3
        if (car3.activeSelf)
        {
            life3.fillAmount = (float)car3.GetComponent<PlayerDamage>().currentLife / car3.GetComponent<PlayerDamage>().maxLife;
        }
    }

    /// <summary>
    /// Started as a coroutine so cars keep moving for one second before the game freezes.
    /// </summary>
    public void GameOver() {
        StartCoroutine(IEGameOver());
    }

    /// <summary>
    /// GAME OVER
    /// </summary>
    IEnumerator IEGameOver()
    {
        // WaitForSeconds runs on scaled time, so this wait must finish before timeScale is set to
        // 0, or the coroutine would never resume.
        yield return new WaitForSeconds(1);
        Time.timeScale = 0;
        gameOverPanel.SetActive(true);
        // ADS FULL PAGE
        ShowGameOver();
    }

    /// <summary>
    /// SHOW GAME OVER TOPIC
    /// </summary>
    void ShowGameOver()
    {
        AdmobHandler.instance.ShowInterstitial();
        // VALUE DISTANCE
        distanceText.text = Mathf.FloorToInt(GameManager.distance).ToString();
        // CONVERTION DISTANCE TO $
        distanceBonusText.text = Mathf.FloorToInt(GameManager.distance).ToString() + " $";

        // VALUE TOTAL KILLED
        killText.text = GameManager.killed.ToString();
        // CONVERTO KILLED TO CASH (1 CHAR KILLED === 10 $)
        killBonusText.text =  (GameManager.killed * 10).ToString() + " $";

        // FINAL TOTAL
        int result = GameManager.killed * 10 + Mathf.FloorToInt(GameManager.distance);
        totalValue.text = result.ToString() + " $";

        // Adds this run's total to the saved balance, so cash builds up across games. With
        // distance 123.7 and 4 kills: 40 + 123 = 163 added.
        PlayerPrefs.SetInt("Cash", result + PlayerPrefs.GetInt("Cash"));
    }

    /// <summary>
    /// BACK TOUCH
    /// </summary>
    public void Back() {
        AdmobHandler.instance.ShowInterstitial();
        // timeScale is global and was left at 0 by game over, so it must be restored before the
        // next scene loads.
        Time.timeScale = 1;
        Application.LoadLevel("Home");
    }

    public void ShowMoreGame() {
        AdmobHandler.instance.ShowMoreGame();
    }
}
