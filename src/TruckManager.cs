/*
 * Runs one truck's gameplay: fuel and health, paid refuelling and repair, a speeding-fine zone,
 * choosing, starting, timing and finishing cargo missions, buying upgrades, and the HUD text and
 * bars. OnEnable calls SetVariables. SetVariables reads this truck's upgrade levels from
 * GameManager.stats[idTruck] and derives max health, max fuel and the RCCCarControllerV2 driving
 * values; Upgrade and SetStartVariables reuse the same formulas. Trigger callbacks set flags such
 * as fineBool and show the service buttons, and Update acts on those flags every frame before
 * refreshing lights, text, bars and the mission timer. Missions go through MissionSearch or
 * MissionSearchRnd, then MissionSet and missionGiver, which binds carg for the per-frame code to
 * read until MissionComplite or dissmis clears missionTaked.
 */
using UnityEngine;
using UnityEngine.UI;

//новый класс для действий с машиной: ремонт, заправка
public class TruckManager : MonoBehaviour {
    /// <summary>
    /// Cached singleton reference. It is filled lazily by the Instance getter below.
    /// </summary>
    private static TruckManager _instance;

    public static TruckManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // The result is cached once it is non-null. If no TruckManager is found, null is
                // returned and the search runs again on the next access.
                _instance = FindObjectOfType<TruckManager>();
            }
            return _instance;
        }
    }

    

    public string nameTruck;

    private bool isAds;
    private float timerAds;

    /// <summary>
    /// Assigned only in SetVariables, which runs from OnEnable. Lose and FireWheelDust dereference
    /// it, so they depend on the component having been enabled first.
    /// </summary>
    private RCCCarControllerV2 rccCont;// для других методов
    public TruckInfo truckContainer;
    public TextManager textConteiner;
    public ImageContainer imageConteiner;
    public GameObject[] trailers;
    public GameObject[] lights;
    private int lightId = 0;
    public GameObject city_1, city_2, city_3;
    public GameObject gas, brake;
    public RCCUIController handBrake;
    /// <summary>
    /// Index of the destination into both misCube and misManager. -1 means no destination has been
    /// picked: MissionSet then falls back to the last cube, and MissionComplite's trigger path
    /// resets it to -1.
    /// </summary>
    public int finishCity = -1;
    [SerializeField] private LensFlare[] stopSignals;
    [SerializeField] private ParticleSystem[] wheelDustL;
    [SerializeField] private ParticleSystem[] wheelDustR;
    /// <summary>
    /// Cargo of the active mission, bound in missionGiver. FireStops, ImageControler and
    /// RepairCargo read it only while truckContainer.missionTaked is true.
    /// </summary>
    private CargoManager carg;
    /// <summary>
    /// Seconds left before the next speeding fine. Every entry to and exit from the garage trigger
    /// resets it to 10, so the starting 5 is replaced before the fine logic reads it.
    /// </summary>
    private float timer = 5;
    private float fineTimer = 0f;
    public Camera cam;
    public int startCity = 0;
    public GameObject stopSignal;
    /// <summary>
    /// Its fill grows from 0 to 1 as the fine countdown runs out; see Update.
    /// </summary>
    public Image fineFulles;
    private bool fineBool = false;
    /// <summary>
    /// Mission points, indexed in parallel with misManager. MissionSearchRnd draws indices up to
    /// misCube.Length and uses them on misManager, so misManager needs at least as many entries.
    /// </summary>
    public Transform[] misCube;
    private float distToCube;
    public truckShopManager shop;
    public GControler GameManager;

    /// <summary>
    /// One mission slot. moneyForMission is indexed by (int)missionComplexity, so it needs three
    /// entries. timeForMission is read at index 1 for Medium and index 2 for Hard. idCargo, drawn
    /// from 0 to 3, selects both the trailer and the cargo model to show.
    /// </summary>
    [System.Serializable] public struct MissionManager
    {
        public bool misTaked;
        public bool misLocked;
        public int locationId;
        public string nameMission;
        public MissionComplexity missionComplexity;
        public int[] moneyForMission;
        public float[] timeForMission;
        public int xpForMission;
        public int id;
        public Text nameMissionTEXT;
        public Text moneyForMissionTEXT;
        public Text xpForMissionTEXT;
        public int idCargo;
    }
    [System.Serializable] public struct TextManager
    {
        public Text missionText;
        public Text moneyForMissionText;
        public Text xpForMissionText;
        public Text truckNameText;
        public Text levelText;
        public Text moneyCurrentText;
        public BusterContainer busterContainer;
        public BarMissionTime barMissionTime;
        public Text busterTxtInShop;
        [Header("Count Characteristics for Upgrade Window")]
        public Text countSpeed;
        public Text countManeuverability;
        public Text countAccel;
        public Text countBraking;
        [Space(10)]
        public Text countHealth;
        public Text countFuel;
        [Space(20)]
        [Header("Main Characteristics")]
        public Text infoSpeed;
        public Text infoManeuverability;
        public Text infoAccel;
        public Text infoBraking;
        [Space(5)]
        public Text infoHealth;
        public Text infoFuel;
    }
    [System.Serializable] public struct ImageContainer
    {
        public Image healthBar;
        public Image cargoHealthBar;
        public Image fuelBar;
        public Image xpBar;
        public Button btnMissOnMain;
        public Button btnShopOnMain;
        public Button btnRescueOnMain;
        public Button btnShop;
        public Button btnShop2;
        
    }
    /// <summary>
    /// The integer values Easy=0, Medium=1 and Hard=2 index moneyForMission and timeForMission
    /// directly.
    /// </summary>
    public enum MissionComplexity { Easy, Medium, Hard };

    public GameObject deathWindow;
    public Res_Car mySpawnPoint;
    /// <summary>
    /// Update opens the death window for zero health only while this is true. Both Lose and that
    /// check clear it, so the window opens once per arming.
    /// </summary>
    public bool once = false;
    public GameObject btnRefuels, btnRepair;
    
    GameObject colledObj;
    /// <summary>
    /// Seconds left in the no-mission countdown. It is restored from PlayerPrefs in Awake and reset
    /// to 120 each time it expires.
    /// </summary>
    public float adstimer = 0f;
    
    /// <summary>
    /// Base stats plus runtime state for the truck. Max values are derived, not set directly: for
    /// example maxHealth = startHealth + 20 * lvlHealth, recomputed in SetVariables and Upgrade.
    /// </summary>
    [System.Serializable] public struct TruckInfo
    {
        public int misId;
        [Header("Main Characteristics")]
        public int startSpeed;
        public int startManeuverability;
        public int startAcceleration;
        public int startBraking;
        [Space(5)]
        public int startHealth;
        public int startFuel;
        [Space(20)]
        [Header("Start Level Main Characteristics")]
        [Range(0,10)]public int startLvlSpeed;
        [Range(0,10)]public int startLvlManeuverability;
        [Range(0,10)]public int startLvlAcceleration;
        [Range(0,10)]public int startLvlBraking;
        [Space(20)]
        public int level;
        public int xpMax;
        public float xpCurrent;
        public int maxHealth;
        public float currentHealth;
        public int fuelMax;
        public float fuelCurrent;
        public int idTruck;
        public int movedCargo;
        public bool missionTaked;
        public float currentMissionTime;
        public BarUpgrade[] barsUpgrades;
    }
    /// <summary>
    /// Defaults to six slots, but the serialized inspector array replaces it. TextMission treats
    /// any id of 4 or more as having no mission details.
    /// </summary>
    public MissionManager[] misManager = new MissionManager[6];
    /// <summary>
    /// Set by ReSpawn after payment and cleared by Update once the stat reaches its maximum.
    /// </summary>
    public bool isRefuels, isRepair;
    /// <summary>
    /// Blocks a second paid service while one is running. Update clears it when refuel or repair
    /// completes.
    /// </summary>
    bool iPressed = false;
    

    void Awake()
    {
        distToCube = 1e9f;
        
        // Reads the saved countdown under key freeRide, or 120 seconds when that key is absent.
        adstimer = PlayerPrefs.GetFloat("freeRide", 120f);
        // The "as" cast yields null if the resource is missing or is not a PhysicMaterial.
        // FireWheelDust compares collider material names against this asset's name.
        snowPhysicsMaterial = Resources.Load("RCCSnowPhysics") as PhysicMaterial;
    }

    private void OnEnable()
    {
        // Every re-enable recomputes the stats and refills health and fuel, so switching to this
        // truck re-applies its saved upgrade levels.
        SetVariables();
    }

    /// <summary>
    /// Zeroes both pedal inputs so the truck stops pushing, shows the death window, and freezes the
    /// game. With timeScale 0, Time.deltaTime is 0, so every deltaTime-driven timer in Update also
    /// stops.
    /// </summary>
    public void Lose()
    {
        gas.GetComponent<RCCUIController>().input = 0f;
        brake.GetComponent<RCCUIController>().input = 0f;
        deathWindow.SetActive(true);
        rccCont.steeringWheelTexture  = null;
        Time.timeScale = 0f;
        once = false;
    }

	// Update is called once per frame
	void Update () {

        // The countdown advances only while no mission is taken, so a mission pauses it at its
        // current value.
        if (!truckContainer.missionTaked)
        {
            adstimer -= Time.deltaTime;
            if (adstimer <= 0)
            {
                adstimer = 120;
                // Passes the key freeRide to GBNHZshow.Instance.Show each time the countdown
                // reaches zero, then the countdown restarts from 120 seconds.
                GBNHZshow.Instance.Show("freeRide");
            }
        }
        
        

        // Both shop buttons are locked for the whole mission and unlocked every frame otherwise.
        if (truckContainer.missionTaked)
        {
            imageConteiner.btnShop.interactable = false;
            imageConteiner.btnShop2.interactable = false;
        }
        else
        {
            imageConteiner.btnShop.interactable = true;
            imageConteiner.btnShop2.interactable = true;
            // The truck id is pushed to GameManager only outside missions. Every check in this
            // else branch, including death and service, likewise runs only while missionTaked is
            // false.
            GameManager.idTruck = truckContainer.idTruck;
            if (truckContainer.fuelCurrent > 0 && gameObject.GetComponent<RCCCarControllerV2>().speed > 1 && isRefuels && !isRepair)
            {
                
            }
            if (truckContainer.currentHealth <= 0 && once)
            {
                gas.GetComponent<RCCUIController>().input = 0f;
                brake.GetComponent<RCCUIController>().input = 0f;
                deathWindow.SetActive(true);
                gameObject.GetComponent<RCCCarControllerV2>().steeringWheelTexture = null;
                Time.timeScale = 0f;
                once = false;
            }
            // Unlike the health check, this has no once gate. It repeats every frame while fuel
            // stays at or below zero.
            if (truckContainer.fuelCurrent <= 0)
            {
                gas.GetComponent<RCCUIController>().input = 0f;
                brake.GetComponent<RCCUIController>().input = 0f;
                deathWindow.SetActive(true);
                Time.timeScale = 0f;
            }
            if (isRefuels)
            {
                // Pedals are held at zero each frame of the service so the truck cannot drive away
                // mid-refuel.
                gas.GetComponent<RCCUIController>().input = 0f;
                brake.GetComponent<RCCUIController>().input = 0f;
                // Fills at 6 units per second. For example, going from 40 to a fuelMax of 100
                // takes 10 seconds, and the stop condition below fires on the first frame at or
                // above fuelMax.
                truckContainer.fuelCurrent += Time.deltaTime * 6;
                imageConteiner.fuelBar.GetComponent<flashBar>().needFlash = true;
                if (truckContainer.fuelCurrent >= truckContainer.fuelMax)
                {
                    isRefuels = false;
                    btnRefuels.SetActive(false);
                    imageConteiner.fuelBar.GetComponent<flashBar>().needFlash = false;
                    iPressed = false;
                }
            }
            if (isRepair)
            {
                gas.GetComponent<RCCUIController>().input = 0f;
                brake.GetComponent<RCCUIController>().input = 0f;
                // Repairs at 10 health per second. For example, going from 30 to a maxHealth of
                // 130 takes 10 seconds.
                truckContainer.currentHealth += Time.deltaTime * 10;
                imageConteiner.healthBar.GetComponent<flashBar>().needFlash = true;
                if (truckContainer.currentHealth >= truckContainer.maxHealth)
                {
                    isRepair = false;
                    btnRepair.SetActive(false);
                    imageConteiner.healthBar.GetComponent<flashBar>().needFlash = false;
                    iPressed = false;
                }
            }
            if (fineBool)
            {
                // Equal to 1 - timer/10. A timer of 10 gives 0, a timer of 2.5 gives 0.75, and 0
                // gives a full bar.
                fineFulles.fillAmount = timer / 10*-1+1;
                // At 61 or more, the countdown runs and the stop signal flashes. Each 10
                // continuous seconds over the limit deducts 500 money, then the countdown
                // restarts.
                if (gameObject.GetComponent<RCCCarControllerV2>().speed >= 61f)
                {

                    timer -= Time.deltaTime;
                    stopSignal.GetComponent<flashBar>().needFlash = true;
                    if(timer <= 0)
                    {
                        timer = 10;
                        GameManager.money -= 500;
                        GameManager.TextShow("Money penalty: \n 500", Color.red);
                    }
                    
                }
                else
                {
                    // Dropping below the limit resets the countdown to a full 10 seconds, so short
                    // bursts of speed never trigger a fine.
                    stopSignal.GetComponent<flashBar>().needFlash = false;
                    timer = 10;
                }
            }
               
        }

        // These four run every frame, whether or not a mission is active.
        FireStops();
        TextControler();
        ImageControler();
        MissionTimeController();


    }
    /// <summary>
    /// Mirrors the handbrake input onto every lens flare. During a mission, the carg.FireStops call
    /// sits inside the loop, so it runs once per flare with the same value.
    /// </summary>
    void FireStops()
    {
        if (stopSignals == null || stopSignals.Length == 0) { return; }

        if (handBrake.input > 0)
        {
            foreach (LensFlare lf in stopSignals)
            {
                lf.enabled = true;
                if (truckContainer.missionTaked)
                {
                    carg.FireStops(true);
                }
            }
        }
        else
        {
            foreach (LensFlare lf in stopSignals)
            {
                lf.enabled = false;
                if (truckContainer.missionTaked)
                {
                    carg.FireStops(false);
                }
            }
        }
    }
    /// <summary>
    /// Tag dispatch. Water ends the run, garage arms the speeding fine, and fuel and repair show
    /// their service buttons only when the stat is below maximum. A mission point completes the
    /// mission only if it is the chosen destination.
    /// </summary>
    void OnTriggerEnter(Collider coll)
    {
        
        if (coll.CompareTag("Water"))
        {
            Lose();
        }
        
        if (coll.CompareTag("garage"))
        {
            stopSignal.SetActive(true);
            fineBool = true;
            timer = 10;
        }
        if (coll.CompareTag("fuel"))
        {
            if (truckContainer.fuelCurrent < truckContainer.fuelMax)
            {
                btnRefuels.SetActive(true);
                stop.SetActive(true);
            }
        }
        if (coll.CompareTag("repair"))
        {
            if (truckContainer.currentHealth < truckContainer.maxHealth)
            {
                btnRepair.SetActive(true);
                stop.SetActive(true);
            }
        }
        if (coll.CompareTag("missionTaker"))
        {
            if (truckContainer.missionTaked)
            {
                // The trigger's CityInfo.cityId must equal finishCity. Reaching any other mission
                // point during a mission does nothing.
                if (finishCity == coll.GetComponent<CityInfo>().cityId)
                {
                    MissionComplite();
                    coll.GetComponent<missionGiverCargo>().Invis();
                    finishCity = -1;
                }
            }
        }
    }
    /// <summary>
    /// Leaving a zone hides its buttons and disarms the fine, whether or not they were shown on
    /// entry.
    /// </summary>
    void OnTriggerExit(Collider coll)
    {
        if (coll.CompareTag("garage"))
        {
            stopSignal.SetActive(false);
           
            fineBool = false;
            timer = 10;
        }
        if (coll.CompareTag("fuel"))
        {
            btnRefuels.SetActive(false);
            stop.SetActive(false);
        }
        if (coll.CompareTag("repair"))
        {
            btnRepair.SetActive(false);
            stop.SetActive(false);
        }
        
    }
    /// <summary>
    /// Each impact reduces any pressed pedal by relative speed / 200. For example, a 20 m/s hit
    /// takes 0.1 off a full 1.0 gas input, so hard crashes cost throttle.
    /// </summary>
    void OnCollisionEnter(Collision coll)
    {
        if (gas.GetComponent<RCCUIController>().input > 0)
        {
            gas.GetComponent<RCCUIController>().input -= coll.relativeVelocity.magnitude/200;
        }
        if (brake.GetComponent<RCCUIController>().input > 0)
        {
            brake.GetComponent<RCCUIController>().input -= coll.relativeVelocity.magnitude/200;
        }
    }
    /// <summary>
    /// Fills the mission summary labels, writing only to those active in the hierarchy. For ids of
    /// 4 or more, dashes are shown instead of values.
    /// </summary>
    void TextMission(int id)
    {
        if (id < 4)
        {
            if (textConteiner.missionText.gameObject.activeInHierarchy)
            {
                textConteiner.missionText.text = "Cargo: " + misManager[id].nameMission;
            }
            if (textConteiner.moneyForMissionText.gameObject.activeInHierarchy)
            {
                // The salary is taken from the slot matching the mission's complexity: Easy reads
                // index 0, Medium 1 and Hard 2.
                textConteiner.moneyForMissionText.text = "Money: " + misManager[id].moneyForMission[(int)misManager[id].missionComplexity];
            }
            if (textConteiner.xpForMissionText.gameObject.activeInHierarchy)
            {
                textConteiner.xpForMissionText.text = "Experience: " + misManager[id].xpForMission;
            }
        }
        else
        {
            if (textConteiner.missionText.gameObject.activeInHierarchy)
            {
                textConteiner.missionText.text = "Cargo: -";
            }
            if (textConteiner.moneyForMissionText.gameObject.activeInHierarchy)
            {
                textConteiner.moneyForMissionText.text = "Money: -";

            }
            if (textConteiner.xpForMissionText.gameObject.activeInHierarchy)
            {
                textConteiner.xpForMissionText.text = "Experience: -";
            }
        }
    }
    /// <summary>
    /// Per-frame refresh of the mission list buttons, upgrade prices, current stats, booster count,
    /// level and money. It relies on GameManager.stats having an entry at truckContainer.idTruck.
    /// </summary>
    void TextControler()
    {
        for (int i = 0; i < misManager.Length; i++)
        {
            // A locked mission's parent button is disabled and "Locked" is appended to its name.
            // Unlocked entries re-enable the button only while their label is active.
            if (misManager[i].misLocked)
            {
                misManager[i].nameMissionTEXT.gameObject.transform.parent.GetComponent<Button>().interactable = false;
                misManager[i].nameMissionTEXT.text = misManager[i].nameMission + "\nLocked";
            }
            else
            {
                if (misManager[i].nameMissionTEXT != null)
                {
                    if (misManager[i].nameMissionTEXT.gameObject.activeInHierarchy)
                    {
                        misManager[i].nameMissionTEXT.text = misManager[i].nameMission;
                        misManager[i].nameMissionTEXT.gameObject.transform.parent.GetComponent<Button>().interactable = true;
                    }
                }
                if (misManager[i].moneyForMissionTEXT != null)
                {
                    if (misManager[i].moneyForMissionTEXT.gameObject.activeInHierarchy)
                    {
                        misManager[i].moneyForMissionTEXT.text = "Salary: " + misManager[i].moneyForMission[(int)misManager[i].missionComplexity];
                    }
                }
                if (misManager[i].xpForMissionTEXT != null)
                {
                    if (misManager[i].xpForMissionTEXT.gameObject.activeInHierarchy)
                    {
                        misManager[i].xpForMissionTEXT.text = "Experience: " + misManager[i].xpForMission;
                    }
                }
            }
        }

        // количество  Характеристик Для  Окна Апгрейда
        if (GameManager.stats[truckContainer.idTruck].lvlSpeed < 10)
            textConteiner.countSpeed.text = GameManager.priceUpgrade.ToString(); else
        {
            textConteiner.countSpeed.text = "MAX";
            GControler.Instance.speedUpgradeBar.btn.interactable = false;
        }

        if (GameManager.stats[truckContainer.idTruck].lvlManeuverability < 10)
            textConteiner.countManeuverability.text = GameManager.priceUpgrade.ToString();
        else
        {
            textConteiner.countManeuverability.text = "MAX";
            GControler.Instance.maneuverabilityUpgradeBar.btn.interactable = false;
        }

        if (GameManager.stats[truckContainer.idTruck].lvlAcceleration < 10)
            textConteiner.countAccel.text = GameManager.priceUpgrade.ToString();
        else
        {
            textConteiner.countAccel.text = "MAX";
            GControler.Instance.accelerationUpgradeBar.btn.interactable = false;
        }

        if (GameManager.stats[truckContainer.idTruck].lvlBraking < 10)
            textConteiner.countBraking.text = GameManager.priceUpgrade.ToString();
        else
        {
            textConteiner.countBraking.text = "MAX";
            GControler.Instance.brakeUpgradeBar.btn.interactable = false;
        }

        // The health and fuel prices grow with level: 500 + 500 * level. For example, level 3
        // shows 2000, matching what Upgrade charges for codes 10 and 20.
        if (GameManager.stats[truckContainer.idTruck].lvlHealth < 10)
            textConteiner.countHealth.text = (500 + 500 * GameManager.stats[truckContainer.idTruck].lvlHealth).ToString();
        else textConteiner.countHealth.text = "MAX";

        if (GameManager.stats[truckContainer.idTruck].lvlFuel < 10)
            textConteiner.countFuel.text = (500 + 500 * GameManager.stats[truckContainer.idTruck].lvlFuel).ToString();
        else textConteiner.countFuel.text = "MAX";

        // Основные Характеристики
        textConteiner.infoSpeed.text = "Max Speed: " + gameObject.GetComponent<RCCCarControllerV2>().maxspeed;
        textConteiner.infoManeuverability.text = "Maneuverability: " + gameObject.GetComponent<RCCCarControllerV2>().highspeedsteerAngleAtspeed;
        textConteiner.infoAccel.text = "Acceleration: " + gameObject.GetComponent<RCCCarControllerV2>().engineTorque;
        textConteiner.infoBraking.text = "Brake: " + gameObject.GetComponent<RCCCarControllerV2>().brake;
        textConteiner.infoHealth.text = "Health: " + truckContainer.maxHealth;
        textConteiner.infoFuel.text = "Fuel: " + truckContainer.fuelMax;


        textConteiner.busterTxtInShop.text = GControler.Instance.buster.ToString();
        textConteiner.levelText.text = truckContainer.level.ToString();
        textConteiner.moneyCurrentText.text = GameManager.money.ToString();

                
    }
    /// <summary>
    /// Sets each bar's fill as a current/max ratio. For example, 75 health of 150 gives 0.5.
    /// </summary>
    void ImageControler()
    {
        imageConteiner.healthBar.fillAmount = truckContainer.currentHealth / truckContainer.maxHealth;
        imageConteiner.fuelBar.fillAmount = truckContainer.fuelCurrent / truckContainer.fuelMax;
        imageConteiner.xpBar.fillAmount = truckContainer.xpCurrent / truckContainer.xpMax;
        if (truckContainer.missionTaked)
        {
            // Toggled only when the state changes. The first mission frame shows the cargo panel
            // and booster and locks the main mission and shop buttons, and the first frame after
            // the mission reverses this.
            if (!imageConteiner.cargoHealthBar.gameObject.transform.parent.gameObject.activeInHierarchy) {
                imageConteiner.cargoHealthBar.gameObject.transform.parent.gameObject.SetActive(true);
                textConteiner.busterContainer.gameObject.SetActive(true);
                imageConteiner.btnMissOnMain.interactable = false;
                imageConteiner.btnShopOnMain.interactable = false;
            }
            imageConteiner.cargoHealthBar.fillAmount = carg.currentHP / carg.MaxHp;
        }
        else if (imageConteiner.cargoHealthBar.gameObject.transform.parent.gameObject.activeInHierarchy){
            imageConteiner.cargoHealthBar.gameObject.transform.parent.gameObject.SetActive(false);
            textConteiner.busterContainer.gameObject.SetActive(false);
            imageConteiner.btnMissOnMain.interactable = true;
            imageConteiner.btnShopOnMain.interactable = true;
        }

        
    }
    /// <summary>
    /// Only Medium and Hard missions are timed. When the time reaches zero,
    /// GameManager.missionFaild runs and dissmis clears missionTaked, so the countdown stops on the
    /// next frame.
    /// </summary>
    void MissionTimeController()
    {
        if (truckContainer.missionTaked && misManager[truckContainer.misId].missionComplexity != MissionComplexity.Easy)
        {
            if (truckContainer.currentMissionTime > 0)
            {
                truckContainer.currentMissionTime -= Time.deltaTime;
                // The bar is updated every frame with the remaining seconds.
                textConteiner.barMissionTime.SetTime(truckContainer.currentMissionTime);
            }
            else
            {
                truckContainer.currentMissionTime = 0;
                GameManager.missionFaild();
                dissmis();
            }
        }
    }

    /// <summary>
    /// Pays out the finished mission (misId): it adds experience, unlocks the next mission slot and
    /// adds the complexity-based salary. It then reports, clears the mission state, hides trailers,
    /// mission points and the route arrow, and saves.
    /// </summary>
    void MissionComplite()
    {
        truckContainer.xpCurrent += misManager[truckContainer.misId].xpForMission;
        textConteiner.barMissionTime.gameObject.SetActive(false);
        // The last slot has no successor. For example, with six missions, misId 5 gives 6, which
        // equals the length, so nothing is unlocked.
        if (truckContainer.misId + 1 != misManager.Length)
        {
            if (misManager[truckContainer.misId + 1].misLocked)
            {
                // The unlock is written into every truck listed in GControler.truckChanger, so
                // mission progress is shared by all trucks.
                for (int i = 0; i < GControler.Instance.truckChanger.Length; i++)
                {
                    GControler.Instance.truckChanger[i].GetComponent<TruckManager>().misManager[truckContainer.misId + 1].misLocked = false;

                }
            }
        }
        
        // Equivalent to indexing moneyForMission by (int)missionComplexity.
        switch (misManager[truckContainer.misId].missionComplexity)
        {
            case MissionComplexity.Easy:
                {GameManager.money += misManager[truckContainer.misId].moneyForMission[0];
                    break; }
            case MissionComplexity.Medium:
                {
                    GameManager.money += misManager[truckContainer.misId].moneyForMission[1];
                    
                    break;
                }
            case MissionComplexity.Hard:
                {
                    GameManager.money += misManager[truckContainer.misId].moneyForMission[2];
                    break;
                }
        }
        GBNHZshow.Instance.Show("win");
        // Reports an event string through LANRIDORFlurry.Instance, with the mission id appended.
        LANRIDORFlurry.Instance.pSetEventStr("Win Level " + truckContainer.misId);
        truckContainer.movedCargo++;
        truckContainer.missionTaked = false;
        misManager[truckContainer.misId].misTaked = false;
        foreach (GameObject trailer in trailers)
            trailer.SetActive(false);
        foreach (Transform cube in misCube)
        {
            cube.gameObject.SetActive(false);
        }
        GameManager.TextShow("MISSION COMPLETE", Color.green);
        SoundMng.Instance.PlaySound(SoundMng.SoundType.Win);
        
        GControler.Instance.missionArrow[GControler.Instance.idTruck].SetActive(false);
        // Saving comes after the money and unlock changes so they are persisted.
        GameManager.SavePlayerPrefs();
       
    }



    /// <summary>
    /// Starts the chosen mission. It shows the trailer picked by idCargo, binds carg to it with
    /// full cargo HP and sets missionTaked. The second argument is stored as locationId. finishCity
    /// must already be a valid index, because the time bar label reads misManager[finishCity];
    /// MissionSet guarantees this.
    /// </summary>
    public void missionGiver(int mission, int city)
    {
        misManager[mission].misTaked = true;
        misManager[mission].locationId = city;
        
        trailers[misManager[mission].idCargo].SetActive(true);
        // Multiplying by zero clears any velocity the trailer kept from earlier use before it is
        // attached.
        trailers[misManager[mission].idCargo].GetComponent<Rigidbody>().velocity *= 0;
        carg = trailers[misManager[mission].idCargo].GetComponent<CargoManager>();
        carg.currentHP = carg.MaxHp;
        truckContainer.missionTaked = true;
        GControler.Instance.isNewPoint = true;
        LANRIDORFlurry.Instance.pSetEventStr("Start Level " + mission);
         textConteiner.barMissionTime.SetText(misManager[finishCity].nameMission);
        textConteiner.barMissionTime.gameObject.SetActive(true);

        TextMission(mission);
    }


    /// <summary>
    /// Derives the stats from this truck's saved levels: +20 health and +20 fuel per level, +5 max
    /// speed, +5 steering angle, +250 torque and +60 brake. For example, startAcceleration 1000 at
    /// level 2 gives 1500 torque. Health and fuel are refilled to the new maximums.
    /// </summary>
    public void SetVariables()
    {
        rccCont = gameObject.GetComponent<RCCCarControllerV2>();

        truckContainer.maxHealth = truckContainer.startHealth + 20 * GameManager.stats[truckContainer.idTruck].lvlHealth;
        truckContainer.currentHealth = truckContainer.maxHealth;

        truckContainer.fuelMax = truckContainer.startFuel + 20 * GameManager.stats[truckContainer.idTruck].lvlFuel;
        truckContainer.fuelCurrent = truckContainer.fuelMax;

        rccCont.maxspeed = truckContainer.startSpeed + 5 * GameManager.stats[truckContainer.idTruck].lvlSpeed;

        rccCont.highspeedsteerAngleAtspeed = truckContainer.startManeuverability + 5* GameManager.stats[truckContainer.idTruck].lvlManeuverability;

        rccCont.engineTorque = truckContainer.startAcceleration + 250 * GameManager.stats[truckContainer.idTruck].lvlAcceleration;

        rccCont.brake = truckContainer.startBraking + 60 * GameManager.stats[truckContainer.idTruck].lvlBraking;
        
        // Brings the shared upgrade bars in line with this truck's levels.
        GameManager.speedUpgradeBar.UpdateVisualBar(GameManager.stats[truckContainer.idTruck].lvlSpeed);
        GameManager.maneuverabilityUpgradeBar.UpdateVisualBar(GameManager.stats[truckContainer.idTruck].lvlManeuverability);
        GameManager.accelerationUpgradeBar.UpdateVisualBar(GameManager.stats[truckContainer.idTruck].lvlAcceleration);
        GameManager.brakeUpgradeBar.UpdateVisualBar(GameManager.stats[truckContainer.idTruck].lvlBraking);
    }

    /// <summary>
    /// Writes the given levels into the shared stats for this truck, then reapplies the four
    /// driving formulas. Health and fuel are left unchanged.
    /// </summary>
    public void SetStartVariables(int _lvlSpeed, int _lvlManeuverability, int _lvlAcceleration, int _lvlBraking)
    {
        GameManager.stats[truckContainer.idTruck].lvlSpeed = _lvlSpeed;
        GameManager.stats[truckContainer.idTruck].lvlManeuverability = _lvlManeuverability;
        GameManager.stats[truckContainer.idTruck].lvlAcceleration = _lvlAcceleration;
        GameManager.stats[truckContainer.idTruck].lvlBraking = _lvlBraking;

        gameObject.GetComponent<RCCCarControllerV2>().maxspeed = truckContainer.startSpeed + 5 * GameManager.stats[truckContainer.idTruck].lvlSpeed;

        gameObject.GetComponent<RCCCarControllerV2>().highspeedsteerAngleAtspeed = truckContainer.startManeuverability + 5 * GameManager.stats[truckContainer.idTruck].lvlManeuverability;

        gameObject.GetComponent<RCCCarControllerV2>().engineTorque = truckContainer.startAcceleration + 250 * GameManager.stats[truckContainer.idTruck].lvlAcceleration;

        gameObject.GetComponent<RCCCarControllerV2>().brake = truckContainer.startBraking + 60 * GameManager.stats[truckContainer.idTruck].lvlBraking;

        GameManager.speedUpgradeBar.UpdateVisualBar(GameManager.stats[truckContainer.idTruck].lvlSpeed);
        GameManager.maneuverabilityUpgradeBar.UpdateVisualBar(GameManager.stats[truckContainer.idTruck].lvlManeuverability);
        GameManager.accelerationUpgradeBar.UpdateVisualBar(GameManager.stats[truckContainer.idTruck].lvlAcceleration);
        GameManager.brakeUpgradeBar.UpdateVisualBar(GameManager.stats[truckContainer.idTruck].lvlBraking);
    }

    /// <summary>
    /// Abandons the current mission. It hides trailers and mission points, clears misTaked on every
    /// slot, resets misId to 0, and clears missionInSearch so the next MissionSearchRnd draws a new
    /// route. finishCity is not reset here.
    /// </summary>
    public void dissmis()
    {
        foreach (GameObject trailer in trailers)
            trailer.SetActive(false);
        for (int i = 0; i < misManager.Length; i++)
        {
            misManager[i].misTaked = false;
        }
        foreach (Transform cube in misCube)
        {
            cube.gameObject.SetActive(false);
        }
        truckContainer.misId = 0;
        truckContainer.missionTaked = false;
       
        missionInSearch = false;
        GControler.Instance.missionArrow[GControler.Instance.idTruck].SetActive(false);
        textConteiner.barMissionTime.gameObject.SetActive(false);
    }

    /// <summary>
    /// Paid service request: true buys refuelling for 1000 and false buys repair for 1500. Money is
    /// taken only if no service is running and funds suffice. Update then does the filling, and it
    /// advances only while no mission is taken.
    /// </summary>
    public void ReSpawn(bool fuel)
    {
        
        if (fuel)
        {
            if (!iPressed && GameManager.money >= 1000)
            {
                GameManager.money -= 1000;
                isRefuels = true;
                iPressed = true;
                
            }

        }
        else
        {
            if (!iPressed && GameManager.money >= 1500)
            {
                GameManager.money -= 1500;
                isRepair = true;
                iPressed = true;
            }
        }
    }

    /// <summary>
    /// Upgrade codes 0 to 3 (speed, maneuverability, acceleration, braking) cost the flat
    /// priceUpgrade. Codes 10 (health) and 20 (fuel) cost 500 + 500 * level. Each purchase needs
    /// enough money and a level below 10.
    /// </summary>
    public void Upgrade(int i)
    {
        if (i == 0)
        {
            if (GameManager.money >= GameManager.priceUpgrade && GameManager.stats[truckContainer.idTruck].lvlSpeed < 10)
            {
                GameManager.money -= GameManager.priceUpgrade;

                GameManager.stats[truckContainer.idTruck].lvlSpeed++;
                // Counts purchases. The total is written to PlayerPrefs at the end of every call,
                // including calls whose purchase failed.
                GControler.Instance.countUpgrAds++;
                gameObject.GetComponent<RCCCarControllerV2>().maxspeed = truckContainer.startSpeed + 5 * GameManager.stats[truckContainer.idTruck].lvlSpeed;
                GameManager.SavePlayerPrefs();

                GameManager.speedUpgradeBar.UpdateVisualBar(GameManager.stats[truckContainer.idTruck].lvlSpeed);

                LANRIDORFlurry.Instance.pSetEventNameKeyVal("Upgrade" + truckContainer.idTruck, "MaxSpeed", GameManager.stats[truckContainer.idTruck].lvlSpeed.ToString());

                SoundMng.Instance.PlaySound(SoundMng.SoundType.Buy);
            }
        }
        if (i == 1)
        {
            if (GameManager.money >= GameManager.priceUpgrade && GameManager.stats[truckContainer.idTruck].lvlManeuverability < 10)
            {
                GameManager.money -= GameManager.priceUpgrade;

                GameManager.stats[truckContainer.idTruck].lvlManeuverability++;
                GControler.Instance.countUpgrAds++;
                gameObject.GetComponent<RCCCarControllerV2>().highspeedsteerAngleAtspeed = truckContainer.startManeuverability + 5 * GameManager.stats[truckContainer.idTruck].lvlManeuverability;
                GameManager.SavePlayerPrefs();

                GameManager.maneuverabilityUpgradeBar.UpdateVisualBar(GameManager.stats[truckContainer.idTruck].lvlManeuverability);

                LANRIDORFlurry.Instance.pSetEventNameKeyVal("Upgrade" + truckContainer.idTruck, "Maneuverability", GameManager.stats[truckContainer.idTruck].lvlManeuverability.ToString());

                SoundMng.Instance.PlaySound(SoundMng.SoundType.Buy);
            }
        }
        if (i == 2)
        {
            if (GameManager.money >= GameManager.priceUpgrade && GameManager.stats[truckContainer.idTruck].lvlAcceleration < 10)
            {
                GameManager.money -= GameManager.priceUpgrade;

                GameManager.stats[truckContainer.idTruck].lvlAcceleration++;
                GControler.Instance.countUpgrAds++;
                gameObject.GetComponent<RCCCarControllerV2>().engineTorque = truckContainer.startAcceleration + 250 * GameManager.stats[truckContainer.idTruck].lvlAcceleration;
                GameManager.SavePlayerPrefs();
                GameManager.accelerationUpgradeBar.UpdateVisualBar(GameManager.stats[truckContainer.idTruck].lvlAcceleration);

                LANRIDORFlurry.Instance.pSetEventNameKeyVal("Upgrade" + truckContainer.idTruck, "Acceleration", GameManager.stats[truckContainer.idTruck].lvlAcceleration.ToString());

                SoundMng.Instance.PlaySound(SoundMng.SoundType.Buy);
            }
        }
        if (i == 3)
        {
            if (GameManager.money >= GameManager.priceUpgrade && GameManager.stats[truckContainer.idTruck].lvlBraking < 10)
            {
                GameManager.money -= GameManager.priceUpgrade;

                GameManager.stats[truckContainer.idTruck].lvlBraking++;
                GControler.Instance.countUpgrAds++;
                gameObject.GetComponent<RCCCarControllerV2>().brake = truckContainer.startBraking + 60 * GameManager.stats[truckContainer.idTruck].lvlBraking;
                GameManager.SavePlayerPrefs();
                GameManager.brakeUpgradeBar.UpdateVisualBar(GameManager.stats[truckContainer.idTruck].lvlBraking);

                LANRIDORFlurry.Instance.pSetEventNameKeyVal("Upgrade" + truckContainer.idTruck, "Braking", GameManager.stats[truckContainer.idTruck].lvlBraking.ToString());

                SoundMng.Instance.PlaySound(SoundMng.SoundType.Buy);
            }
        }

        if (i == 10)
        {
            // For example, at lvlHealth 4 the cost is 2500. After the purchase, maxHealth becomes
            // startHealth + 100 and health is refilled to it.
            if (GameManager.money >= 500 + 500 * GameManager.stats[truckContainer.idTruck].lvlHealth && GameManager.stats[truckContainer.idTruck].lvlHealth < 10)
            {

                GameManager.money -= 500 + 500 * GameManager.stats[truckContainer.idTruck].lvlHealth;

                GameManager.stats[truckContainer.idTruck].lvlHealth++;
                GControler.Instance.countUpgrAds++;
                truckContainer.maxHealth = truckContainer.startHealth + 20 * GameManager.stats[truckContainer.idTruck].lvlHealth;
                truckContainer.currentHealth = truckContainer.maxHealth;
                GameManager.SavePlayerPrefs();
            }
        }
        if (i == 20)
        {
            if (GameManager.money >= 500 + 500 * GameManager.stats[truckContainer.idTruck].lvlFuel && GameManager.stats[truckContainer.idTruck].lvlFuel < 10)
            {
                GameManager.money -= 500 + 500 * GameManager.stats[truckContainer.idTruck].lvlFuel;

                GameManager.stats[truckContainer.idTruck].lvlFuel++;
                GControler.Instance.countUpgrAds++;
                truckContainer.fuelMax = truckContainer.startFuel + 20 * GameManager.stats[truckContainer.idTruck].lvlFuel;
                truckContainer.fuelCurrent = truckContainer.fuelMax;
                GameManager.SavePlayerPrefs();
            }
        }
        PlayerPrefs.SetInt("countUpgrAds", GControler.Instance.countUpgrAds);
    }

    /// <summary>
    /// Cycles the light sets 0 → 1 → 2 → 0, leaving exactly one active. It needs at least three
    /// entries, and since lightId starts at 0, the first call enables index 1.
    /// </summary>
    public void LightsController()
    {
        foreach (GameObject light in lights)
        {
            light.SetActive(false);
        }
        lightId++;
        if (lightId > 2)
            lightId = 0;
        lights[lightId].SetActive(true);
    }

    /// <summary>
    /// Prepares a mission picked by id without giving it yet. It shows only that mission point with
    /// a random cargo model, records misId and loads the timer for Medium or Hard. finishCity is
    /// left as is, so MissionSet may fall back to the last point.
    /// </summary>
    public void MissionSearch(int id)
    {
        GControler.Instance.isNewPoint = false;
        distToCube = 9999999f;
        GControler.Instance.isADS = false;
        foreach (Transform cube in misCube)
        {
            cube.gameObject.SetActive(false);
        }
        GControler.Instance.MisNumber = id;
        // The integer Random.Range excludes its upper bound, giving 0 to 3. Both trailers and each
        // point's cargos therefore need at least four entries.
        misManager[id].idCargo = Random.Range(0, 4);
        misCube[id].gameObject.SetActive(true);
        misCube[id].GetComponent<missionGiverCargo>().cargos[misManager[id].idCargo].SetActive(true);
        truckContainer.misId = id;

        switch (misManager[id].missionComplexity)
        {
            case MissionComplexity.Easy:
                {
                    textConteiner.barMissionTime.gameObject.SetActive(false);
                    textConteiner.barMissionTime.SetTime(0);
                    break;
                }
            case MissionComplexity.Medium:
                {
                    truckContainer.currentMissionTime = misManager[id].timeForMission[1];
                    textConteiner.barMissionTime.gameObject.SetActive(true);

                    textConteiner.barMissionTime.SetTime(truckContainer.currentMissionTime);
                    break;
                }
            case MissionComplexity.Hard:
                {
                    truckContainer.currentMissionTime = misManager[id].timeForMission[2];
                    textConteiner.barMissionTime.gameObject.SetActive(true);

                    textConteiner.barMissionTime.SetTime(truckContainer.currentMissionTime);
                    break;
                }
        }
    }

    
    /// <summary>
    /// While a route is already pending, it only repeats the route hint, and only when the fail
    /// text panel is not showing. Otherwise it draws a new start and destination and prepares the
    /// start exactly as MissionSearch does.
    /// </summary>
    public void MissionSearchRnd()
    {
            if(missionInSearch) {
                if (!GControler.Instance.failText.transform.parent.gameObject.activeInHierarchy)
                {
                    GControler.Instance.TextShow("Deliver cargo from\n" + misManager[truckContainer.misId].nameMission + " to " + misManager[finishCity].nameMission, new Color(253f / 255f, 239f / 255f, 170f / 255f));
                
                }
            }
            else
            {
            int random;
            foreach (Transform cube in misCube)
            {
                cube.gameObject.SetActive(false);
            }
                
            GControler.Instance.isNewPoint = false;
            // Redraws until the start point is at least 2000 units from the truck and differs from
            // the destination. The loop only ends if misCube has at least two entries and at least
            // one of them is that far away.
            do
            {
                random = Random.Range(0, misCube.Length);
                finishCity = Random.Range(0, misCube.Length);
            } while ((Vector3.Distance(gameObject.transform.position, misCube[random].position) < 2000) || random == finishCity);
            GControler.Instance.TextShow("Deliver cargo from\n" + misManager[random].nameMission + " to " + misManager[finishCity].nameMission, new Color(253f / 255f, 239f / 255f, 170f / 255f));
            // Stays set until MissionSet or dissmis clears it, so repeated calls keep the same
            // route.
            missionInSearch = true;
            GControler.Instance.MisNumber = random;
            misManager[random].idCargo = Random.Range(0, 4);
            misCube[random].gameObject.SetActive(true);
            misCube[random].GetComponent<missionGiverCargo>().cargos[misManager[random].idCargo].SetActive(true);
            truckContainer.misId = random;

            switch (misManager[random].missionComplexity)
            {
                case MissionComplexity.Easy:
                    {
                        textConteiner.barMissionTime.gameObject.SetActive(false);
                        textConteiner.barMissionTime.SetTime(0);
                        break;
                    }
                case MissionComplexity.Medium:
                    {
                        truckContainer.currentMissionTime = misManager[random].timeForMission[1];
                        textConteiner.barMissionTime.gameObject.SetActive(true);

                        textConteiner.barMissionTime.SetTime(truckContainer.currentMissionTime);
                        break;
                    }
                case MissionComplexity.Hard:
                    {
                        truckContainer.currentMissionTime = misManager[random].timeForMission[2];
                        textConteiner.barMissionTime.gameObject.SetActive(true);

                        textConteiner.barMissionTime.SetTime(truckContainer.currentMissionTime);
                        break;
                    }
            }
        }

    }
    /// <summary>
    /// Shown while the truck sits in a fuel or repair zone that offers service.
    /// </summary>
    public GameObject stop;
    bool missionInSearch = false;
    /// <summary>
    /// Gives the prepared mission (misId) with finishCity as its destination. If none was drawn,
    /// the last mission point is used, and the destination point is shown.
    /// </summary>
    public void MissionSet()
    {if (finishCity < 0)
        {
            finishCity = misCube.Length - 1;
        }

        missionGiver(truckContainer.misId, finishCity);

        misCube[finishCity].gameObject.SetActive(true);
        missionInSearch = false;
    }

    /// <summary>
    /// Spends one booster to restore a tenth of the cargo's MaxHp, clamped to MaxHp. For example,
    /// with MaxHp 100, 95 becomes 105 and is then clamped to 100. It requires an active mission, a
    /// booster in stock, and currentHP below the literal 100.
    /// </summary>
    public void RepairCargo()
    {
        if (truckContainer.missionTaked && GControler.Instance.buster  > 0)
        {
            if (carg.currentHP < 100)
            {
                textConteiner.busterContainer.Use();
                textConteiner.busterContainer.NumBuster -= 1;
                textConteiner.busterTxtInShop.text = GControler.Instance.buster.ToString();
                carg.currentHP += carg.MaxHp / 10;
                carg.currentHP = Mathf.Clamp(carg.currentHP, 0, carg.MaxHp);

                // Reports an event key through LANRIDORFlurry.Instance, with the mission id as its
                // value.
                LANRIDORFlurry.Instance.pSetEventKeyVal("Use booster", truckContainer.misId.ToString());
                
            }
        }
    }
    PhysicMaterial snowPhysicsMaterial;

    

    /// <summary>
    /// Casts a ray down from each rear wheel. When the ray hits a collider with the snow material
    /// at a speed of at least speedForWheelDust and not reversing, that side's dust is switched on;
    /// lower speed or another surface switches it off. A missed raycast leaves the state unchanged.
    /// </summary>
    void FireWheelDust()
    {
        if (wheelDustL == null || wheelDustL.Length == 0)
        {
            return;
        }
        RaycastHit hit;
        if (Physics.Raycast(rccCont.RearLeftWheelCollider.transform.position, -gameObject.transform.up, out hit))
        {
            // Collider.material returns a runtime instance whose name carries the " (Instance)"
            // suffix, so the loaded asset's name is compared with that suffix added.
            if (hit.collider.material.name == snowPhysicsMaterial.name + " (Instance)")
            {
                // The first particle system's active state stands for the whole group, so the
                // group is enabled only when it is currently off.
                if (!wheelDustL[0].gameObject.activeInHierarchy && rccCont.speed >= speedForWheelDust && !rccCont.reversing)
                {
                    foreach (ParticleSystem wheelDust in wheelDustL)
                        wheelDust.gameObject.SetActive(true);
                }
                else if (rccCont.speed < speedForWheelDust)
                {
                    foreach (ParticleSystem wheelDust in wheelDustL)
                        wheelDust.gameObject.SetActive(false);
                }
            }
            else
            {
                if (wheelDustL[0].gameObject.activeInHierarchy)
                {
                    foreach (ParticleSystem wheelDust in wheelDustL)
                        wheelDust.gameObject.SetActive(false);
                }
            }
        }
        // An empty left array returns earlier, so the right side is then never processed either.
        if (wheelDustR == null || wheelDustR.Length == 0)
        {
            return;
        }
        if (Physics.Raycast(rccCont.RearRightWheelCollider.transform.position, -gameObject.transform.up, out hit))
        {
            if (hit.collider.material.name == snowPhysicsMaterial.name + " (Instance)")
            {
                if (!wheelDustR[0].gameObject.activeInHierarchy && rccCont.speed >= speedForWheelDust && !rccCont.reversing)
                {
                    foreach (ParticleSystem wheelDust in wheelDustR)
                        wheelDust.gameObject.SetActive(true);
                }
                else if (rccCont.speed < speedForWheelDust)
                {
                    foreach (ParticleSystem wheelDust in wheelDustR)
                        wheelDust.gameObject.SetActive(false);
                }
            }
            else
            {
                if (wheelDustR[0].gameObject.activeInHierarchy)
                {
                    foreach (ParticleSystem wheelDust in wheelDustR)
                        wheelDust.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// The dust check runs once per physics step, not once per rendered frame.
    /// </summary>
    void FixedUpdate()
    {
        FireWheelDust();
    }

    /// <summary>
    /// Speed threshold, in the controller's speed units, at or above which snow dust turns on.
    /// </summary>
    private float speedForWheelDust = 10f;
}
