using UnityEngine;

public class HomeManager : MonoBehaviour
{
    public GameObject garagePanel;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// The garage is shown and hidden only by activating its panel.
    /// </summary>
    public void OpenPanel()
    {
        garagePanel.SetActive(true);
    }

    public void Back()
    {
        garagePanel.SetActive(false);
    }

    /// <summary>
    /// Both buttons call through AdmobHandler.instance, which has to be set before they are
    /// pressed.
    /// </summary>
    public void ShowFacebook()
    {
        AdmobHandler.instance.ShowFacebook();
    }

    public void ShowMoreGame()
    {
        AdmobHandler.instance.ShowMoreGame();
    }

}
