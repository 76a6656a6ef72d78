/*
 * Builds the two scenes in code as trees of named objects. Menu and Driving each create their
 * objects and fill script fields, and Program registers them in that order as scenes 0 and 1.
 * Small helpers make an object (optionally parented and inactive), add a component, place it, set
 * a field by reflection, or make a named asset. Driving first creates GControler and the world:
 * ground, service zones, traffic, radar and four mission points. Then it builds one Canvas of HUD
 * and windows, and finally two trucks that all point at those same shared UI objects.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: the build's two scenes, 0 the menu and 1 the driving scene, built as the
/// editor would hold them. Art and sounds are blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>The cloud book that the menu's TestAds reads.</summary>
    public static string bookId = "characters";

    /// <summary>
    /// Parenting comes before SetActive, and activeInHierarchy also depends on the parents. A child
    /// left active under an inactive window therefore stays hidden until the window opens.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Each call makes a new object of that name, so every Text, Image and Button has its own name
    /// for Program.Find and Program.Screen.
    /// </summary>
    static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component, new()
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// Sets the world position and returns the same object so calls can be chained.
    /// </summary>
    static GameObject At(GameObject go, float x, float y, float z)
    {
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    /// <summary>Sets a field as the inspector does, private ones too.</summary>
    static void Set(object target, string field, object value)
    {
        // If the type lacks the field name, GetField returns null and SetValue then throws, so
        // each name passed here must match the script's field exactly.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    static T Asset<T>(string name) where T : Object, new()
    {
        return new T { name = name };
    }

    /// <summary>
    /// Each zone is a trigger on its own root object, tagged and placed at y 0. Size sets both
    /// horizontal sides, and the height is fixed at 10.
    /// </summary>
    static Collider Zone(string name, string tag, float x, float z, float size, bool active = true)
    {
        GameObject go = At(Obj(name, null, active), x, 0, z);
        go.tag = tag;
        Collider c = go.AddComponent<Collider>();
        c.isTrigger = true;
        c.size = new Vector3(size, 10, size);
        return c;
    }

    static SoundMng Sounds()
    {
        SoundMng sound = Add<SoundMng>("SoundMng");
        sound.audioSource = sound.gameObject.AddComponent<AudioSource>();
        // Field names are built as sound plus the clip name, for example soundBuy, so each entry
        // here must match a SoundMng field.
        foreach (string clip in new[] { "PressKey", "Buy", "Win", "Loss" })
            Set(sound, "sound" + clip, Asset<AudioClip>(clip));
        return sound;
    }

    /// <summary>
    /// The loading panel starts inactive under the canvas, while the loading text is active from
    /// the start.
    /// </summary>
    public static void Menu()
    {
        Sounds();
        Add<SceneSwaper>("SceneSwaper");
        Add<AdsCounter>("AdsCounter");
        // The cloud object lists bookId, and TestAds gets the same bookId below, so TestAds asks
        // for the book that was loaded.
        Add<LANRIDORCloud>("Cloud").books = new[] { bookId };
        Transform canvas = Obj("Canvas").transform;
        GameObject panel = Obj("LoadingPanel", canvas, false);
        Text text = Add<Text>("LoadingText", canvas);
        TestAds ads = Add<TestAds>("TestAds");
        Set(ads, "loadingPanel", panel);
        Set(ads, "charText", text);
        Set(ads, "bookId", bookId);
    }

    /// <summary>
    /// These three arrays run in parallel by city index. City c sits at cityPositions[c] with
    /// complexities[c], so all three need the same length, here 4.
    /// </summary>
    static readonly string[] cities = { "Northfield", "Eastport", "Southvale", "Westbrook" };
    static readonly Vector3[] cityPositions = { new Vector3(0, 0, 250), new Vector3(2500, 0, 0), new Vector3(0, 0, 2600), new Vector3(-2500, 0, 2500) };
    static readonly TruckManager.MissionComplexity[] complexities = { TruckManager.MissionComplexity.Easy, TruckManager.MissionComplexity.Medium, TruckManager.MissionComplexity.Hard, TruckManager.MissionComplexity.Medium };

    public static void Driving()
    {
        GControler gc = Add<GControler>("GControler");
        Sounds();
        Add<AdsCounter>("AdsCounter");
        Add<SceneSwaper>("SceneSwaper");
        // Start point at (0, 1, 0), one unit above the origin.
        Set(gc, "startPosition", At(Obj("StartPosition"), 0, 1, 0).transform);
        gc.steer = Asset<Texture2D>("SteeringWheel");
        gc.trCam = Add<RCCCarCamera>("RCCCamera");
        gc.priceUpgrade = 100;
        gc.priceBuster = 50;
        // Two default entries, as many as the trucks built below.
        gc.stats = new GControler.lvlsStats[2];

        // The ground: snow around the start, plain ground under it everywhere else.
        Collider plain = At(Obj("Ground"), 0, -1.5f, 0).AddComponent<Collider>();
        // The plain box is 20000 wide at y -1.5. The snow box is 400 wide at y -0.5, higher, so it
        // lies over the plain one around the start.
        plain.size = new Vector3(20000, 1, 20000);
        Collider snow = At(Obj("SnowGround"), 0, -0.5f, 0).AddComponent<Collider>();
        snow.size = new Vector3(400, 1, 400);
        // Resources.Load with as gives null when nothing of that name loads or the asset is not a
        // PhysicMaterial.
        snow.sharedMaterial = Resources.Load("RCCSnowPhysics") as PhysicMaterial;
        // Fuel sits 60 units east of the start, repair 60 west, the garage 100 south, and the
        // water at (150, 150).
        Zone("FuelStation", "fuel", 60, 0, 20);
        Zone("RepairStation", "repair", -60, 0, 20);
        Zone("Garage", "garage", 0, -100, 30);
        Zone("Water", "Water", 150, 150, 40);

        // Traffic.
        GameObject carPrefab = Engine.Prefab(Obj("TrafficCar"));
        // The Car and Collider are added to the prefab, so each copy the spawner makes carries
        // them.
        carPrefab.AddComponent<Car>();
        carPrefab.AddComponent<Collider>();
        // CarSpawner's default countBot of 3 means its first three Updates each place one car at
        // (1000, 0, -1000), far from the start.
        CarSpawner spawner = At(Obj("TrafficSpawner"), 1000, 0, -1000).AddComponent<CarSpawner>();
        spawner.carPrefab = carPrefab;

        // The radar: a prefab that GControler makes its copy of, and the map camera.
        GameObject radar = Engine.Prefab(Obj("Radar"));
        Map map = radar.AddComponent<Map>();
        map.Kx = map.Ky = 1;
        // The squared radius must agree with CircleRadarRadius: 1000 * 1000 = 1000000.
        map.RadarSqrRadius = 1000 * 1000;
        map.CircleRadarRadius = 1000;
        map.BackGround = Obj("RadarBackground", radar.transform).AddComponent<RectTransform>();
        map.PlayersMark = Obj("RadarPlayer", radar.transform).AddComponent<RectTransform>();
        // Each radar mark is copied from this prefab, which needs a RectTransform and an Image.
        map.objOnMap = Engine.Prefab(Obj("RadarMark"));
        map.objOnMap.AddComponent<RectTransform>();
        map.objOnMap.AddComponent<Image>();
        // The list starts empty. Mission points add themselves through Map.Instance when enabled,
        // and every point below starts inactive.
        map.objectsOnTheMap = new List<Map.ObjectOnTheMap>();
        gc.map = radar;
        // CameraMap.Start reads truckChanger[idTruck], so it relies on the trucks built later in
        // this method.
        Add<Camera>("MapCamera").gameObject.AddComponent<CameraMap>();

        // The mission points.
        var misCube = new Transform[cities.Length];
        Sprite mark = Asset<Sprite>("CityMark");
        for (int c = 0; c < cities.Length; c++)
        {
            // Mission points are inactive zones tagged missionTaker. cityId equals the point's
            // index in misCube.
            Collider point = Zone("City" + c, "missionTaker", cityPositions[c].x, cityPositions[c].z, 20, false);
            point.gameObject.AddComponent<CityInfo>().cityId = c;
            missionGiverCargo giver = point.gameObject.AddComponent<missionGiverCargo>();
            // Four inactive cargo children per city. missionGiverCargo hands out a mission only
            // while one of them is active.
            giver.cargos = new GameObject[4];
            for (int k = 0; k < 4; k++)
                giver.cargos[k] = Obj("City" + c + "Cargo" + k, point.transform, false);
            // Every mission point uses the same radar mark sprite.
            Set(giver, "markOnMap", mark);
            misCube[c] = point.transform;
        }

        // The HUD and its windows.
        Transform canvas = Obj("Canvas").transform;
        // The canvas must be named Canvas for Program.Screen, and HUD, as its direct child,
        // becomes a [HUD] heading there.
        Transform hud = Obj("HUD", canvas).transform;
        // One TextManager and one ImageContainer are made and given to both trucks below, so both
        // write to the same HUD texts and bars.
        var texts = new TruckManager.TextManager
        {
            missionText = Add<Text>("CargoText", hud),
            moneyForMissionText = Add<Text>("MissionMoneyText", hud),
            xpForMissionText = Add<Text>("MissionXpText", hud),
            truckNameText = Add<Text>("TruckNameText", hud),
            levelText = Add<Text>("LevelText", hud),
            moneyCurrentText = Add<Text>("MoneyText", hud),
        };
        var images = new TruckManager.ImageContainer
        {
            healthBar = Add<Image>("HealthBar", hud),
            fuelBar = Add<Image>("FuelBar", hud),
            xpBar = Add<Image>("XpBar", hud),
            btnMissOnMain = Add<Button>("BtnMissions", hud),
            btnShopOnMain = Add<Button>("BtnShop", hud),
            btnRescueOnMain = Add<Button>("BtnRescue", hud),
        };
        // flashBar makes these two bars blink, and Screen shows that as (blink).
        images.healthBar.gameObject.AddComponent<flashBar>();
        images.fuelBar.gameObject.AddComponent<flashBar>();
        GameObject cargoPanel = Obj("CargoPanel", hud, false);
        images.cargoHealthBar = Add<Image>("CargoBar", cargoPanel.transform);
        // The booster counter starts inactive. Its OnEnable reads GControler.Instance.buster, so
        // it needs GControler.Instance set by the time it opens.
        texts.busterContainer = Add<BusterContainer>("Boosters", hud, false);
        Set(texts.busterContainer, "txtNum", Add<Text>("BoostersCount", texts.busterContainer.transform));
        Set(texts.busterContainer, "useEffect", Add<ParticleSystem>("BoosterEffect", texts.busterContainer.transform));
        texts.barMissionTime = Add<BarMissionTime>("MissionTime", hud, false);
        Set(texts.barMissionTime, "txtMissionTime", Add<Text>("MissionTimeText", texts.barMissionTime.transform));
        // Row m holds mission m's name, salary and xp texts, and each row is passed into the
        // matching MissionManager below.
        var missionTexts = new Text[cities.Length, 3];
        for (int m = 0; m < cities.Length; m++)
        {
            Transform button = Add<Button>("Mission" + m, hud).transform;
            missionTexts[m, 0] = Add<Text>("Mission" + m + "Name", button);
            missionTexts[m, 1] = Add<Text>("Mission" + m + "Salary", button);
            missionTexts[m, 2] = Add<Text>("Mission" + m + "Xp", button);
        }
        // This inactive blinking image becomes each truck's stopSignal.
        GameObject garageStop = Obj("GarageStop", hud, false);
        garageStop.AddComponent<Image>();
        garageStop.AddComponent<flashBar>();
        Image fineBar = Add<Image>("FineBar", hud);
        GameObject btnRefuel = Add<Button>("BtnRefuel", hud, false).gameObject;
        GameObject btnRepair = Add<Button>("BtnRepair", hud, false).gameObject;
        GameObject stationStop = Add<Image>("StationStop", hud, false).gameObject;
        gc.btnLow = Add<Button>("BtnLow", hud).gameObject;
        // These pedals are the objects that the press command drives, for example press GasPedal
        // 1.
        RCCUIController gas = Add<RCCUIController>("GasPedal", hud);
        RCCUIController brake = Add<RCCUIController>("BrakePedal", hud);
        RCCUIController handBrake = Add<RCCUIController>("HandbrakePedal", hud);

        // Stat order matters: bars[0] through bars[5] are assigned to the speed, maneuverability,
        // acceleration, braking, health and fuel fields below, in this order.
        Transform upgrades = Obj("UpgradeWindow", canvas, false).transform;
        images.btnShop2 = Add<Button>("BtnUpgrades", upgrades);
        var bars = new BarUpgrade[6];
        string[] stats = { "Speed", "Maneuverability", "Acceleration", "Braking", "Health", "Fuel" };
        for (int s = 0; s < stats.Length; s++)
        {
            bars[s] = Add<BarUpgrade>("Upgrade" + stats[s], upgrades);
            bars[s].btn = Add<Button>("BtnUpgrade" + stats[s], bars[s].transform);
            // BarUpgrade fills this image to level / 10.
            Set(bars[s], "bar", Add<Image>("Upgrade" + stats[s] + "Bar", bars[s].transform));
        }
        gc.speedUpgradeBar = bars[0];
        gc.maneuverabilityUpgradeBar = bars[1];
        gc.accelerationUpgradeBar = bars[2];
        gc.brakeUpgradeBar = bars[3];
        gc.healthUpgradeBar = bars[4];
        gc.fuelUpgradeBar = bars[5];
        texts.countSpeed = Add<Text>("PriceSpeed", upgrades);
        texts.countManeuverability = Add<Text>("PriceManeuverability", upgrades);
        texts.countAccel = Add<Text>("PriceAcceleration", upgrades);
        texts.countBraking = Add<Text>("PriceBraking", upgrades);
        texts.countHealth = Add<Text>("PriceHealth", upgrades);
        texts.countFuel = Add<Text>("PriceFuel", upgrades);
        texts.infoSpeed = Add<Text>("InfoSpeed", upgrades);
        texts.infoManeuverability = Add<Text>("InfoManeuverability", upgrades);
        texts.infoAccel = Add<Text>("InfoAcceleration", upgrades);
        texts.infoBraking = Add<Text>("InfoBraking", upgrades);
        texts.infoHealth = Add<Text>("InfoHealth", upgrades);
        texts.infoFuel = Add<Text>("InfoFuel", upgrades);
        texts.busterTxtInShop = Add<Text>("ShopBoostersCount", upgrades);

        Transform shopWindow = Obj("ShopWindow", canvas, false).transform;
        images.btnShop = Add<Button>("BtnTrucks", shopWindow);
        truckShopManager shop = Add<truckShopManager>("Shop", shopWindow);
        // Entry 0 keeps the default Price of 0, and entry 1 costs 10000. The shop enables buying
        // only while money is at least the price.
        shop.truckShop = new truckShopManager.TruckShop[2];
        shop.truckShop[1].Price = 10000;
        shop.btnBuySelect = Add<Button>("BtnBuySelect", shopWindow);
        shop.Price = Add<Text>("TruckPrice", shopWindow);
        Set(shop, "nameTruck", Add<Text>("ShopTruckName", shopWindow));
        gc.trShop = shop;

        gc.tutor = Obj("Tutorial", canvas, false);
        GameObject death = Obj("DeathWindow", canvas, false);
        GameObject loading = Obj("Loading", canvas, false);
        // The timer starts at 0 here, so unless something sets it, the first Update after the
        // object is shown drops it below 0 and hides the object.
        loading.AddComponent<loadingTimer>();
        gc.loading = loading;
        gc.failText = Add<Text>("MessageText", Obj("MessagePanel", canvas, false).transform);
        // missFailed sits on the HUD, and its window starts inactive until failed is set.
        gc.mf = Add<missFailed>("MissionFailed", hud);
        Set(gc.mf, "window", Obj("MissionFailedWindow", canvas, false));

        // The trucks: only truck idTruck is active.
        gc.truckChanger = new GameObject[2];
        // One arrow per truck, indexed by truck number like truckChanger.
        gc.missionArrow = new GameObject[2];
        for (int t = 0; t < 2; t++)
        {
            string n = "Truck" + t;
            // A truck is active only when its index equals gc.idTruck as it stands at this point.
            GameObject truck = Obj(n, null, t == gc.idTruck);
            truck.AddComponent<Rigidbody>().mass = 1000;
            truck.AddComponent<Collider>().size = new Vector3(3, 3, 8);
            RCCCarControllerV2 rcc = truck.AddComponent<RCCCarControllerV2>();
            TruckManager tm = truck.AddComponent<TruckManager>();
            tm.nameTruck = t == 0 ? "Hauler" : "Titan";
            // Truck 0 starts at speed 60, acceleration 1000, health and fuel 100, and upgrade
            // levels 0. Truck 1 starts at 80, 1500, 150 and levels 1.
            tm.truckContainer = new TruckManager.TruckInfo
            {
                startSpeed = 60 + 20 * t, startManeuverability = 20, startAcceleration = 1000 + 500 * t, startBraking = 500,
                startHealth = 100 + 50 * t, startFuel = 100 + 50 * t,
                startLvlSpeed = t, startLvlManeuverability = t, startLvlAcceleration = t, startLvlBraking = t,
                level = 1, xpMax = 1000, idTruck = t,
            };
            tm.textConteiner = texts;
            tm.imageConteiner = images;
            // One mission per city, with id m and the city's name. Xp is 100 * (m + 1), from 100
            // for the first city to 400 for the fourth.
            tm.misManager = new TruckManager.MissionManager[cities.Length];
            for (int m = 0; m < cities.Length; m++)
                tm.misManager[m] = new TruckManager.MissionManager
                {
                    nameMission = cities[m], missionComplexity = complexities[m], id = m,
                    moneyForMission = new[] { 1000, 2000, 3000 }, timeForMission = new[] { 0f, 120f, 90f }, xpForMission = 100 * (m + 1),
                    nameMissionTEXT = missionTexts[m, 0], moneyForMissionTEXT = missionTexts[m, 1], xpForMissionTEXT = missionTexts[m, 2],
                };
            // Four inactive trailers per truck, each placed at (0, 1, -10) with one stop flare of
            // its own.
            tm.trailers = new GameObject[4];
            for (int k = 0; k < 4; k++)
            {
                GameObject trailer = At(Obj(n + "Trailer" + k, truck.transform, false), 0, 1, -10);
                trailer.AddComponent<Rigidbody>();
                trailer.AddComponent<Collider>().size = new Vector3(3, 3, 10);
                CargoManager cargo = trailer.AddComponent<CargoManager>();
                cargo.MaxHp = 100;
                cargo.damageForLoss = new[] { 10, 5, 4 };
                Set(cargo, "stopSignals", new[] { Add<LensFlare>(n + "Trailer" + k + "Stop", trailer.transform) });
                tm.trailers[k] = trailer;
            }
            tm.lights = new GameObject[3];
            // Only Light0 starts active.
            for (int l = 0; l < 3; l++)
                tm.lights[l] = Obj(n + "Light" + l, truck.transform, l == 0);
            // Screen lists these flares only while they are enabled.
            Set(tm, "stopSignals", new[] { Add<LensFlare>(n + "StopL", truck.transform), Add<LensFlare>(n + "StopR", truck.transform) });
            Set(tm, "wheelDustL", new[] { Add<ParticleSystem>(n + "DustL", truck.transform, false) });
            Set(tm, "wheelDustR", new[] { Add<ParticleSystem>(n + "DustR", truck.transform, false) });
            // Rear wheels sit at x -1 and 1, z -3. Screen leaves them out of what it lists.
            rcc.RearLeftWheelCollider = At(Add<WheelCollider>(n + "WheelRL", truck.transform).gameObject, -1, 0.5f, -3).GetComponent<WheelCollider>();
            rcc.RearRightWheelCollider = At(Add<WheelCollider>(n + "WheelRR", truck.transform).gameObject, 1, 0.5f, -3).GetComponent<WheelCollider>();
            tm.cam = Add<Camera>(n + "Camera", truck.transform);
            // The arrow starts hidden, 5 units up. Screen prints its heading while it is shown.
            gc.missionArrow[t] = At(Add<Arrow>("Arrow" + t, truck.transform, false).gameObject, 0, 5, 0);
            // Pedals, shop, windows, buttons and mission points are the same objects for both
            // trucks.
            tm.gas = gas.gameObject;
            tm.brake = brake.gameObject;
            tm.handBrake = handBrake;
            tm.stopSignal = garageStop;
            tm.fineFulles = fineBar;
            tm.misCube = misCube;
            tm.shop = shop;
            tm.GameManager = gc;
            tm.deathWindow = death;
            tm.btnRefuels = btnRefuel;
            tm.btnRepair = btnRepair;
            tm.stop = stationStop;
            gc.truckChanger[t] = truck;
        }
        // manag is taken from the truck that is active when the scene is built.
        gc.manag = gc.truckChanger[gc.idTruck].GetComponent<TruckManager>();
    }
}
