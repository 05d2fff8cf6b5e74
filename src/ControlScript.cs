/*
 * Sets up a driving scene and routes input to the chosen vehicle. On Start it copies inspector
 * settings into static fields that other scripts read: input names, the spawn pose for the current
 * level, the camera, the HUD boost materials and the tire-mark settings. It then selects the
 * vehicle at SelectedVehicle. Selecting a vehicle pushes shift and boost settings into its
 * VehicleParent, points the camera and HUD at it and re-runs their Start. Update refreshes the
 * static time deltas each frame, and the click handlers forward UI input to the selected vehicle's
 * VehicleParent.
 */
using System;
using UnityEngine;

[Serializable]
public class ControlScript : MonoBehaviour
{
    /// <summary>
    /// Frame time in milliseconds scaled by Time.timeScale, refreshed in each Update, so it drops
    /// to zero while the game is paused.
    /// </summary>
    [NonSerialized]
    public static float delta;

    [NonSerialized]
    public static float frameDelta;

    [NonSerialized]
    public static float fixedDelta;

    public bool noMenu;

    public bool noHud;

    private GameObject vehicle;

    /// <summary>
    /// -1 means no vehicle is selected; SelectVehicleAtIndex skips selection for this value.
    /// </summary>
    private int vehicleIndex = -1;

    public GameObject newVehicle;

    public VehicleParent newVehicleScript;

    public GameObject[] vehicles;

    public System.Collections.ArrayList instantiatedVehicles;

    [NonSerialized]
    public static Vector3 spawnPoint;

    public Vector3[] spawnPointSet;

    [NonSerialized]
    public static Vector3 spawnRot;

    public Vector3[] spawnRotation;

    public Transform mainCam;

    [NonSerialized]
    public static Transform cam;

    [NonSerialized]
    public static CameraScript camScript;

    public GameObject title;

    private bool automaticShift = true;

    private int boostType;

    public bool useMetricUnits;

    [NonSerialized]
    public static bool metricUnits;

    public bool setBoostPower = true;

    public Transform hud;

    public Material[] hudBoostMaterials;

    private HUDScript hudScript;

    [NonSerialized]
    public static Material[] boostMaterials;

    public float fallLimit = -300;

    [NonSerialized]
    public static Transform tireMark;

    public Transform tireMarkObject;

    [NonSerialized]
    public static int tireMarkLength;

    public int tireMarkLengthSet = 100;

    [NonSerialized]
    public static int tireMarkQuality;

    public int tireMarkQualitySet = 10;

    [NonSerialized]
    public static int tireMarkTime;

    public int tireMarkTimeSet = 10000;

    /// <summary>
    /// These static input names are copied from the matching instance fields in Start. Other
    /// scripts can read them without a reference to this component, and they stay null until Start
    /// has run.
    /// </summary>
    [NonSerialized]
    public static string accelAxisStatic;

    [NonSerialized]
    public static string gasAxisStatic;

    [NonSerialized]
    public static string brakeAxisStatic;

    [NonSerialized]
    public static string steerAxisStatic;

    [NonSerialized]
    public static string flipAxisStatic;

    [NonSerialized]
    public static string rollAxisStatic;

    [NonSerialized]
    public static string boostButtonStatic;

    [NonSerialized]
    public static string ebrakeButtonStatic;

    [NonSerialized]
    public static string upShiftButtonStatic;

    [NonSerialized]
    public static string downShiftButtonStatic;

    [NonSerialized]
    public static string camAxisXStatic;

    [NonSerialized]
    public static string camAxisYStatic;

    [NonSerialized]
    public static string changeCamModeButtonStatic;

    [NonSerialized]
    public static string changeCamPosButtonStatic;

    [NonSerialized]
    public static string lookBackButtonStatic;

    [NonSerialized]
    public static string resetButtonStatic;

    [NonSerialized]
    public static string respawnButtonStatic;

    [NonSerialized]
    public static string restartButtonStatic;

    public string accelAxis = "Accel";

    public string gasAxis = "Gas";

    public string brakeAxis = "Brake";

    public string steerAxis = "Horizontal";

    public string flipAxis = "Vertical";

    public string rollAxis = "Roll";

    public string boostButton = "Boost";

    public string ebrakeButton = "EBrake";

    public string upShiftButton = "UpShift";

    public string downShiftButton = "DownShift";

    public string camAxisX = "CameraX";

    public string camAxisY = "CameraY";

    public string changeCamModeButton = "Camera Mode";

    public string changeCamPosButton = "Camera Pos";

    public string lookBackButton = "Fire2";

    public string resetButton = "Reset";

    public string respawnButton = "Respawn";

    public string restartButton = "Restart";

    public bool isStartGame;

    /// <summary>
    /// Used as an index into vehicles when the game starts, so it must be a valid index there or
    /// -1.
    /// </summary>
    public int SelectedVehicle = 12;

    public bool isAutomaticShift = true;

    public int boostTypeNum = 1;

    public int qualityLevelZeroOrOne;

    public bool isMetricUnit;

    [HideInInspector]
    public GameObject Character;

    public GameController Controller;

    public RectTransform Arrow;

    public virtual void Start()
    {
        var target = float.PositiveInfinity;

        Controller = GetComponent<GameController>();

        Character = GameObject.FindGameObjectWithTag("Player");

        accelAxisStatic = accelAxis;

        gasAxisStatic = gasAxis;

        brakeAxisStatic = brakeAxis;

        steerAxisStatic = steerAxis;

        flipAxisStatic = flipAxis;

        rollAxisStatic = rollAxis;

        boostButtonStatic = boostButton;

        ebrakeButtonStatic = ebrakeButton;

        upShiftButtonStatic = upShiftButton;

        downShiftButtonStatic = downShiftButton;

        camAxisXStatic = camAxisX;

        camAxisYStatic = camAxisY;

        changeCamModeButtonStatic = changeCamModeButton;

        changeCamPosButtonStatic = changeCamPosButton;

        lookBackButtonStatic = lookBackButton;

        resetButtonStatic = resetButton;

        respawnButtonStatic = respawnButton;

        restartButtonStatic = restartButton;

        // Both spawn arrays are indexed by the current level number, so each needs an entry for
        // every level that uses this scene.
        spawnPoint = spawnPointSet[GameConstants.LevelNo];

        spawnRot = spawnRotation[GameConstants.LevelNo];

        cam = mainCam;

        boostMaterials = hudBoostMaterials;

        metricUnits = useMetricUnits;

        tireMark = tireMarkObject;

        tireMarkLength = tireMarkLengthSet;

        tireMarkQuality = tireMarkQualitySet;

        tireMarkTime = tireMarkTimeSet;

        if (noMenu && title)
        {
            title.SetActive(false);
        }

        // SelectVehicle dereferences camScript and hudScript, so selecting a vehicle needs cam and
        // hud to be assigned here first.
        if (cam)
        {
            camScript = cam.GetComponent<CameraScript>();
        }

        if (hud)
        {
            hudScript = hud.GetComponent<HUDScript>();
        }

        Application.targetFrameRate = (int)target;

        boostType = boostTypeNum;

        automaticShift = isAutomaticShift;

        Debug.Log("Starting Game 1");
        // This runs last because vehicle selection reads boostType, automaticShift, camScript and
        // hudScript, which are all set above.
        StartGame();
    }

    /// <summary>
    /// Needs a selected vehicle, because it uses newVehicle and newVehicleScript. It tells the
    /// vehicle it was deselected, then moves the Character to the vehicle's door transform, copying
    /// both position and rotation.
    /// </summary>
    public virtual void SetCharacterPositionOutsideSelectedVehicle()
    {
        newVehicle.SendMessage("DidUnSelected");
        Character.transform.position = newVehicleScript.CharacterDoorEnterLeaveTransform.transform.position;
        Character.transform.rotation = newVehicleScript.CharacterDoorEnterLeaveTransform.transform.rotation;
    }

    public virtual void Update()
    {
        // For example, an unscaled frame of 0.016 s at timeScale 0.5 gives delta 8 and frameDelta
        // 16.
        delta = Time.unscaledDeltaTime * 1000 * Time.timeScale;

        frameDelta = Time.unscaledDeltaTime * 1000;

        if (Input.GetButtonDown(restartButton))
        {
            // The time scale is reset before reloading because it is global and would otherwise
            // carry a pause or slow motion into the reloaded scene.
            Time.timeScale = 1;

            Application.LoadLevel(Application.loadedLevel);
        }
    }

    public virtual void FixedUpdate()
    {
        // This is the fixed step in hundredths of a second, so the default 0.02 s step gives 2.
        fixedDelta = Time.fixedDeltaTime * 100;
    }

    public virtual void StartGame()
    {
        isStartGame = true;

        vehicleIndex = SelectedVehicle;

        Debug.Log("Starting Game 2");

        this.SelectVehicleAtIndex(SelectedVehicle);
    }

    /// <summary>
    /// Stores the index, then selects only when it is not -1. Any other value must be a valid index
    /// into vehicles.
    /// </summary>
    public virtual void SelectVehicleAtIndex(int value)
    {
        Debug.Log("Puting Vehicle 3 ");
        SelectedVehicle = value;

        vehicleIndex = SelectedVehicle;
        if (vehicleIndex != -1)
        {
            SelectVehicle(vehicles[vehicleIndex]);
        }
    }

    /// <summary>
    /// A linear search by reference that returns the first matching index, or -1 if go is not in
    /// vehicles.
    /// </summary>
    public virtual int GetVehicleIndex(GameObject go)
    {
        var i = 0;

        while (i < vehicles.Length)
        {
            if (vehicles[i] == go)
            {
                return i;
            }
            i++;
        }

        return -1;
    }

    /// <summary>
    /// Settings flow one way into the vehicle's VehicleParent. After that, the camera and HUD
    /// retarget to it and it is sent "DidSelected" last, once everything points at it.
    /// </summary>
    public virtual void SelectVehicle(GameObject go)
    {
        vehicle = go;

        newVehicle = vehicle;

        newVehicleScript = newVehicle.GetComponent<VehicleParent>();

        newVehicleScript.autoShift = automaticShift;

        newVehicleScript.boostType = boostType;

        Debug.Log("Puting Vehicle 4 ");
        // Each boost type only raises burn rate and power to a floor and never lowers them. For
        // type 2, a burn rate of 1 becomes 5 and a power of 0.5 becomes 0.8. Types other than 2, 3
        // and 4 leave both values unchanged.
        if (setBoostPower)
        {
            if (boostType == 2)
            {
                newVehicleScript.boostBurnRate = Mathf.Max(5, newVehicleScript.boostBurnRate);

                newVehicleScript.boostPower = Mathf.Max(.8F, newVehicleScript.boostPower);
            }

            if (boostType == 3)
            {
                newVehicleScript.boostBurnRate = Mathf.Max(3, newVehicleScript.boostBurnRate);
            }

            if (boostType == 4)
            {
                newVehicleScript.boostBurnRate = Mathf.Max(3, newVehicleScript.boostBurnRate);

                newVehicleScript.boostPower = Mathf.Max(2, newVehicleScript.boostPower);
            }
        }

        Debug.Log("Puting Vehicle 5 ");
        camScript.target = newVehicle.transform;

        Debug.Log("Puting Vehicle 6 ");
        // Start is called again by hand so the camera reinitializes for the new target, since
        // Unity calls Start only once per component.
        camScript.Start();

        Debug.Log("Puting Vehicle 7 ");

        Debug.Log("Puting Vehicle 8 ");
        hud.gameObject.SetActive(true);

        hudScript.target = newVehicle.transform;

        // The HUD is activated first and then re-initialized for the new target, in the same way
        // as the camera.
        hudScript.Start();

        if (title)
        {
            title.SetActive(false);
        }

        go.SendMessage("DidSelected");
    }

    /// <summary>
    /// This and the following handlers forward input straight to the selected vehicle, so they need
    /// SelectVehicle to have run first.
    /// </summary>
    public virtual void RaceClick(float raceInput)
    {
        newVehicleScript.RaceController(raceInput);
    }

    public virtual void BreaknReverseClick(float raceInput)
    {
        newVehicleScript.BreaknReverseController(raceInput);
    }

    public virtual void ArrowSteeringClick(float aInput)
    {
        newVehicleScript.StreeingControl(aInput);
    }

    public virtual void ArrowVerticalClick(float aInput)
    {
        newVehicleScript.VerticalInputControl(aInput);
    }

    public virtual void HandBreakDownEI(float raceInput)
    {
        newVehicleScript.HandBreakEbrakeInput(raceInput);
    }

    public virtual void HandBreakEB(bool raceInput)
    {
        newVehicleScript.HandBreakEbrakeButton(raceInput);
    }

    public virtual void HandBreakEBD(bool raceInput)
    {
        newVehicleScript.HandBreakEbrakeButtonDown(raceInput);
    }

    public virtual void BBPress(bool raceInput)
    {
        newVehicleScript.boostButtonPress(raceInput);
    }

    public virtual void BBDPress(bool raceInput)
    {
        newVehicleScript.boostButtonDownPress(raceInput);
    }

    public virtual void BBUPress(bool raceInput)
    {
        newVehicleScript.boostButtonUpPress(raceInput);
    }

    public virtual void BoostRaceClick(float raceInput)
    {
    }

    public virtual void OnGUI()
    {
    }
}
