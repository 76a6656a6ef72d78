/*
 * Checks spending: boosters bought and used on a damaged cargo, stat upgrades with their prices,
 * texts and limit, and buying or selecting a truck with a taken mission moved to it. Each test
 * sets Game.money directly before the step it limits.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    [Fact]
    public void BoostersAreBoughtAndRepairADamagedCargoUpToItsMaximum()
    {
        NewGame(170);
        // 170 buys three boosters and leaves 20, so each costs 50 and the fourth call is refused.
        Run("call GControler BuyBuster", "call GControler BuyBuster", "call GControler BuyBuster", "call GControler BuyBuster");
        Assert.Equal(3, Game.buster);
        Assert.Equal(20, Game.money);
        Assert.Equal("3", Text("ShopBoostersCount"));
        // Without a mission the booster is not used.
        Run("call GControler UseBuster");
        Assert.Equal(3, Game.buster);

        Run("call GControler missionSearch 2", "enter City2");
        Assert.Equal("3", Text("BoostersCount"));
        string trailer = Truck.trailers[Truck.misManager[2].idCargo].name;
        CargoManager cargo = Get<CargoManager>(trailer);
        // After a hit of 20, one booster brings the cargo to 85. Two more reach 100 and no higher
        // and use the last booster; at 0 boosters HP 50 stays 50.
        Run("hit " + trailer + " 20", "call GControler UseBuster");
        Assert.Equal(85, cargo.currentHP);
        Assert.Equal("2", Text("BoostersCount"));
        Assert.True(Get<ParticleSystem>("BoosterEffect").isPlaying);
        Run("call GControler UseBuster", "call GControler UseBuster");
        Assert.Equal(100, cargo.currentHP);
        Assert.Equal(0, Game.buster);
        cargo.currentHP = 50;
        Run("call GControler UseBuster");
        Assert.Equal(50, cargo.currentHP);
    }

    [Fact]
    public void UpgradesTakeThePriceRaiseTheLevelAndStopAtMax()
    {
        NewGame(100);
        // Speed level 1 costs exactly 100, fills a tenth of the bar, shows 65, saves lvlSpeed0 and
        // logs an ad. With 0 left, the maneuverability upgrade is disabled and refused.
        Run("call UpgradeWindow SetActive true", "call GControler upgStats 0");
        Assert.Equal(0, Game.money);
        Assert.Equal(1, Game.stats[0].lvlSpeed);
        Assert.Equal(0.1f, Get<Image>("UpgradeSpeedBar").fillAmount, 3);
        Assert.Equal("Max Speed: 65", Text("InfoSpeed"));
        Assert.Equal(1, PlayerPrefs.GetInt("lvlSpeed0"));
        Assert.Contains("Ad: upgrade", log.ToString());
        Assert.False(Get<Button>("BtnUpgradeManeuverability").interactable);
        Run("call GControler upgStats 1");
        Assert.Equal(0, Game.stats[0].lvlManeuverability);
        Game.money = 100;
        // ChangeTruck refreshes the info texts after the paid upgrade.
        Run("call GControler upgStats 1", "call GControler ChangeTruck true");
        Assert.Equal("Maneuverability: 25", Text("InfoManeuverability"));

        Game.money = 500;
        // Index 10 upgrades health: 500 buys level 1, health shows 120 and the next price 1000.
        Run("call GControler upgStats 10");
        Assert.Equal(1, Game.stats[0].lvlHealth);
        Assert.Equal("Health: 120", Text("InfoHealth"));
        Assert.Equal("1000", Text("PriceHealth"));

        // From level 9 with 200, one upgrade costs 100 and reaches 10. The price then reads MAX,
        // the button is disabled, and a further call changes nothing.
        Game.stats[0].lvlBraking = 9;
        Game.money = 200;
        Run("call GControler upgStats 3");
        Assert.Equal("MAX", Text("PriceBraking"));
        Assert.False(Get<Button>("BtnUpgradeBraking").interactable);
        Run("call GControler upgStats 3");
        Assert.Equal(10, Game.stats[0].lvlBraking);
        Assert.Equal("Brake: 1100", Text("InfoBraking"));
        Assert.Equal(100, Game.money);
    }

    [Fact]
    public void ShopBuysOrSelectsATruckAndMovesATakenMissionToIt()
    {
        NewGame(9999);
        // Titan costs 10000, so 9999 leaves the buy button disabled and buyCar does nothing.
        Run("call ShopWindow SetActive true", "call Shop ShowTruck 1");
        Assert.Equal("Titan", Text("ShopTruckName"));
        Assert.Equal("10000", Text("TruckPrice"));
        Assert.False(Get<Button>("BtnBuySelect").interactable);
        Run("call GControler buyCar");
        Assert.Equal(0, Game.idTruck);

        Game.money = 12000;
        // With 12000 and mission 0 taken, buying leaves 2000, logs the buyitem ad, selects truck 1
        // and moves the mission there. The map camera then follows Truck1's z, not Truck0's.
        Run("call GControler missionSearch 0", "enter City0", "call GControler buyCar");
        Assert.Equal(1, Game.idTruck);
        Assert.Equal(1, Game.boughtTruck);
        Assert.Contains("Ad: buyitem\n", log.ToString().Replace("\r", ""));
        Assert.Equal(2000, Game.money);
        Assert.True(Truck.truckContainer.missionTaked);
        Assert.True(Shown("City0"));
        Run("drive 36", "wait 1", "drive 0");
        Assert.Equal(Program.Find("Truck1").transform.position.z, Program.Find("MapCamera").transform.position.z);
        Assert.NotEqual(Program.Find("Truck0").transform.position.z, Program.Find("MapCamera").transform.position.z);
        Assert.False(Shown("TruckPrice"));

        // An owned truck shows price 0, and selecting it costs nothing.
        Run("call Shop ShowTruck 0");
        Assert.Equal("0", Text("TruckPrice"));
        Game.money = 1000;
        // Switching back moves the mission to truck 0. After Low, the switch and Low again, truck
        // 0's torque and Truck1's mass both read 1000.
        Run("call GControler Low", "call GControler buyCar", "call GControler Low");
        Assert.Equal(0, Game.idTruck);
        Assert.Equal(1000, Game.money);
        Assert.True(Truck.truckContainer.missionTaked);
        Assert.False(Program.Find("Truck1").GetComponent<TruckManager>().truckContainer.missionTaked);
        Assert.Equal(1000, Truck.GetComponent<RCCCarControllerV2>().engineTorque);
        Assert.Equal(1000, Program.Find("Truck1").GetComponent<Rigidbody>().mass);
    }
}
