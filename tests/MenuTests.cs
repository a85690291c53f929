/*
 * Checks the shop menu and how boosters and saved choices act on the game scene. Each test loads a
 * scene on a fresh save seeded with the given PlayerPrefs pairs. It then drives ShopController's
 * public methods and reads back its fields, the saved prefs and the UI texts. Button and price
 * labels are read only after Play.Frames has run a frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Loads scene 0 on a new save holding prefs and returns the first ShopController found among
    /// the engine's objects.
    /// </summary>
    static ShopController Shop(params (string, int)[] prefs)
    {
        Play.Load(0, prefs);
        return Play.Get<ShopController>();
    }

    [Fact]
    public void TabsShowOneWindowAndModelsWrapAtBothEnds()
    {
        ShopController shop = Shop();
        // Opening tab 2 of four shows only its window and container, and disables only its own top
        // button so the other three stay clickable.
        shop.ChangeNumShop(2);
        Assert.Equal(new[] { false, false, true, false }, shop.carsWindows.Select(w => w.activeSelf));
        Assert.Equal(new[] { false, false, true, false }, shop.container.Select(c => c.activeSelf));
        Assert.Equal(new[] { true, true, false, true }, shop.upPanelButtons.Select(b => b.interactable));

        // There are three models per kind and no saved carId, so the id starts at 0; -1 wraps to 2
        // and +1 from 2 wraps back to 0.
        shop.ChangeCar(-1);
        Assert.Equal(2, shop.selectedCarId);
        shop.ChangeCar(1);
        Assert.Equal(0, shop.selectedCarId);
        // Crane 0→1, beton 0→-1 wraps to 2, tractor 0→1→2→0, so the shown model of each kind is
        // the one at that index.
        shop.ChangeCrane(1);
        shop.ChangeBeton(-1);
        shop.ChangeTractor(1);
        shop.ChangeTractor(1);
        shop.ChangeTractor(1);
        Assert.Equal(new[] { true, false, false }, shop.cars.Select(c => c.activeSelf));
        Assert.Equal(new[] { false, true, false }, shop.cranes.Select(c => c.activeSelf));
        Assert.Equal(new[] { false, false, true }, shop.betons.Select(c => c.activeSelf));
        Assert.Equal(new[] { true, false, false }, shop.tractors.Select(c => c.activeSelf));
    }

    [Fact]
    public void BuyingTakes600CoinsChoosesAndSaves()
    {
        // Tractor 1 costs 600, so 700 coins leave 100 after buying.
        ShopController shop = Shop(("Score", 700));
        shop.ChangeNumShop(3);
        shop.ChangeTractor(1);
        Play.Frames(1);
        Assert.Equal("BUY", shop.buyTractorButtonText.text);
        Assert.Equal("600", shop.priceTractorText.text);
        // The price text's parent panel is shown while the tractor is not yet owned.
        Assert.True(shop.priceTractorText.transform.parent.gameObject.activeSelf);

        // The first press on an affordable, unowned tractor spends the coins, saves tractorId and
        // boughtTractor1, relabels the button PLAY and hides the price panel.
        shop.BuyTractor();
        Play.Frames(1);
        Assert.Equal(100, PlayerPrefs.GetInt("Score"));
        Assert.Equal(1, PlayerPrefs.GetInt("tractorId"));
        Assert.Equal(1, PlayerPrefs.GetInt("boughtTractor1"));
        Assert.Equal("PLAY", shop.buyTractorButtonText.text);
        Assert.Equal("100", shop.moneyText.text);
        Assert.False(shop.priceTractorText.transform.parent.gameObject.activeSelf);

        // A second press on the chosen, owned tractor closes the shop and opens the level menu.
        shop.BuyTractor();
        Assert.False(shop.menuShop.activeSelf);
        Assert.True(shop.levelMenu.activeSelf);
    }

    [Fact]
    public void TooFewCoinsBuyNothingAndAnOwnedItemIsOnlySelected()
    {
        // 599 coins is one short of 600; boughtCar2 marks car 2 as owned from the save.
        ShopController shop = Shop(("Score", 599), ("boughtCar2", 1));
        shop.ChangeCar(1);
        // Car 1 is unaffordable, so nothing is bought, money stays at 599 and carId stays 0.
        shop.BuyCar();
        Assert.False(shop.boughtCars[1]);
        Assert.Equal(599, shop.money);
        Assert.Equal(0, shop.carId);

        // Car 2 is owned, so its label is SELECT and pressing it saves carId without spending;
        // unlike PLAY, the shop stays open.
        shop.ChangeCar(1);
        Play.Frames(1);
        Assert.Equal("SELECT", shop.buyButtonCarText.text);
        shop.BuyCar();
        Assert.Equal(2, PlayerPrefs.GetInt("carId"));
        Assert.Equal(599, PlayerPrefs.GetInt("Score"));
        Assert.True(shop.menuShop.activeSelf);
    }

    [Fact]
    public void EachBoosterIsBoughtOnce()
    {
        // Booster 0 costs 100 (1200→1100) and booster 1 costs 1000 (1100→100); each repeated call
        // changes nothing, and a bought booster's button is disabled.
        ShopController shop = Shop(("Score", 1200));
        shop.BuyBooster(0);
        shop.BuyBooster(0);
        Play.Frames(1);
        Assert.Equal(1100, PlayerPrefs.GetInt("Score"));
        Assert.False(shop.btnBooster1.interactable);
        Assert.True(shop.btnBooster2.interactable);
        shop.BuyBooster(1);
        shop.BuyBooster(1);
        Play.Frames(1);
        Assert.Equal(100, shop.money);
        Assert.Equal(1, PlayerPrefs.GetInt("booster2"));
        Assert.False(shop.btnBooster2.interactable);
    }

    [Fact]
    public void BoostersChangeStageZeroAndHoldTheTimerUntilAWinOrLoss()
    {
        // Without ChosenLevel the save plays stage zero, where booster1 alone sets the mission
        // time to 100.
        Play.Load(1, ("booster1", 1));
        Assert.Equal(100f, GameManager.Instance.TimeMission);

        // With booster2 the timer is held, so it still reads 07:00 after 100 frames of running;
        // Lose then deletes the booster2 key.
        Play.Load(1, ("booster2", 1));
        GameManager gm = GameManager.Instance;
        Assert.True(gm.isBooster);
        gm.isTimer = true;
        Play.Frames(100);
        Assert.Equal("07:00", gm.missionTimerText.text);
        gm.Lose();
        Assert.False(PlayerPrefs.HasKey("booster2"));

        // With both boosters the mission time is 90 instead of 100, and Win deletes both keys.
        Play.Load(1, ("booster1", 1), ("booster2", 1));
        Assert.True(GameManager.Instance.isBooster);
        Assert.Equal(90f, GameManager.Instance.TimeMission);
        GameManager.Instance.Win();
        Assert.False(PlayerPrefs.HasKey("booster1") || PlayerPrefs.HasKey("booster2"));
    }

    [Fact]
    public void SavedChoicesReachTheShopAndTheGame()
    {
        // boughtCar0 is saved as 0, yet car 0 still reads as owned; crane 1 is owned only through
        // boughtCrane1.
        var save = new (string, int)[] { ("Score", 50), ("carId", 2), ("craneId", 1), ("tractorId", 2), ("betonId", 1), ("boughtCrane1", 1), ("boughtCar0", 0) };
        ShopController shop = Shop(save);
        Assert.Equal(50, shop.money);
        Assert.Equal((2, 1, 1, 2), (shop.selectedCarId, shop.selectedСraneId, shop.selectedBetonId, shop.selectedTractorId));
        Assert.Equal(new[] { true, true, false }, shop.boughtCranes);
        Assert.True(shop.boughtCars[0]);

        // Each saved choice is checked on a stage that shows that vehicle: truck material and
        // crane on stage 5, tractor on stage zero, and beton on stage 1.
        Play.Stage(5, save);
        GameManager gm = GameManager.Instance;
        Assert.Same(gm.trucsMaterials[2], gm.Trucks.GetComponent<MeshRenderer>().material);
        Assert.Equal(new[] { false, true, false }, gm.Crane.Select(c => c.activeSelf));
        Play.Load(1, save);
        Assert.True(GameManager.Instance.Traktor[2].activeSelf);
        Play.Stage(1, save);
        Assert.True(GameManager.Instance.beton[1].activeSelf);
    }
}
