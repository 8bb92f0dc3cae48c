using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time, each from a scene load.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Begin
{
    public static void Home()
    {
        // With saved prefs wiped, only car 0 is owned and cash is 0 unless a test sets them.
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Input.pressed = false;
        Scenes.Load("Home");
    }

    /// <summary>The game scene; without spawning, its GameManager is switched off after Start.</summary>
    public static GameManager Game(bool spawning = true)
    {
        Home();
        Scenes.Load("Game");
        var game = Scenes.Find<GameManager>();
        game.gameObject.SetActive(spawning);
        return game;
    }

    public static Garage Garage()
    {
        // One frame after opening the panel lets the garage's objects start before the test finds
        // it.
        Scenes.Find<HomeManager>().OpenPanel();
        Engine.Frame(Scenes.Step);
        return Scenes.Find<Garage>();
    }
}

public class HomeTests
{
    [Fact]
    public void GarageShowsEachCarsStateAndTheCash()
    {
        Begin.Home();
        PlayerPrefs.SetInt("Car1", 1);
        PlayerPrefs.SetInt("Cash", 150);
        var garage = Begin.Garage();
        // Index 0 is the starting car and index i reads the key Car{i}: 1 means owned, 2 selected
        // and 0 unowned; the last car shows its 400$ price.
        Assert.Equal(new[] { "Selected", "Select", "Buy 400$" }, garage.carTextList.Select(t => t.text));
        Assert.Equal(new[] { true, false, false }, garage.carIconList.Select(icon => icon.activeSelf));
        Assert.Equal("150 $", garage.cashText.text);
    }

    [Fact]
    public void BuyCarBuysOnlyWhenTheCashCoversThePriceThenTogglesSelection()
    {
        Begin.Home();
        PlayerPrefs.SetInt("Cash", 250);
        var garage = Begin.Garage();
        // 250 cash cannot buy car 2 at 400 but does buy car 1, leaving 50, so car 1 costs 200;
        // after buying, further calls toggle the selection between 2 and 1 without charging again.
        garage.BuyCar(2);
        Assert.Equal(0, PlayerPrefs.GetInt("Car2"));
        Assert.Equal("250 $", garage.cashText.text);
        garage.BuyCar(1);
        Assert.Equal(1, PlayerPrefs.GetInt("Car1"));
        Assert.Equal("50 $", garage.cashText.text);
        Assert.Equal("Select", garage.carTextList[1].text);
        garage.BuyCar(1);
        Assert.Equal(2, PlayerPrefs.GetInt("Car1"));
        Assert.True(garage.carIconList[1].activeSelf);
        garage.BuyCar(1);
        Assert.Equal(1, PlayerPrefs.GetInt("Car1"));
        Assert.Equal(50, PlayerPrefs.GetInt("Cash"));
    }

    [Fact]
    public void GaragePanelOpensAndCloses()
    {
        Begin.Home();
        var home = Scenes.Find<HomeManager>();
        home.OpenPanel();
        Assert.True(home.garagePanel.activeSelf);
        home.Back();
        Assert.False(home.garagePanel.activeSelf);
    }

    [Fact]
    public void FacebookAndMoreGamesOpenTheirLinks()
    {
        Begin.Home();
        var home = Scenes.Find<HomeManager>();
        home.ShowFacebook();
        Assert.Equal(AdmobHandler.instance.facebookUrl, Application.openedURL);
        home.ShowMoreGame();
        Assert.Equal(AdmobHandler.instance.moreGameUrl, Application.openedURL);
        Scenes.Load("Game");
        // Cleared first so the game scene's call must set the link itself rather than leave the
        // one opened on the home screen.
        Application.openedURL = null;
        Scenes.Find<UIManager>().ShowMoreGame();
        Assert.Equal(AdmobHandler.instance.moreGameUrl, Application.openedURL);
    }

    [Fact]
    public void PlayLoadsTheGame()
    {
        Begin.Home();
        Begin.Garage().PlayGame();
        // The scene switch lands on the next frame.
        Engine.Frame(Scenes.Step);
        Assert.Null(Scenes.Find<HomeManager>());
        Assert.NotNull(Scenes.Find<GameManager>());
    }
}
