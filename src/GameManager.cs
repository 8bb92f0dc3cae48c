/*
 * Runs a game session. It resets the shared static counters, spawns bikes, trucks and fly men on
 * fixed repeating timers, and raises the level as distance accrues. It shows the game-over screen
 * once when no tagged player is left, and fires a rocket volley when the UI reload value is full.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public float speed;
    private float timer;
    /// <summary>
    /// level, killed and distance are static so other scripts read them without a reference; Start
    /// zeroes them each session.
    /// </summary>
    public static int level;
    public static int killed;
    public static float distance;
    public Transform bikePos;
    public GameObject bikeObj;
    public Transform truckPos;
    public GameObject truckObj;
    public Transform flyManPos;
    public GameObject flyManObj;
    private bool isGameOver;
    public List<Transform> rocketPos;
    public GameObject rocketObj;

    public GameObject car1;
    public GameObject car2;
    public GameObject car3;

    // Start is called before the first frame update
    void Start()
    {
        level = 0;
        killed = 0;
        distance = 0;
        isGameOver = false;

        InvokeRepeating("GenBike", 2f, 6f);
        InvokeRepeating("GenTruck", 3f, 13f);
        InvokeRepeating("GenFlyMan", 3f, 2f);

        // A saved state of 2 marks a selected garage car; Car1 enables car2 and Car2 enables car3.
        if (PlayerPrefs.GetInt("Car1") == 2)
        {
            car2.SetActive(true);
        }
        if (PlayerPrefs.GetInt("Car2") == 2)
        {
            car3.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        distance += speed * Time.deltaTime;
        timer += speed * Time.deltaTime;
        // The level rises each time 300 units pass; with speed 10 that is every 30 seconds.
        if (timer >= 300f)
        {
            level++;
            timer = 0;
        }

        //game over 
        if (!isGameOver && GameObject.FindGameObjectWithTag("Player") == null)
        {
            isGameOver = true;
            FindObjectOfType<UIManager>().GameOver();
        }

    }

    private void GenBike()
    {
        Instantiate(bikeObj, bikePos.position, bikePos.rotation);
    }

    private void GenTruck()
    {
        Instantiate(truckObj, truckPos.position, truckPos.rotation);
    }

    private void GenFlyMan()
    {
        Instantiate(flyManObj, flyManPos.position, flyManPos.rotation);
    }

    public void SpawnRocket()
    {
        if (UIManager.reloadRocket >= 1f)
        {
            AudioManager.Instance.PlayRocket();
            UIManager.reloadRocket = 0f;
            for (int i = 0; i < rocketPos.Count; i++)
            {
                Instantiate(rocketObj, rocketPos[i].position, transform.rotation);
            }
        }
    }
}
