/*
 * Runs the driving scene around one player truck chosen from truckChanger by idTruck. On Awake it
 * rebuilds progress from PlayerPrefs: money, upgrade levels, mission locks, pose, fuel and health.
 * After that, UI button handlers act on the current truck's TruckManager, RCCCarControllerV2 and
 * Rigidbody. The stats, missionArrow and shop arrays are indexed in step with truckChanger.
 * SavePlayerPrefs writes the same keys that LoadPlayerPrefs reads, so key names must match on both
 * sides. Every assignment to money refreshes the upgrade buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class GControler : MonoBehaviour
{
    /// <summary>
    /// Cache for Instance; it is never assigned elsewhere here, so the first Instance read fills it
    /// with a scene search.
    /// </summary>
    private static GControler _instance;

    /// <summary>
    /// Pose used when no position has been saved; Rescue also falls back to it key by key.
    /// </summary>
    [SerializeField] private Transform startPosition;
    public Texture2D steer;
    bool isPlay;
    public bool isNewPoint;

    /// <summary>
    /// Every truck must carry TruckManager, Rigidbody and RCCCarControllerV2, because methods here
    /// fetch them without null checks. buyCar treats trShop.truckShop[i] as the shop entry for
    /// truckChanger[i].
    /// </summary>
    public GameObject[] truckChanger;
    public RCCCarCamera trCam;
    /// <summary>
    /// Its inspector value serves as the default when no "idTruck" key exists.
    /// </summary>
    public int idTruck;
    public truckShopManager trShop;

    /// <summary>
    /// Write through the money property rather than this field, so the upgrade buttons stay in
    /// sync.
    /// </summary>
    private int _money;

    /// <summary>
    /// priceUpgrade is only the threshold that enables the upgrade buttons; priceBuster is what
    /// BuyBuster charges.
    /// </summary>
    public int buster, priceUpgrade = 100, priceBuster = 50;

    public TruckManager manag;
    public int MisNumber;
    public bool isADS, isShopAds;
    public float timer;

    public int countUpgrAds;
    public bool isAllAds;
    private float timerAds;

    /// <summary>
    /// Toggled by Low and AllWD. Neither is saved, so both start off after a scene load.
    /// </summary>
    private bool OnLow;
    private bool On4WD;
    /// <summary>
    /// Count of paid purchases. LoadPlayerPrefs zeroes shop prices for entries 0 through this
    /// value.
    /// </summary>
    public int boughtTruck;

    public PositionLoc posContainer;

    /// <summary>
    /// One entry per truck, indexed like truckChanger. It must be at least as long as truckChanger,
    /// since the load and save loops index it by truck.
    /// </summary>
    public lvlsStats[] stats;
    [System.Serializable]
    public struct lvlsStats
    {
        public int lvlHealth;
        public int lvlFuel;
        public int lvlSpeed;
        public int lvlManeuverability;
        public int lvlAcceleration;
        public int lvlBraking;
    }

    [Header("Upgrade Bars")]
    public BarUpgrade speedUpgradeBar;
    public BarUpgrade maneuverabilityUpgradeBar;
    public BarUpgrade accelerationUpgradeBar;
    public BarUpgrade brakeUpgradeBar;
    public BarUpgrade healthUpgradeBar;
    public BarUpgrade fuelUpgradeBar;

    //tutor
    [Space(10)]
    public int tutorNeed;
    public GameObject tutor;
    public GameObject map;
    public GameObject susla;
    private int missidRemember;
    public GameObject btnLow;
    public missFailed mf;
    public GameObject[] missionArrow;

    public GameObject loading;
    public Text failText;

    public struct PositionLoc
    {
        public Vector3 posTruck;
        public Vector3 rotTruck;
    }

    /// <summary>
    /// Rigidbody mass captured when Low mode switches on and restored when it switches off.
    /// </summary>
    float memoryMass;

    public static GControler Instance
    {
        get
        {
            if (_instance == null)
            {
                // FindObjectOfType returns null if no GControler is in the scene, so Instance can
                // still be null.
                _instance = FindObjectOfType<GControler>();
            }
            return _instance;
        }
    }

    public int money
    {
        get
        {
            return _money;
        }
        set
        {
            _money = value;
            // LoadPlayerPrefs sets money before anything else, so the four upgrade bars must
            // already be assigned when Awake runs.
            UpdateUpgradeBtns();
        }
    }

    private void Awake()
    {
        Instantiate(map);
        // Time.timeScale is global and survives scene loads, so a scene left paused by
        // PauseUnpause(0) would otherwise start frozen.
        Time.timeScale = 1;
        LoadPlayerPrefs();
    }

    void LoadPlayerPrefs()
    {
        money = PlayerPrefs.GetInt("money", 0);
        // Falls back to the inspector value of idTruck when nothing has been saved.
        idTruck = PlayerPrefs.GetInt("idTruck", idTruck);
        buster = PlayerPrefs.GetInt("buster", 0);
        boughtTruck = PlayerPrefs.GetInt("boughtTruck");
        tutorNeed = PlayerPrefs.GetInt("tutorNeed");

        
        // Cities are restored only onto the truck that was current at save time.
        truckChanger[idTruck].GetComponent<TruckManager>().startCity = PlayerPrefs.GetInt("startCity");
        truckChanger[idTruck].GetComponent<TruckManager>().finishCity = PlayerPrefs.GetInt("finishCity");

        // tutorNeed 0 means a fresh game. Every truck gets its container's starting levels and
        // only mission 0 unlocked, and the serialized stats are left as they are. Any other value
        // loads the saved levels and locks.
        if (tutorNeed == 0)
        {
            for (int q = 0; q < truckChanger.Length; q++)
            {
                TruckManager tManag;
                tManag = truckChanger[q].GetComponent<TruckManager>();

                tManag.SetStartVariables(tManag.truckContainer.startLvlSpeed, tManag.truckContainer.startLvlManeuverability, tManag.truckContainer.startLvlAcceleration, tManag.truckContainer.startLvlBraking);

                for (int w = 0; w < tManag.misManager.Length; w++)
                {
                    // For example, three missions come out as unlocked, locked, locked.
                    if (w == 0)
                    {
                        tManag.misManager[w].misLocked = false;
                    }
                    else
                    {
                        tManag.misManager[w].misLocked = true;
                    }
                }
            }
        }
        else
        {
            for (int k = 0; k < truckChanger.Length; k++)
            {
                TruckManager tManag;
                tManag = truckChanger[k].GetComponent<TruckManager>();
                // Level keys carry the truck index as a suffix, so truck 2's speed is stored as
                // "lvlSpeed2".
                stats[k].lvlSpeed = PlayerPrefs.GetInt("lvlSpeed" + k);
                stats[k].lvlManeuverability = PlayerPrefs.GetInt("lvlManeuverability" + k);
                stats[k].lvlAcceleration = PlayerPrefs.GetInt("lvlAcceleration" + k);
                stats[k].lvlBraking = PlayerPrefs.GetInt("lvlBraking" + k);
                stats[k].lvlHealth = PlayerPrefs.GetInt("lvlHealth" + k);
                stats[k].lvlFuel = PlayerPrefs.GetInt("lvlFuel" + k);

                // Runs only after this truck's stats entry has been filled from PlayerPrefs.
                truckChanger[k].GetComponent<TruckManager>().SetVariables();


                for (int z = 0; z < tManag.misManager.Length; z++)
                {
                    // Mission keys have no truck suffix, so every truck receives the same lock
                    // pattern. A missing key reads as 0, which means unlocked.
                    if (PlayerPrefs.GetInt("mission" + z + "_IsLocked") == 0)
                        tManag.misManager[z].misLocked = false;
                    else
                        tManag.misManager[z].misLocked = true;
                }
            }
        }

        // The presence of pos.x is taken to mean the whole saved pose exists. Every truck, not
        // only the current one, is moved to it.
        if (PlayerPrefs.HasKey("pos.x"))
        {
            foreach (GameObject obj in truckChanger)
            {
                
                obj.transform.position = new Vector3(PlayerPrefs.GetFloat("pos.x"), PlayerPrefs.GetFloat("pos.y"), PlayerPrefs.GetFloat("pos.z"));
                obj.transform.rotation = Quaternion.Euler(new Vector3(PlayerPrefs.GetFloat("rot.x"), PlayerPrefs.GetFloat("rot.y"), PlayerPrefs.GetFloat("rot.z")));
            }
        }
        else
        {
            foreach (GameObject obj in truckChanger)
            {
                obj.transform.position = startPosition.position;
                obj.transform.rotation = Quaternion.Euler(startPosition.rotation.eulerAngles);
            }
            
        }

        // Points the follow camera the same way as the current truck so it doesn't swing on the
        // first frame.
        trCam.transform.eulerAngles = truckChanger[idTruck].transform.eulerAngles;

        // The bound is inclusive, so entry 0 is always free. With boughtTruck 2, entries 0, 1 and
        // 2 all get price 0.
        for (int g = 0; g < boughtTruck + 1; g++)
        {
            trShop.truckShop[g].Price = 0;
        }

        speedUpgradeBar.UpdateVisualBar(stats[idTruck].lvlSpeed);
        maneuverabilityUpgradeBar.UpdateVisualBar(stats[idTruck].lvlManeuverability);
        accelerationUpgradeBar.UpdateVisualBar(stats[idTruck].lvlAcceleration);
        brakeUpgradeBar.UpdateVisualBar(stats[idTruck].lvlBraking);
        healthUpgradeBar.UpdateVisualBar(stats[idTruck].lvlHealth);
        fuelUpgradeBar.UpdateVisualBar(stats[idTruck].lvlFuel);

        // fCity indexes misCube as finishCity does, so the saved destination shows again.
        if (PlayerPrefs.GetInt("MissionTaked") == 1)
        {
            // MissID is the misManager index of the mission that was taken, as written by
            // SavePlayerPrefs.
            truckChanger[idTruck].GetComponent<TruckManager>().missionGiver(PlayerPrefs.GetInt("MissID"), PlayerPrefs.GetInt("fCity"));
            truckChanger[idTruck].GetComponent<TruckManager>().misCube[PlayerPrefs.GetInt("fCity")].gameObject.SetActive(true);
        }

        Debug.Log("PlayerPrefs Loaded");

        // The tutorial path shows the tutor and pauses the game. Otherwise ChangeTruck(false)
        // activates the saved truck without writing a new save.
        if (tutorNeed == 0)
        {
            tutor.SetActive(true);
            PauseUnpause(0);
        }
        else
        {
            ChangeTruck(false);
        }

        // Fuel and health are applied only when both keys exist, and only to the current truck.
        if (PlayerPrefs.HasKey("FUEL") && PlayerPrefs.HasKey("HEALTH"))
        {
            truckChanger[idTruck].GetComponent<TruckManager>().truckContainer.fuelCurrent = PlayerPrefs.GetFloat("FUEL");
            truckChanger[idTruck].GetComponent<TruckManager>().truckContainer.currentHealth = PlayerPrefs.GetFloat("HEALTH");
        }

        UpdateUpgradeBtns();
    }

    void Update()
    {
        // Alpha0 runs Replay; P erases every saved key, so the next load takes the tutorNeed 0
        // path.
        if (Input.GetKeyDown(KeyCode.Alpha0))
        {
            Replay();
        }

        if (Input.GetKeyDown(KeyCode.P))
        {
            PlayerPrefs.DeleteAll();
        }

        if (Screen.sleepTimeout == 0)
            RenderSettings.skybox = null;
    }

    /// <summary>
    /// Only the four driving bars follow money. The health and fuel bars are left untouched. With
    /// priceUpgrade 100, money 99 disables the four buttons and 100 enables them.
    /// </summary>
    void UpdateUpgradeBtns()
    {
        if (money < priceUpgrade)
        {
            speedUpgradeBar.btn.interactable = false;
            maneuverabilityUpgradeBar.btn.interactable = false;
            accelerationUpgradeBar.btn.interactable = false;
            brakeUpgradeBar.btn.interactable = false;
        }
        else
        {
            speedUpgradeBar.btn.interactable = true;
            maneuverabilityUpgradeBar.btn.interactable = true;
            accelerationUpgradeBar.btn.interactable = true;
            brakeUpgradeBar.btn.interactable = true;
        }
    }

    /// <summary>
    /// Stores the tutorial flag, then removes the listed keys so their next read falls back to the
    /// GetInt defaults: money 0, boughtTruck 0, and idTruck from the inspector.
    /// </summary>
    public void SaveTutor()
    {
        PlayerPrefs.SetInt("tutorNeed", tutorNeed);
        PlayerPrefs.Save();

        PlayerPrefs.DeleteKey("money");
        PlayerPrefs.DeleteKey("lvlHealth");
        PlayerPrefs.DeleteKey("lvlFuel");
        PlayerPrefs.DeleteKey("lvlSpeed");
        PlayerPrefs.DeleteKey("lvlAcceleration");
        PlayerPrefs.DeleteKey("idTruck");
        PlayerPrefs.DeleteKey("boughtTruck");
    }

    /// <summary>
    /// Marks the tutorial done (tutorNeed 1), then writes every key that LoadPlayerPrefs reads.
    /// Pose, fuel, health, cities and mission state come from the current truck only.
    /// </summary>
    public void SavePlayerPrefs()
    {
        tutorNeed = 1;
        PlayerPrefs.SetInt("tutorNeed", tutorNeed);
        PlayerPrefs.SetInt("startCity", truckChanger[idTruck].GetComponent<TruckManager>().startCity);
        PlayerPrefs.SetInt("finishCity", truckChanger[idTruck].GetComponent<TruckManager>().finishCity);

        PlayerPrefs.SetInt("money", money);
        PlayerPrefs.SetInt("buster", buster);
        // Per-truck levels use the same index suffix that LoadPlayerPrefs reads, e.g.
        // "lvlBraking0".
        for (int g = 0; g < truckChanger.Length; g++)
        {

            PlayerPrefs.SetInt("lvlSpeed" + g, stats[g].lvlSpeed);
            PlayerPrefs.SetInt("lvlManeuverability" + g, stats[g].lvlManeuverability);
            PlayerPrefs.SetInt("lvlAcceleration" + g, stats[g].lvlAcceleration);
            PlayerPrefs.SetInt("lvlBraking" + g, stats[g].lvlBraking);
            PlayerPrefs.SetInt("lvlHealth" + g, stats[g].lvlHealth);
            PlayerPrefs.SetInt("lvlFuel" + g, stats[g].lvlFuel);
        }
        PlayerPrefs.SetInt("idTruck", idTruck);

        PlayerPrefs.SetFloat("pos.x", truckChanger[idTruck].transform.position.x);
        PlayerPrefs.SetFloat("pos.y", truckChanger[idTruck].transform.position.y);
        PlayerPrefs.SetFloat("pos.z", truckChanger[idTruck].transform.position.z);
        PlayerPrefs.SetFloat("rot.x", truckChanger[idTruck].transform.rotation.eulerAngles.x);
        PlayerPrefs.SetFloat("rot.y", truckChanger[idTruck].transform.rotation.eulerAngles.y);
        PlayerPrefs.SetFloat("rot.z", truckChanger[idTruck].transform.rotation.eulerAngles.z);

        PlayerPrefs.SetInt("boughtTruck", boughtTruck);

        PlayerPrefs.SetFloat("FUEL", truckChanger[idTruck].GetComponent<TruckManager>().truckContainer.fuelCurrent);
        PlayerPrefs.SetFloat("HEALTH", truckChanger[idTruck].GetComponent<TruckManager>().truckContainer.currentHealth);

        //missions locked
        TruckManager saveManag;
        // Lock flags are saved from the current truck's list. If several missions are marked
        // taken, the highest index is the one left in MissID.
        bool missionTaked;
        saveManag = truckChanger[idTruck].GetComponent<TruckManager>();
        missionTaked = false;
        for (int z = 0; z < saveManag.misManager.Length; z++)
        {

            if (saveManag.misManager[z].misLocked == true)
                PlayerPrefs.SetInt("mission" + z + "_IsLocked", 1);
            else
                PlayerPrefs.SetInt("mission" + z + "_IsLocked", 0);

            if (saveManag.misManager[z].misTaked == true)
            {
                missionTaked = true;
                PlayerPrefs.SetInt("MissID", z);
                PlayerPrefs.SetInt("fCity", truckChanger[idTruck].GetComponent<TruckManager>().finishCity);
            }
        }

        // MissionTaked is always rewritten, so a finished or dismissed mission clears the restore
        // on the next load.
        if (missionTaked)
            PlayerPrefs.SetInt("MissionTaked", 1);
        else
            PlayerPrefs.SetInt("MissionTaked", 0);



        // Flushes to disk before the confirmation text is shown.
        PlayerPrefs.Save();
        TextShow("GAME SAVED", Color.green);
    }

    // Use this for initialization
    void Start()
    {
        // Start runs after Awake, so idTruck is already loaded and the camera follows the saved
        // truck.
        countUpgrAds = PlayerPrefs.GetInt("countUpgrAds", 0);
        trCam.playerCar = truckChanger[idTruck].transform;
        isPlay = true;
    }

    /// <summary>
    /// Carries the active truck's pose over to whichever truck idTruck now names. If several trucks
    /// are active, the first one's pose spreads to all, because later active trucks were already
    /// moved onto it before being checked. If none is active, the poses set by LoadPlayerPrefs
    /// stay.
    /// </summary>
    public void ChangeTruck(bool needSave)
    {
        foreach (GameObject obj in truckChanger)
        {
            if (obj.activeInHierarchy)
            {
                foreach (GameObject obj2 in truckChanger)
                {
                    obj2.transform.position = obj.transform.position;
                    obj2.transform.rotation = obj.transform.rotation;
                }
            }

            obj.SetActive(false);
        }

        manag = truckChanger[idTruck].GetComponent<TruckManager>();

        truckChanger[idTruck].SetActive(true);
        // Scaling by zero clears the velocity, so the newly active truck doesn't inherit motion.
        truckChanger[idTruck].GetComponent<Rigidbody>().velocity *= 0;
        trCam.playerCar = truckChanger[idTruck].transform;

        speedUpgradeBar.UpdateVisualBar(stats[idTruck].lvlSpeed);
        maneuverabilityUpgradeBar.UpdateVisualBar(stats[idTruck].lvlManeuverability);
        accelerationUpgradeBar.UpdateVisualBar(stats[idTruck].lvlAcceleration);
        brakeUpgradeBar.UpdateVisualBar(stats[idTruck].lvlBraking);
        healthUpgradeBar.UpdateVisualBar(stats[idTruck].lvlHealth);
        fuelUpgradeBar.UpdateVisualBar(stats[idTruck].lvlFuel);

        // LoadPlayerPrefs passes false; buyCar passes true, which persists the new choice and
        // spent money.
        if (needSave)
            SavePlayerPrefs();
    }

    /// <summary>
    /// The value is used directly as Time.timeScale. 0 pauses and makes the body kinematic, and any
    /// other value resumes.
    /// </summary>
    public void PauseUnpause(int timeScale)
    {
        // Being an int, only whole scales such as 0 and 1 can be set here.
        Time.timeScale = timeScale;

        if (timeScale == 0)
        {
            truckChanger[idTruck].GetComponent<RCCCarControllerV2>().steeringWheelTexture = null;
            truckChanger[idTruck].GetComponent<Rigidbody>().isKinematic = true;
        }

        else
        {
            truckChanger[idTruck].GetComponent<RCCCarControllerV2>().steeringWheelTexture = steer;
            truckChanger[idTruck].GetComponent<Rigidbody>().isKinematic = false;
        }
    }

    /// <summary>
    /// Costs 5000: refills health and fuel to their maximums and hides the death window. Below 5000
    /// it does nothing.
    /// </summary>
    public void money_pine()
    {
        if (money >= 5000)
        {
            money -= 5000;
            truckChanger[idTruck].GetComponent<TruckManager>().truckContainer.currentHealth = truckChanger[idTruck].GetComponent<TruckManager>().truckContainer.maxHealth;
            truckChanger[idTruck].GetComponent<TruckManager>().truckContainer.fuelCurrent = truckChanger[idTruck].GetComponent<TruckManager>().truckContainer.fuelMax;
            truckChanger[idTruck].GetComponent<TruckManager>().deathWindow.SetActive(false);
        }
    }

    /// <summary>
    /// The save happens before the scene switch. LoadScene completes after this frame, so the
    /// freeRide write still reads manag.
    /// </summary>
    public void LoadMenu()
    {
        SavePlayerPrefs();
        SceneManager.LoadScene(0);
        PlayerPrefs.SetFloat("freeRide", manag.adstimer);
    }

    public void TextShow(string text, Color color)
    {
        // The text's parent object is what becomes visible, so the panel must sit directly above
        // failText.
        failText.transform.parent.gameObject.SetActive(true);
        failText.text = text;
        failText.color = color;
    }

    /// <summary>
    /// 1 steers with the accelerometer, 2 with the on-screen wheel, and 3 disables both. Any other
    /// value changes nothing, but the key sound still plays.
    /// </summary>
    public void ChangeControl(int control)
    {
        if (control == 1)
        {
            truckChanger[idTruck].GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = true;
            truckChanger[idTruck].GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
        }
        if (control == 2)
        {
            truckChanger[idTruck].GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
            truckChanger[idTruck].GetComponent<RCCCarControllerV2>().steeringWheelControl = true;
        }
        if (control == 3)
        {
            truckChanger[idTruck].GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
            truckChanger[idTruck].GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
        }

        SoundMng.Instance.PlaySound(SoundMng.SoundType.PressKey);
    }

    /// <summary>
    /// On: adds 3000 torque, caps maxspeed at 15 and sets mass to 800. Off: removes the torque,
    /// restores the mass, and recomputes maxspeed as startSpeed + 5 × lvlSpeed, e.g. 60 + 5 × 2 =
    /// 70. Both act on truckChanger[idTruck], so idTruck must not change between the two calls.
    /// </summary>
    public void Low()
    {
        OnLow = !OnLow;

        if (OnLow)
        {
            memoryMass = truckChanger[idTruck].GetComponent<Rigidbody>().mass;
            truckChanger[idTruck].GetComponent<RCCCarControllerV2>().engineTorque += 3000;
            truckChanger[idTruck].GetComponent<RCCCarControllerV2>().maxspeed = 15;
            truckChanger[idTruck].GetComponent<Rigidbody>().mass = 800;
        }
        else
        {
            truckChanger[idTruck].GetComponent<RCCCarControllerV2>().engineTorque -= 3000;
            truckChanger[idTruck].GetComponent<RCCCarControllerV2>().maxspeed = truckChanger[idTruck].GetComponent<TruckManager>().truckContainer.startSpeed + 5 * stats[idTruck].lvlSpeed; 
            truckChanger[idTruck].GetComponent<Rigidbody>().mass = memoryMass;
        }

        SoundMng.Instance.PlaySound(SoundMng.SoundType.PressKey);
    }

    /// <summary>
    /// Acts only on the current truck; a later truck change doesn't carry the drive type over.
    /// </summary>
    public void AllWD()
    {
        On4WD = !On4WD;

        if (On4WD)
        {
            truckChanger[idTruck].GetComponent<RCCCarControllerV2>()._wheelTypeChoise = RCCCarControllerV2.WheelType.AWD;
        }
        else
        {
            truckChanger[idTruck].GetComponent<RCCCarControllerV2>()._wheelTypeChoise = RCCCarControllerV2.WheelType.RWD;
        }

        SoundMng.Instance.PlaySound(SoundMng.SoundType.PressKey);
    }

    public void missionSearch(int mission)
    {
        // 666 requests a random mission; any other value is passed on as a mission index.
        if (mission == 666)
        {
            truckChanger[idTruck].GetComponent<TruckManager>().MissionSearchRnd();
        }

        else
        {
            truckChanger[idTruck].GetComponent<TruckManager>().MissionSearch(mission);
        }

        missionArrow[idTruck].SetActive(true);
    }

    /// <summary>
    /// Delegates the upgrade to the truck, then fires the "upgrade" event and refreshes the shop
    /// text.
    /// </summary>
    public void upgStats(int idstat)
    {
        truckChanger[idTruck].GetComponent<TruckManager>().Upgrade(idstat);
        GBNHZshow.Instance.Show("upgrade");
        trShop.TxtInfoUpdate();
    }

    public void UseBuster()
    {
        truckChanger[idTruck].GetComponent<TruckManager>().RepairCargo();
    }

    /// <summary>
    /// Spends priceBuster and adds one to the current truck's NumBuster. The shop label shows the
    /// buster field, which this method doesn't change.
    /// </summary>
    public void BuyBuster()
    {
        if(money >= priceBuster)
        {
            money -= priceBuster;
            LANRIDORFlurry.Instance.pSetEventKeyVal("Buy booster", "Booster_CargoRepair");
            GBNHZshow.Instance.Show("buyitem2");
            truckChanger[idTruck].GetComponent<TruckManager>().textConteiner.busterContainer.NumBuster += 1;
            truckChanger[idTruck].GetComponent<TruckManager>().textConteiner.busterTxtInShop.text = Instance.buster.ToString();
            SoundMng.Instance.PlaySound(SoundMng.SoundType.Buy);
        }
    }

    public void reSpawn(bool fuel)
    {
        truckChanger[idTruck].GetComponent<TruckManager>().ReSpawn(fuel);
        
    }

    public void lightChanger()
    {
        truckChanger[idTruck].GetComponent<TruckManager>().LightsController();
    }

    /// <summary>
    /// Serves as both buy and select. A price above 0 counts as a purchase; a price of 0 is an
    /// owned truck and is only switched to. Any active mission and Low mode are carried from the
    /// old truck to the new one.
    /// </summary>
    public void buyCar()
    {
        bool boughtWithMoneyy;
        boughtWithMoneyy = false;
        // An owned truck has price 0, so this passes whenever money is zero or more.
        if(money >= trShop.truckShop[trShop.i].Price)
        {
            if (trShop.truckShop[trShop.i].Price > 0)
            {
                boughtTruck++;
                SoundMng.Instance.PlaySound(SoundMng.SoundType.Buy);
                boughtWithMoneyy = true;
                LANRIDORFlurry.Instance.pSetEventKeyVal("Buy Item", Instance.truckChanger[trShop.i].GetComponent<TruckManager>().nameTruck);
                GBNHZshow.Instance.Show("buyitem");
            }

            // Read before idTruck changes, while it still points to the old truck.
            missidRemember = truckChanger[idTruck].GetComponent<TruckManager>().truckContainer.misId;
            money -= trShop.truckShop[trShop.i].Price;
            trShop.truckShop[trShop.i].Price = 0;
           
            int rememberCity = truckChanger[idTruck].GetComponent<TruckManager>().finishCity;
            int rememberCar = idTruck;

            // Low mode moves with the truck: undone on the old one here, applied to the new one
            // after the change.
            bool low = OnLow;
            if (low) Low();
            idTruck = trShop.i;

            // rememberCar is used here because idTruck already names the new truck.
            if (truckChanger[rememberCar].GetComponent<TruckManager>().truckContainer.missionTaked == true)
            {
                // Clears missions on every truck before re-giving the remembered one to the new
                // truck, so only one holds it.
                foreach (GameObject obj in truckChanger)
                    obj.GetComponent<TruckManager>().dissmis();
                truckChanger[idTruck].GetComponent<TruckManager>().finishCity = rememberCity;
                truckChanger[idTruck].GetComponent<TruckManager>().misCube[truckChanger[idTruck].GetComponent<TruckManager>().finishCity].gameObject.SetActive(true);
                truckChanger[idTruck].GetComponent<TruckManager>().truckContainer.misId = missidRemember;
                truckChanger[idTruck].GetComponent<TruckManager>().missionGiver(missidRemember,rememberCity);
            }
            
            truckChanger[idTruck].GetComponent<RCCCarControllerV2>().steeringWheelTexture = null;
               trShop.btnBuySelect.gameObject.SetActive(false);
                trShop.Price.gameObject.SetActive(false);
            truckChanger[idTruck].GetComponent<TruckManager>().SetVariables();
            ChangeTruck(true);
            // Re-applied only after ChangeTruck, so the torque and mass changes land on the newly
            // active truck.
            if (low) Low();

            if(!boughtWithMoneyy)
                SoundMng.Instance.PlaySound(SoundMng.SoundType.PressKey);
                
           
            // Repoints the map camera to the new truck.
            CameraMap.Instance.SetNewPlayer(truckChanger[idTruck].transform);
        }
    }

    /// <summary>
    /// Shows the failure text, sets mf.failed, hides the current truck's arrow, logs the current
    /// mission id and plays the loss sound.
    /// </summary>
    public void missionFaild()
    {
        GBNHZshow.Instance.Show("lose");
        TextShow("MISSION FAILED", Color.red);
        mf.failed = true;
        GControler.Instance.missionArrow[GControler.Instance.idTruck].SetActive(false);
        LANRIDORFlurry.Instance.pSetEventStr("Lose Level " + GControler.Instance.manag.truckContainer.misId);
        SoundMng.Instance.PlaySound(SoundMng.SoundType.Loss);
    }

    /// <summary>
    /// Costs 2000 and clears missions on every truck. Below 2000 it does nothing.
    /// </summary>
    public void dismis()
    {
        if (money >= 2000)
        {
            money -= 2000;
            foreach (GameObject obj in truckChanger)
            {
                obj.GetComponent<TruckManager>().dissmis();
                
            }
        }
    }

    public void Death()
    {
        SceneManager.LoadScene(1);
    }

    public void loadGame()
    {
        // DeleteAll already removes every key, so reloading scene 1 runs LoadPlayerPrefs down the
        // fresh-game path.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.DeleteKey("tutorNeed");
        PlayerPrefs.DeleteKey("money");
        PlayerPrefs.DeleteKey("buster");
        PlayerPrefs.DeleteKey("lvlHealth");
        PlayerPrefs.DeleteKey("lvlFuel");
        PlayerPrefs.DeleteKey("lvlSpeed");
        PlayerPrefs.DeleteKey("lvlAcceleration");
        PlayerPrefs.DeleteKey("idTruck");
        PlayerPrefs.DeleteKey("boughtTruck");
        SceneManager.LoadScene(1);
    }

    /// <summary>
    /// Puts the current truck back on its wheels: refills it, raises and turns it, clears all "car"
    /// objects, unpauses and sets once on every truck.
    /// </summary>
    public void Replay()
    {
        truckChanger[idTruck].GetComponent<TruckManager>().truckContainer.currentHealth = truckChanger[idTruck].GetComponent<TruckManager>().truckContainer.maxHealth;
        truckChanger[idTruck].GetComponent<TruckManager>().truckContainer.fuelCurrent = truckChanger[idTruck].GetComponent<TruckManager>().truckContainer.fuelMax;

        trCam.transform.eulerAngles = truckChanger[idTruck].transform.eulerAngles;

        // Euler angles run from 0 to 360, so this catches a roll tilted more than 60° either way.
        // For example, z = 90 triggers a reset and lifts the truck 3 units; z = 350 (−10°) does
        // not.
        if (truckChanger[idTruck].transform.eulerAngles.z < 300 && truckChanger[idTruck].transform.eulerAngles.z > 60)
        {
            truckChanger[idTruck].transform.rotation = Quaternion.identity;
            truckChanger[idTruck].transform.position = new Vector3(truckChanger[idTruck].transform.position.x, truckChanger[idTruck].transform.position.y + 3, truckChanger[idTruck].transform.position.z);
        }

        if (truckChanger[idTruck].transform.eulerAngles.x < 300 && truckChanger[idTruck].transform.eulerAngles.x > 60)
        {
            truckChanger[idTruck].transform.rotation = Quaternion.identity;
            truckChanger[idTruck].transform.position = new Vector3(truckChanger[idTruck].transform.position.x, truckChanger[idTruck].transform.position.y + 3, truckChanger[idTruck].transform.position.z);
        }

        truckChanger[idTruck].GetComponent<TruckManager>().deathWindow.SetActive(false);

        truckChanger[idTruck].transform.position = new Vector3(truckChanger[idTruck].transform.position.x , truckChanger[idTruck].transform.position.y + 2, truckChanger[idTruck].transform.position.z);


        // Keeps only the yaw, turned half a circle, e.g. 30 becomes 210. Pitch and roll are
        // zeroed.
        truckChanger[idTruck].transform.rotation = Quaternion.Euler(new Vector3(0, truckChanger[idTruck].transform.eulerAngles.y + 180, 0));

        GameObject[] cars = GameObject.FindGameObjectsWithTag("car");

        foreach (GameObject one in cars)
        {
            // Each spawner's currentCountBot is lowered as its car is destroyed, keeping the count
            // in step with the cars removed.
            one.GetComponent<Car>().spawner.currentCountBot--;
            Destroy(one);
        }

        PauseUnpause(1);

        foreach (GameObject obj in truckChanger)
        {
            obj.GetComponent<TruckManager>().once = true;
        }

    }

    /// <summary>
    /// Dismisses the current mission, shows loading for 2 seconds, and moves the truck to the last
    /// saved pose. Each missing key falls back to startPosition.
    /// </summary>
    public void Rescue()
    {
        manag.dissmis();
        loading.GetComponent<loadingTimer>().timer = 2;
        loading.SetActive(true);

        truckChanger[idTruck].transform.position = new Vector3(PlayerPrefs.GetFloat("pos.x", startPosition.position.x), PlayerPrefs.GetFloat("pos.y", startPosition.position.y), PlayerPrefs.GetFloat("pos.z", startPosition.position.z));
        truckChanger[idTruck].transform.rotation = Quaternion.Euler(new Vector3(PlayerPrefs.GetFloat("rot.x", startPosition.rotation.eulerAngles.x), PlayerPrefs.GetFloat("rot.y", startPosition.rotation.eulerAngles.y), PlayerPrefs.GetFloat("rot.z", startPosition.rotation.eulerAngles.z)));
        // Clears velocity so the truck doesn't keep moving from where it was before the teleport.
        truckChanger[idTruck].GetComponent<Rigidbody>().velocity = Vector3.zero;

        trCam.transform.eulerAngles = truckChanger[idTruck].transform.eulerAngles;
    }
}
