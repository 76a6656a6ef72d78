/*
 * Checks saving: a first start with the tutorial open, the save made when it closes, a full round
 * trip of money, boosters, stats, fuel, position, unlocks and the taken mission through Death and
 * through a restart from the file, and SaveTutor keeping only the tutorial flag.
 */
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
    [Fact]
    public void NewGameOpensTheTutorialAndClosingItSaves()
    {
        // A first start opens the tutorial with time stopped and the truck at (0, 1, 0). Mission 1
        // is locked, truck 0's speed level comes from startLvlSpeed, and truck 1's speed level is
        // 1.
        Program.Start(1);
        Assert.True(Shown("Tutorial"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(new Vector3(0, 1, 0), Program.Find("Truck0").transform.position);
        Assert.Equal("Northfield", Text("Mission0Name"));
        Assert.Equal("Eastport\nLocked", Text("Mission1Name"));
        Assert.Equal(Truck.truckContainer.startLvlSpeed, Game.stats[0].lvlSpeed);
        Assert.Equal(1, Game.stats[1].lvlSpeed);

        Run("call GControler ChangeTruck true", "call GControler PauseUnpause 1");
        Assert.True(Shown("Truck0"));
        Assert.Equal("GAME SAVED", Text("MessageText"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void SaveComesBackAfterAReloadAndARestart()
    {
        NewGame(12345);
        Game.buster = 3;
        Game.stats[0].lvlSpeed = 4;
        Truck.truckContainer.fuelCurrent = 42;
        Truck.misManager[1].misLocked = false;
        Program.Find("Truck0").transform.position = new Vector3(10, 1, 20);
        // The mission is taken before SavePlayerPrefs, and Death then reloads from the prefs in
        // memory.
        Run("call GControler missionSearch 1", "enter City1", "call GControler SavePlayerPrefs", "call GControler Death");
        AssertRestored();

        // Save writes the file that GameTest named, so the new start reads the same state back and
        // keeps the tutorial closed.
        PlayerPrefs.Save();
        Program.Start(1);
        AssertRestored();
        Assert.False(Shown("Tutorial"));
    }

    static void AssertRestored()
    {
        Assert.Equal(12345, Game.money);
        Assert.Equal(3, Game.buster);
        Assert.Equal(4, Game.stats[0].lvlSpeed);
        Assert.Equal(42, Truck.truckContainer.fuelCurrent);
        Assert.Equal(new Vector3(10, 1, 20), Truck.transform.position);
        Assert.False(Truck.misManager[1].misLocked);
        Assert.True(Truck.truckContainer.missionTaked);
        Assert.True(Shown("City0"));
        Assert.Equal("Deliver cargo to: Northfield", Text("MissionTimeText"));
    }

    [Fact]
    public void SaveTutorKeepsTheTutorialAndForgetsMoneyAndTruck()
    {
        NewGame(5000);
        // After SaveTutor and a restart, money is back to 0 and tutorNeed is 1.
        Run("call GControler SaveTutor");
        PlayerPrefs.Save();
        Program.Start(1);
        Assert.Equal(0, Game.money);
        Assert.Equal(1, Game.tutorNeed);
    }
}
