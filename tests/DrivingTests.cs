/*
 * Drives the truck scene through command lines and checks pause, fuel and repair stations, the
 * garage speeding fine, the death window and its exits, rescue, controls, wheel dust, the HUD, the
 * return to the menu and the free-ride ad. Each test starts with NewGame or Program.Start, then
 * mixes Run commands with direct writes to money, fuel, health and transforms, and asserts on
 * scene objects found by name, on PlayerPrefs and on the captured console log. Time only moves
 * through "wait", so each step relies on the state that the steps before it left behind.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class DrivingTests : GameTest
{
    /// <summary>
    /// Looks the truck up through Game.idTruck on every read, so after a truck change it gives the
    /// new truck's controller.
    /// </summary>
    static RCCCarControllerV2 Rcc { get { return Truck.GetComponent<RCCCarControllerV2>(); } }
    static bool Flashing(string name) { return Get<flashBar>(name).needFlash; }

    [Fact]
    public void PauseStopsTimeAndTheTruck()
    {
        NewGame();
        // The speed is set while paused, so the test expects one second to move nothing: z stays
        // at 0 and the rigidbody stays kinematic.
        Run("call GControler PauseUnpause 0", "drive 36", "wait 1");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Truck.GetComponent<Rigidbody>().isKinematic);
        Assert.Null(Rcc.steeringWheelTexture);
        Assert.Equal(0, Truck.transform.position.z);
        // Unpausing brings the steering wheel texture back from Game.steer, and the speed set
        // during the pause then carries the truck past 9 units along z within one second.
        Run("call GControler PauseUnpause 1", "wait 1");
        Assert.Equal(Game.steer, Rcc.steeringWheelTexture);
        Assert.True(Truck.transform.position.z > 9);
    }

    [Fact]
    public void StationsSellFuelAndRepairOnlyBelowTheMaximum()
    {
        NewGame(3000);
        // The tank starts full, so the refuel button stays hidden until fuel drops to 40 and the
        // station is entered again.
        Run("enter FuelStation");
        Assert.False(Shown("BtnRefuel"));
        Truck.truckContainer.fuelCurrent = 40;
        Run("exit FuelStation", "enter FuelStation");
        Assert.True(Shown("BtnRefuel"));
        Assert.True(Shown("StationStop"));
        // Refuelling costs 1000 here (3000 to 2000), and after one second fuel reads 46 to the
        // nearest unit while the fuel bar flashes.
        Run("call GControler reSpawn true", "wait 1");
        Assert.Equal(2000, Game.money);
        Assert.Equal(46, Truck.truckContainer.fuelCurrent, 0);
        Assert.True(Flashing("FuelBar"));
        Truck.truckContainer.currentHealth = 50;
        // Nine more seconds with the other call leave money at 2000, and by then the refuel button
        // is hidden and the bar has stopped flashing.
        Run("call GControler reSpawn false", "wait 9");
        Assert.Equal(2000, Game.money);
        Assert.False(Shown("BtnRefuel"));
        Assert.False(Flashing("FuelBar"));
        Run("exit FuelStation");
        Assert.False(Shown("StationStop"));

        // 1499 starts no repair and health stays at 50, while 1500 raises health to 60 within a
        // second, so 1500 is the lowest amount that works.
        Game.money = 1499;
        Run("enter RepairStation", "call GControler reSpawn false", "wait 1");
        Assert.Equal(50, Truck.truckContainer.currentHealth);
        Game.money = 1500;
        Run("call GControler reSpawn false", "wait 1");
        Assert.Equal(60, Truck.truckContainer.currentHealth, 0);
        Assert.True(Flashing("HealthBar"));
        // Four more seconds hide the repair button.
        Run("wait 4");
        Assert.False(Shown("BtnRepair"));
    }

    [Fact]
    public void GarageFinesTenSecondsAtSixtyOneOrMore()
    {
        NewGame(1000);
        // At 70 for 9.9 seconds there is no fine yet, but the fine bar is above 0.95 and the stop
        // sign flashes.
        Run("enter Garage", "drive 70", "wait 9.9");
        Assert.Equal(1000, Game.money);
        Assert.True(Get<Image>("FineBar").fillAmount > 0.95f);
        Assert.True(Flashing("GarageStop"));
        // Another 0.2 seconds passes ten seconds, so 500 is taken (1000 to 500) and the message
        // shows the amount.
        Run("wait 0.2");
        Assert.Equal(500, Game.money);
        Assert.Equal("Money penalty: \n 500", Text("MessageText"));
        // Dropping to 40 and going back to 70 starts a new count, so another 9.9 seconds at 70
        // leaves money at 500.
        Run("wait 5", "drive 40", "drive 70", "wait 9.9");
        Assert.Equal(500, Game.money);
        Run("drive 0", "exit Garage");
        Assert.False(Shown("GarageStop"));
    }

    [Fact]
    public void DeathWindowAndTheWaysBack()
    {
        NewGame(6000);
        // Entering water opens the death window and sets the time scale to 0.
        Run("enter Water");
        Assert.True(Shown("DeathWindow"));
        Assert.Equal(0, Time.timeScale);
        Truck.truckContainer.fuelCurrent = 3;
        // Starting from 6000, this call leaves 1000, so it costs 5000; it also fills the tank to
        // fuelMax and closes the window.
        Run("call GControler money_pine");
        Assert.Equal(1000, Game.money);
        Assert.Equal(Truck.truckContainer.fuelMax, Truck.truckContainer.fuelCurrent);
        Assert.False(Shown("DeathWindow"));

        // The three tagged cars are kept so the test can check that Replay destroys them.
        GameObject[] cars = GameObject.FindGameObjectsWithTag("car");
        Assert.Equal(3, cars.Length);
        // An empty tank reopens the death window within 0.1 seconds.
        Truck.truckContainer.fuelCurrent = 0;
        Run("wait 0.1");
        Assert.True(Shown("DeathWindow"));
        // With the truck facing 90 degrees, Replay leaves it facing 270, puts it at height 3, sets
        // time back to 1 and makes each old car compare equal to null; three new cars appear 0.1
        // seconds later.
        Truck.transform.rotation = Quaternion.Euler(0, 90, 0);
        Run("call GControler Replay");
        Assert.Equal(270, Truck.transform.eulerAngles.y, 3);
        Assert.False(Shown("DeathWindow"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(3, Truck.transform.position.y);
        Assert.All(cars, car => Assert.True(car == null));
        Run("wait 0.1");
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("car").Length);

        // Zero health opens the window, and the Alpha0 key closes it and sets health back to
        // maxHealth.
        Truck.truckContainer.currentHealth = 0;
        Run("wait 0.1");
        Assert.True(Shown("DeathWindow"));
        Run("key Alpha0", "wait 0.1");
        Assert.False(Shown("DeathWindow"));
        Assert.Equal(Truck.truckContainer.maxHealth, Truck.truckContainer.currentHealth);

        // Death restores the saved 1000 in place of the 5 set afterwards, while loadGame starts
        // over with 0 money and shows the tutorial.
        Run("call GControler SavePlayerPrefs");
        Game.money = 5;
        Run("call GControler Death");
        Assert.Equal(1000, Game.money);
        Assert.False(Shown("Tutorial"));
        Run("call GControler loadGame");
        Assert.Equal(0, Game.money);
        Assert.True(Shown("Tutorial"));
    }

    [Fact]
    public void RescueDropsTheMissionAndPutsTheTruckAtTheSavedPlace()
    {
        // Without NewGame there is no saved place, and Rescue moves the truck to (0, 1, 0).
        Program.Start(1);
        Truck.transform.position = new Vector3(50, 1, 50);
        Run("call GControler Rescue");
        Assert.Equal(new Vector3(0, 1, 0), Truck.transform.position);

        NewGame();
        Truck.transform.position = new Vector3(30, 1, 0);
        // Saved at (30, 1, 0), the truck then takes mission 0 and drives, and Rescue returns it
        // there with speed 0, drops the mission and shows Loading.
        Run("call GControler SavePlayerPrefs", "call GControler missionSearch 0", "enter City0", "drive 36", "call GControler Rescue");
        Assert.Equal(new Vector3(30, 1, 0), Truck.transform.position);
        Assert.Equal(0, Rcc.speed);
        Assert.False(Truck.truckContainer.missionTaked);
        Assert.True(Shown("Loading"));
        // Loading is still shown at 1.9 seconds and hidden at 2.1 seconds.
        Run("wait 1.9");
        Assert.True(Shown("Loading"));
        Run("wait 0.2");
        Assert.False(Shown("Loading"));
    }

    [Fact]
    public void ControlsGearsLightsAndPedals()
    {
        NewGame();
        // Modes 1, 2 and 3 select accelerometer steering, wheel steering and neither, and each
        // mode change logs the key-press sound.
        Run("call GControler ChangeControl 1");
        Assert.True(Rcc.useAccelerometerForSteer);
        Run("call GControler ChangeControl 2");
        Assert.True(Rcc.steeringWheelControl && !Rcc.useAccelerometerForSteer);
        Run("call GControler ChangeControl 3");
        Assert.False(Rcc.steeringWheelControl || Rcc.useAccelerometerForSteer);
        Assert.Contains("Sound PressKey", log.ToString());

        // Low is a toggle: the first call gives maxspeed 15, torque 4000 and mass 800, and the
        // second brings back 60, 1000 and 1000.
        Run("call GControler Low");
        Assert.Equal(15, Rcc.maxspeed);
        Assert.Equal(4000, Rcc.engineTorque);
        Assert.Equal(800, Truck.GetComponent<Rigidbody>().mass);
        Run("call GControler Low");
        Assert.Equal(60, Rcc.maxspeed);
        Assert.Equal(1000, Rcc.engineTorque);
        Assert.Equal(1000, Truck.GetComponent<Rigidbody>().mass);
        // AllWD switches between AWD and RWD on each call.
        Run("call GControler AllWD");
        Assert.Equal(RCCCarControllerV2.WheelType.AWD, Rcc._wheelTypeChoise);
        Run("call GControler AllWD");
        Assert.Equal(RCCCarControllerV2.WheelType.RWD, Rcc._wheelTypeChoise);

        // The lights cycle: after two calls only the third is on, and a third call wraps back to
        // the first.
        Run("call GControler lightChanger", "call GControler lightChanger");
        Assert.Equal(new[] { false, false, true }, Truck.lights.Select(l => l.activeSelf));
        Run("call GControler lightChanger");
        Assert.Equal(new[] { true, false, false }, Truck.lights.Select(l => l.activeSelf));

        // The handbrake lights the truck's stop flares and the stop flare of the hitched trailer,
        // which misManager[0].idCargo selects; releasing it turns both off.
        Run("call GControler missionSearch 0", "enter City0", "press HandbrakePedal 1");
        string trailer = Truck.trailers[Truck.misManager[0].idCargo].name;
        Assert.True(Get<LensFlare>("Truck0StopL").enabled);
        Assert.True(Get<LensFlare>(trailer + "Stop").enabled);
        Run("press HandbrakePedal 0");
        Assert.False(Get<LensFlare>("Truck0StopR").enabled);
        Assert.False(Get<LensFlare>(trailer + "Stop").enabled);

        // After pressing the gas fully and hitting Truck0 with 20, the pedal input reads 0.9.
        Run("press GasPedal 1", "hit Truck0 20");
        Assert.Equal(0.9f, Get<RCCUIController>("GasPedal").input, 3);
    }

    [Fact]
    public void WheelDustShowsOnSnowWhenDrivingForwardFastEnough()
    {
        NewGame();
        // Dust shows at 36 forward, is hidden at 5 and in reverse at -36.
        Run("drive 36");
        Assert.True(Shown("Truck0DustL") && Shown("Truck0DustR"));
        Run("drive 5");
        Assert.False(Shown("Truck0DustL") || Shown("Truck0DustR"));
        Run("drive -36");
        Assert.False(Shown("Truck0DustL"));
        // After 7.5 seconds at 100 the dust stays hidden, and it is still hidden at 36 one second
        // later.
        Run("drive 100", "wait 7.5");
        Assert.False(Shown("Truck0DustL"));
        Run("drive 36", "wait 1");
        Assert.False(Shown("Truck0DustL"));
    }

    [Fact]
    public void HudFollowsTheTruckEachFrame()
    {
        NewGame(1234);
        // Health 25 and fuel 50 show as bars of 0.25 and 0.5 after one 0.1-second frame step.
        Truck.truckContainer.currentHealth = 25;
        Truck.truckContainer.fuelCurrent = 50;
        Run("wait 0.1");
        Assert.Equal("1234", Text("MoneyText"));
        Assert.Equal("1", Text("LevelText"));
        Assert.Equal("Salary: 1000", Text("Mission0Salary"));
        Assert.Equal("Max Speed: 60", Text("InfoSpeed"));
        Assert.Equal(0.25f, Get<Image>("HealthBar").fillAmount);
        Assert.Equal(0.5f, Get<Image>("FuelBar").fillAmount);
        Assert.True(Get<Button>("BtnTrucks").interactable);

        // With mission 1 taken, the HUD shows 2000 and the cargo bar, and the truck, upgrade and
        // shop buttons are disabled.
        Run("call GControler missionSearch 1", "enter City1");
        Assert.Equal("Money: 2000", Text("MissionMoneyText"));
        Assert.True(Shown("CargoBar"));
        Assert.False(Get<Button>("BtnTrucks").interactable || Get<Button>("BtnUpgrades").interactable || Get<Button>("BtnShop").interactable);
    }

    [Fact]
    public void BackToTheMenuSavesAndKeepsTheFreeRideTimer()
    {
        NewGame(700);
        // Leaving for the menu after 20 seconds loads scene 0 and saves money as 700; back in the
        // driving scene the free-ride timer reads 100.
        Run("wait 20", "call GControler LoadMenu");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(700, PlayerPrefs.GetInt("money"));
        Run("call SceneSwaper NextScene");
        Assert.Equal(100, Truck.adstimer, 0);
    }

    [Fact]
    public void FreeRideAdEveryTwoMinutesWithoutAMissionAndKeyPErasesTheSave()
    {
        NewGame();
        // The first free-ride ad is not logged at 119.9 seconds and is logged by 120.1.
        Run("wait 119.9");
        Assert.DoesNotContain("Ad: freeRide", log.ToString());
        Run("wait 0.2");
        Assert.Contains("Ad: freeRide", log.ToString());
        Run("call GControler missionSearch 0", "enter City0", "wait 121");
        // Splitting on a text that occurs once gives two parts, so while a mission is active the
        // 121 seconds add no second ad.
        Assert.Equal(2, log.ToString().Split("Ad: freeRide").Length);

        Assert.True(PlayerPrefs.HasKey("money"));
        // The P key deletes the saved money key.
        Run("key P");
        Assert.False(PlayerPrefs.HasKey("money"));
    }
}
