/*
 * Shows and changes garage car ownership saved in PlayerPrefs. Each key Car0 to Car2 holds 0 for
 * not owned, 1 for owned or 2 for selected, and Cash holds the coin balance.
 */
using UnityEngine;
using UnityEngine.UI;

public class Garage : MonoBehaviour
{
    public Text[] carTextList;
    public GameObject[] carIconList;
    public int[] priceList;
    public Text cashText;
    // Start is called before the first frame update
    void Start()
    {
        // Car0 is set to selected on every visit, overwriting any saved state.
        PlayerPrefs.SetInt("Car0", 2);
        LoadInfo();
        UpdateCash();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void LoadInfo()
    {
        for (int i = 0; i < 3; i++)
        {
            // Missing keys read as 0, so a car never saved shows its buy price.
            int state = PlayerPrefs.GetInt("Car" + i.ToString());
            if(state == 0)
            {
                carTextList[i].text = "Buy " + priceList[i].ToString() + "$";
                carIconList[i].SetActive(false);
            }
            else if (state == 1)
            {
                carTextList[i].text = "Select";
                carIconList[i].SetActive(false);
            }
            else if (state == 2)
            {
                carTextList[i].text = "Selected";
                carIconList[i].SetActive(true);
            }
        }
    }

    public void BuyCar(int _car)
    {
        int state = PlayerPrefs.GetInt("Car" + _car.ToString());
        int playerCoins = PlayerPrefs.GetInt("Cash");

        // A purchase needs enough cash; 500 cash buying a 300 car leaves 200 and state 1, while
        // too little cash changes nothing.
        if (state == 0)
        {
            if (playerCoins >= priceList[_car])
            {
                PlayerPrefs.SetInt("Car" + _car.ToString(), 1);
                playerCoins -= priceList[_car];
                PlayerPrefs.SetInt("Cash", playerCoins);
            }
        }
        else if(state == 1)
        {
            // Clicking an owned car selects it and clicking a selected one deselects it; other
            // cars keep their states, so several can be selected at once.
            PlayerPrefs.SetInt("Car" + _car.ToString(), 2);
        }
        else if (state == 2)
        {
            PlayerPrefs.SetInt("Car" + _car.ToString(), 1);
        }

        UpdateCash();
        LoadInfo();
    }

    private void UpdateCash()
    {
        int playerCoins = PlayerPrefs.GetInt("Cash");
        cashText.text = playerCoins.ToString() + " $";
    }
    public void PlayGame()
    {
        Application.LoadLevel("Game");
    }

}
