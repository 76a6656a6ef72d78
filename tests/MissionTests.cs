/*
 * Checks missions: choosing one, the random mission, picking up a trailer, delivery and its
 * payment, failure by timeout or by cargo damage, dropping a mission, and the radar. Tests choose
 * with missionSearch, enter and exit the city triggers, and read the trailers, arrow, texts, money
 * and map marks of the current truck.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests : GameTest
{
    /// <summary>
    /// Find returns the transform of an object named in the scene, for the positions and directions
    /// PointsAt compares.
    /// </summary>
    static Transform Find(string name) { return Program.Find(name).transform; }

    static bool PointsAt(string arrow, string target)
    {
        Vector3 to = (Find(target).position - Find(arrow).position).normalized;
        // A dot product above 0.999 between two unit vectors means an angle under about 2.56
        // degrees, since acos(0.999) is about 0.0447 radians.
        return Vector3.Dot(Find(arrow).forward, to) > 0.999f;
    }

    [Fact]
    public void ChosenMissionShowsItsPickupAndTheArrowPointsAtIt()
    {
        NewGame();
        // Mission 0 shows City0 with exactly one active cargo, points the arrow at it and shows no
        // timer; mission 2 hides City0, points at City2 and shows 01:30.
        Run("call GControler missionSearch 0");
        Assert.True(Shown("City0"));
        Assert.Single(Get<missionGiverCargo>("City0").cargos, cargo => cargo.activeSelf);
        Assert.True(PointsAt("Arrow0", "City0"));
        Assert.False(Shown("MissionTime"));

        Run("call GControler missionSearch 2");
        Assert.False(Shown("City0"));
        Assert.True(PointsAt("Arrow0", "City2"));
        Assert.Equal("Mission time: 01:30", Text("MissionTimeText"));
    }

    [Fact]
    public void RandomMissionIsFarAwayAndRepeatsItsHintOnlyWhenThePanelIsClosed()
    {
        NewGame();
        // The panel is closed first because the hint only comes back while the panel is closed.
        // The pickup must be at least 2000 units from the truck and differ from finishCity.
        Run("call MessagePanel SetActive false", "call GControler missionSearch 666");
        int pickup = Game.MisNumber;
        Assert.True(Vector3.Distance(Truck.transform.position, Truck.misCube[pickup].position) >= 2000);
        Assert.NotEqual(pickup, Truck.finishCity);
        string hint = "Deliver cargo from\n" + Truck.misManager[pickup].nameMission + " to " + Truck.misManager[Truck.finishCity].nameMission;
        Assert.Equal(hint, Text("MessageText"));

        // With the panel open, a second random search writes no text; after closing it the same
        // hint comes back and MisNumber is unchanged.
        Get<UnityEngine.UI.Text>("MessageText").text = "";
        Run("call GControler missionSearch 666");
        Assert.Equal("", Text("MessageText"));
        Run("call MessagePanel SetActive false", "call GControler missionSearch 666");
        Assert.Equal(hint, Text("MessageText"));
        Assert.Equal(pickup, Game.MisNumber);
    }

    [Fact]
    public void PickupHitchesATrailerAndTurnsTheArrowToTheDestination()
    {
        NewGame();
        Run("call GControler missionSearch 666");
        int pickup = Game.MisNumber, destination = Truck.finishCity;
        // Entering the pickup takes the mission, shows the trailer that idCargo selects, hides
        // every cargo at the pickup, and turns the arrow and a map mark to the destination.
        Run("enter City" + pickup);
        Assert.True(Truck.truckContainer.missionTaked);
        Assert.True(Truck.trailers[Truck.misManager[pickup].idCargo].activeSelf);
        Assert.DoesNotContain(Get<missionGiverCargo>("City" + pickup).cargos, cargo => cargo.activeSelf);
        Assert.True(Shown("City" + destination));
        Assert.True(PointsAt("Arrow0", "City" + destination));
        Assert.Contains(Map.Instance.objectsOnTheMap, mark => mark.WorldGO.name == "City" + destination);
    }

    [Fact]
    public void DeliveryPaysUnlocksTheNextMissionAndSaves()
    {
        NewGame();
        // For mission 0 the pickup and the destination are both City0, so leaving and entering
        // again delivers the cargo.
        Run("call GControler missionSearch 0", "enter City0", "exit City0");
        Assert.Equal("Deliver cargo to: Northfield", Text("MissionTimeText"));
        Run("enter City0");
        // Delivery pays 1000, gives 100 XP, unlocks mission 1 on every truck, hides the trailers
        // and City0, logs ad, event and sound in that order, and saves the money.
        Assert.Equal(1000, Game.money);
        Assert.Equal(100, Truck.truckContainer.xpCurrent);
        Assert.All(Game.truckChanger, truck => Assert.False(truck.GetComponent<TruckManager>().misManager[1].misLocked));
        Assert.All(Truck.trailers, trailer => Assert.False(trailer.activeSelf));
        Assert.False(Shown("City0"));
        Assert.Contains("Ad: win\nEvent: Win Level 0\nSound Win", log.ToString().Replace("\r", ""));
        Assert.Equal(1000, PlayerPrefs.GetInt("money"));

        Run("call GControler missionSearch 666");
        string pickup = "City" + Game.MisNumber;
        // After a delivery, a random pickup entered, left and entered again keeps the mission and
        // pays nothing.
        Run("enter " + pickup, "exit " + pickup, "enter " + pickup);
        Assert.True(Truck.truckContainer.missionTaked);
        Assert.Equal(1000, Game.money);
    }

    [Fact]
    public void TimedMissionThatRunsOutFails()
    {
        NewGame();
        // Mission 1 is still active at 119 seconds and fails by 121, with the failure message,
        // window, ad and sound.
        Run("call GControler missionSearch 1", "enter City1", "wait 119");
        Assert.True(Truck.truckContainer.missionTaked);
        Run("wait 2");
        Assert.False(Truck.truckContainer.missionTaked);
        Assert.Equal("MISSION FAILED", Text("MessageText"));
        Assert.True(Shown("MissionFailedWindow"));
        Assert.Contains("Ad: lose", log.ToString());
        Assert.Contains("Sound Loss", log.ToString());
    }

    [Fact]
    public void CargoLosesHpByImpactOrByComplexityAndFailsAtZero()
    {
        NewGame();
        Run("call GControler missionSearch 2", "enter City2");
        string trailer = Truck.trailers[Truck.misManager[2].idCargo].name;
        // A hit of 3 leaves the cargo bar at 0.97, and one of 20 then leaves 72 HP. The mission
        // survives two more hits of 20 and fails on the next one.
        Run("hit " + trailer + " 3");
        Assert.Equal(0.97f, Get<UnityEngine.UI.Image>("CargoBar").fillAmount, 3);
        Run("hit " + trailer + " 20");
        Assert.Equal(72, Get<CargoManager>(trailer).currentHP);
        Run("hit " + trailer + " 20", "hit " + trailer + " 20");
        Assert.True(Truck.truckContainer.missionTaked);
        Run("hit " + trailer + " 20");
        Assert.False(Truck.truckContainer.missionTaked);
        Assert.Equal("MISSION FAILED", Text("MessageText"));
    }

    [Fact]
    public void DroppingAMissionCosts2000()
    {
        NewGame(1999);
        // 1999 is not enough to drop the mission. 2000 drops it, leaves 0 and hides the arrow and
        // City0.
        Run("call GControler missionSearch 0", "enter City0", "call GControler dismis");
        Assert.True(Truck.truckContainer.missionTaked);
        Game.money = 2000;
        Run("call GControler dismis");
        Assert.Equal(0, Game.money);
        Assert.False(Truck.truckContainer.missionTaked);
        Assert.False(Shown("Arrow0"));
        Assert.False(Shown("City0"));
    }

    [Fact]
    public void RadarMovesAgainstTheTruckAndPinsFarMarksToItsRim()
    {
        NewGame();
        Run("call GControler missionSearch 0");
        Map map = Map.Instance;
        // A mark's radar position is the background offset plus the mark's own anchored position,
        // so City0 starts at (0, 250).
        Vector2 Mark(string city) { return map.BackGround.anchoredPosition + map.objectsOnTheMap.Single(m => m.WorldGO.name == city).MapTr.anchoredPosition; }
        Assert.Equal(new Vector2(0, 250), Mark("City0"));

        Truck.transform.rotation = Quaternion.Euler(0, 90, 0);
        // Facing 90 degrees and driving moves the background by minus the truck's x and turns the
        // player mark to 270, and City0 moves with the background.
        Run("drive 36", "wait 1", "drive 0");
        Assert.Equal(-Truck.transform.position.x, map.BackGround.anchoredPosition.x, 3);
        Assert.Equal(270, map.PlayersMark.eulerAngles.z, 1);
        Assert.Equal(new Vector2(-Truck.transform.position.x, 250).x, Mark("City0").x, 3);

        Run("call GControler missionSearch 1");
        // Mission 1 puts its mark exactly 1000 from the centre, on the rim, and removes City0 from
        // the map.
        Assert.Equal(1000, Mark("City1").magnitude, 1);
        Assert.DoesNotContain(map.objectsOnTheMap, m => m.WorldGO.name == "City0");
    }
}
