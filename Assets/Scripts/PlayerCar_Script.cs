/*
 * Drives the player's vehicle on an endless highway and keeps the road, traffic and pickups moving
 * ahead of it. Each frame, Update turns the average front-wheel rpm into engine rpm, a gear and an
 * engine pitch. It applies torque up to GameControl's speed limit, steers from tilt or the
 * horizontal axis, and then hands off to SetTracks, placeVehicles and the pickup placers as the
 * car passes distance thresholds along z. Start must run before Update, because it finds the scene
 * objects, copies the lane coordinates and builds the inactive vehicle pools that later placements
 * reuse. Collisions lower the static health value, and OnGUI draws it as a bar. Isfire, Rocket and
 * BrakeReverse are static flags that this class reads but never sets to true itself.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerCar_Script : MonoBehaviour
{
    #region ..:: GLOBAL DECLERATION SECTION ::..

    #region ..::Variable Declerations::..

    /// <summary>
    /// Only the two front wheel colliders are driven, steered and braked here. Their rpm is also
    /// the only input to EngineRPM and ShiftGears.
    /// </summary>
    public WheelCollider FrontRightWheel;
    public WheelCollider FrontLeftWheel;
    /// <summary>
    /// Indexed by CurrentGear every frame, so it must not be empty. EngineTorque is divided by the
    /// current ratio, so a ratio of zero gives unbounded torque.
    /// </summary>
    public float[] GearRatio;
    /// <summary>
    /// Stays a valid index into GearRatio, since ShiftGears only assigns indices it took from that
    /// array.
    /// </summary>
    public int CurrentGear;
    /// <summary>
    /// Drive torque before the gear ratio and ControlFactor. For example, 1000 / 2 * 0.9 gives 450
    /// in a gear with ratio 2.
    /// </summary>
    public float EngineTorque = 1000.0f;
    /// <summary>
    /// ShiftGears looks for a new gear once EngineRPM reaches this value. Update also divides by it
    /// to set the engine pitch.
    /// </summary>
    public float MaxEngineRPM = 6000.0f;
    /// <summary>
    /// ShiftGears looks for a lower-rpm gear once EngineRPM drops to this value or below.
    /// </summary>
    public float MinEngineRPM = 3000.0f;
    /// <summary>
    /// Recomputed at the start of each Update as the average front-wheel rpm times the current gear
    /// ratio.
    /// </summary>
    float EngineRPM;
    /// <summary>
    /// Cached in Awake. placeVehicles and the firing methods read the car's position and rotation
    /// through it.
    /// </summary>
    Transform _transform;

    /// <summary>
    /// Static, so every script shares one value. It holds the rigidbody's speed in units per
    /// second, truncated to an int, and feeds traffic spacing and steering.
    /// </summary>
    [System.NonSerialized]
    public static int CurrentSpeed = 0;
    int PrevSpeed = 0;


    public AudioClip au_bikeSound;
    public AudioClip au_crashSound;

    [System.NonSerialized]
    public static float progress = 5;
    /// <summary>
    /// Reset to 100 in Start, because statics outlive a scene reload. It drops by 10 per counted
    /// traffic hit and by 50 per rocket hit.
    /// </summary>
    [System.NonSerialized]
    public static float plyerCarHealth = 100;

    /// <summary>
    /// Shown only while the five-second nitro window in Update is open.
    /// </summary>
    public GameObject LifeGuard;

    /// <summary>
    /// While true, hits on the traffic colliders cost no health. Rocket hits still do.
    /// </summary>
    [System.NonSerialized]
    public static bool Guard;

    #endregion

    #region ..:: Tracking Variables ::..

    //Variables
    GameObject HighwayTrack1;
    GameObject HighwayTrack2;
    GameObject HighwayTrack3;
    /// <summary>
    /// The three track pieces are leapfrogged by SetTracks. Each flag marks the piece the player
    /// last entered, so its move happens once per visit.
    /// </summary>
    bool Track1Placed = false;
    bool Track2Placed = false;
    bool Track3Placed = false;

    //..:: Vehicle Models ::..
    public Transform Car1Model;
    /// <summary>
    /// These prefabs are each cloned numOfObjects times in Start and are never destroyed here.
    /// </summary>
    public Transform Car2Model;
    public Transform TruckModel;

    //..:: Vehicle Instances ::..
    Transform[] Car1Instances;
    /// <summary>
    /// Each instance array runs parallel to its script array: the same index refers to the same
    /// spawned vehicle.
    /// </summary>
    Transform[] Car2Instances;
    Transform[] TruckInstances;

    //..:: Vehicle Instances Scripts ::..
    Car1AIScript[] Car1InstanceScripts;
    Car2AIScript[] Car2InstanceScripts;
    TruckAIScript[] TruckInstanceScripts;

    //..:: Some Vehicle Variables ::..
    int numOfObjects = 10;
    /// <summary>
    /// Each count is the next pool slot to reuse for its vehicle type. placeVehicles wraps it to 0
    /// once it reaches numOfObjects (10), so the oldest vehicle is always recycled first.
    /// </summary>
    int car1Count = 0;
    int car2Count = 0;
    int truckCount = 0;
    /// <summary>
    /// These hold the z where the last traffic batch, coin, rocket or nitro placement was
    /// triggered. Start sets all four to the spawn z.
    /// </summary>
    int startPosition = 0;
    int startPosForCoins = 0;
    int startPosForRocket = 0;
    int startPosForNOS = 0;
    int disForCars = 0;
    int disForSideCars = 0;
    /// <summary>
    /// The distance ahead of the car at which placeVehicles puts the next vehicle. Update
    /// recomputes it from the speed before each placement.
    /// </summary>
    int GapBetweenCars = 100;
    float IncreaseInGap = 0f;
    /// <summary>
    /// The -50 defaults are overwritten in Start with lane x coordinates from GameControl.
    /// </summary>
    float TruckPosRight = -50;
    float TruckPosLeft = -50;
    float TruckPosCenter = -50;
    float CarPosRight = -50;
    float CarPosLeft = -50;
    float CarPosCenter = -50;
    /// <summary>
    /// While set, Update brakes the wheels and then reverses them once the right wheel stops
    /// turning forward.
    /// </summary>
    [System.NonSerialized]
    public static bool BrakeReverse;
    float TruckPosY = 0.0f;
    float CarPosY = 0.0f;
    /// <summary>
    /// Start sets this from the chosen car's name. A name that matches no branch leaves it at its
    /// inspector value.
    /// </summary>
    public PlayerCars PlayerCar;

    //..:: Coins ::..
    public Transform CoinsPyramid;

    //..:: Rocket ::..
    public Transform RocketLauncherPyramid;
    /// <summary>
    /// The same height is used for the coin pyramid and the nitro pickup, while rockets use
    /// RocketLauncherYPos.
    /// </summary>
    float coinsYPos = .2726088f;
    float RocketLauncherYPos = .2726088f;

    float bridgePos = 0.0f;

    //NOS
    Transform NitoBoostTm;
    /// <summary>
    /// NosBoostTm is a child of the car that Start hides. NitoBoostTm is the scene pickup that
    /// placeNOS moves ahead.
    /// </summary>
    Transform NosBoostTm;
    /// <summary>
    /// Time.time when the current nitro pickup was first seen. NosTimeNoted keeps it from being
    /// overwritten on later frames of the same pickup.
    /// </summary>
    float NosCollectionTime;
    bool NosTimeNoted = false;

    #endregion

    #region ..:: Steering Variables ::..

    /// <summary>
    /// The y of the rigidbody's centre of mass, set in Start. All three named cars use 0.
    /// </summary>
    float CenterOfMassValue = 0.0f;

    /// <summary>
    /// Multiplies the steering angle in SteerCar. At speed 200 with input 0.5, the angle is (120 /
    /// 30 + 2) * 0.5 = 3, clamped to 0.4 at sensitivity 1. The NYPD car's 0.00001 turns that into
    /// 0.00003.
    /// </summary>
    float steerSensitivity = 1;

    // low-pass filter parameters to reconstruct the original gravity
    const float AccelerometerUpdateInterval = 1.0f / 60.0f;
    /// <summary>
    /// The filter factor below assumes 60 samples per second, averaged over a five-second window.
    /// </summary>
    const float LowPassKernelWidthInSeconds = 5.0f;
    /// <summary>
    /// Each LowPassFilterAccelerometer call moves 1/300 of the way toward the raw reading.
    /// </summary>
    float LowPassFilterFactor = AccelerometerUpdateInterval / LowPassKernelWidthInSeconds;
    /// <summary>
    /// Seeded with the raw reading in Start, so the filter starts from the current tilt rather than
    /// from zero.
    /// </summary>
    Vector3 lowPassValue = Vector3.zero;

    #endregion

    #region ::Game logic variables::

    /// <summary>
    /// Seconds since the last counted traffic hit. A new hit only counts once this reaches
    /// timer_delay, so at most one hit per second lowers health.
    /// </summary>
    float timer = 0f;
    float timer_delay = 1;

    /// <summary>
    /// A static time-trial countdown, reset to timeMax in Start and again when it runs out.
    /// </summary>
    [System.NonSerialized]
    public static float time;
    public float timeMax = 100;

    #region ::ShootingVariables::

    /// <summary>
    /// Counts down only while dest is set. When it reaches zero, Update sets the car upright and
    /// refills it to 3.
    /// </summary>
    public float destroytimer = 3;
    public bool dest = false;
    public GameObject BulletPrefab;
    public GameObject RocketLauncherPrefab;
    public GameObject bulletPosition;
    public GameObject RocketLauncherPosition;
    /// <summary>
    /// Accumulates frame time. With a 0.05 delay, at most one bullet is fired per frame and at most
    /// about 20 per second.
    /// </summary>
    public float Fire_timer = 0.0f;
    float Fire_timer_delay = 0.05f;

    #endregion


    #region ::HealthBar::

    GameObject playerCarXPosition;
    /// <summary>
    /// Divisor that turns health into a fraction of the screen width, so 100 health gives 0.25 and
    /// 60 health gives 0.15.
    /// </summary>
    float playerCarHealthPercnt = 400;
    public Texture2D playerCarHealthBarEmpty;
    public Texture2D playerCarHealthBarFull;
    float healthBarCalc = .25f;
    float totalHealthBarWidth = .25f;
    /// <summary>
    /// Refreshed every Update. screenPos is the car's position in screen pixels from the main
    /// camera.
    /// </summary>
    Vector3 playerCarPosition;
    public GameObject explosion_Prefab;
    /// <summary>
    /// Makes the freeze-and-clamp step after a fatal rocket hit run only once per Start.
    /// </summary>
    bool Exploded;

    #endregion

    #region ::WeaponsSystem::
    /// <summary>
    /// A scene object that FireBullet switches on for 0.04 seconds per shot.
    /// </summary>
    public GameObject MuzzlePrefab;

    /// <summary>
    /// Polled every Update. While true, FireBullet runs whenever Fire_timer has reached 0.05
    /// seconds.
    /// </summary>
    [System.NonSerialized]
    public static bool Isfire;

    /// <summary>
    /// A one-shot request. If no rockets are collected, it stays true, and the rocket fires on the
    /// first frame after one is collected.
    /// </summary>
    [System.NonSerialized]
    public static bool Rocket;

    public Vector3 screenPos;
    #endregion


    #endregion


    #endregion

    #region ..:: MAIN FUNCTIONS ::..

    #region ..::Awake ::..

    /// <summary>
    /// Every car in the scene runs this, and only the one whose object name matches
    /// GameControl.PlayerCar stays active. A deactivated copy never reaches Start or Update.
    /// </summary>
    public virtual void Awake()
    {
        // The name check must match exactly, or the player's car is also switched off.
        if (gameObject.name != GameControl.PlayerCar)
            this.gameObject.SetActive(false);

        //..:: Game Sound ::..
        if (!GameControl.GetInstance().VolumeOn)
            AudioListener.pause = true;
        else
            AudioListener.pause = false;

        // Caches the transform for placeVehicles and the firing methods.
        _transform = transform;
    }

    #endregion


    #region ..::START FUNCTION::..


    /// <summary>
    /// Resets the shared statics, configures the chosen car, finds the scene objects by name and
    /// builds the traffic pools. Each GameObject.Find target must exist, or the following
    /// dereference throws.
    /// </summary>
    public virtual void Start()
    {
        // Statics keep their values across scene loads, so the timer, health and guard are
        // restored here for a fresh run.
        time = timeMax;
        plyerCarHealth = 100;
        Guard = false;
        // The car must have a child named "NosBoost", or the next line throws.
        NosBoostTm = transform.Find("NosBoost");
        NosBoostTm.active = false;
        //..:: Setting Game Speed limits ::..
        if (GameControl.PlayerCar == "Murcilago")
        {
            // Each car name sets its own speed limits. A name matching none of the three branches
            // leaves GameControl's limits untouched and keeps the field defaults for steering and
            // centre of mass.
            GameControl.GetInstance().SetSpeedLimits(200, 250);
            PlayerCar = PlayerCars.MURCILAGO;
            CenterOfMassValue = 0.0f;
            steerSensitivity = 1;
        }
        else if (GameControl.PlayerCar == "Mitsubishil200")
        {
            GameControl.GetInstance().SetSpeedLimits(220, 250);
            PlayerCar = PlayerCars.MITSUBISHIL200;
            CenterOfMassValue = 0.0f;
            steerSensitivity = 1;
        }
        else if (GameControl.PlayerCar == "NYPDFOrdNew")
        {
            GameControl.GetInstance().SetSpeedLimits(180, 230);
            PlayerCar = PlayerCars.NYPDFORDNEW;
            CenterOfMassValue = 0.0f;
            steerSensitivity = 0.00001f;
        }
        // Shifts the centre of mass 0.2 along x, at the height chosen by the branch above.
        rigidbody.centerOfMass = new Vector3(0.2f, CenterOfMassValue, 0);


        //..:: Finding Highway Tracks ::..

        HighwayTrack1 = GameObject.Find("TrackDesert");
        HighwayTrack2 = GameObject.Find("TrackSnow");
        HighwayTrack3 = GameObject.Find("TrackGrass");
        playerCarXPosition = GameObject.Find("playerXCarPosition");

        // All four trigger origins start at the spawn z, so the first traffic, coin, rocket and
        // nitro placements are measured from the start line.
        startPosition = (int)transform.position.z;
        startPosForCoins = (int)transform.position.z;
        startPosForRocket = (int)transform.position.z;
        startPosForNOS = (int)transform.position.z;

        GameObject track1 = GameObject.Find("TrackDesert");

        // The x of the desert track's RoadCollider child, read once.
        bridgePos = track1.transform.FindChild("Colliders/RoadCollider").transform.position.x;
        GameControl.GetInstance().isCrashed = false;

        // Seeds the low-pass state, so LowPassFilterAccelerometer starts from the current device
        // tilt.
        lowPassValue = Input.acceleration;

        //..:: Some Position Initializations ::..

        TruckPosRight = GameControl.TruckPosRight;
        // The lane x values must be copied before the pool loop, which spawns trucks at
        // TruckPosRight.
        TruckPosLeft = GameControl.TruckPosLeft;
        TruckPosCenter = GameControl.TruckPosCenter;
        CarPosRight = GameControl.CarPosRight;
        CarPosLeft = GameControl.CarPosLeft;
        CarPosCenter = GameControl.CarPosCenter;
        TruckPosY = GameControl.TruckPosY;
        CarPosY = GameControl.CarPosY;


        //..:: Create Vehicle Instances ::..

        Car1Instances = new Transform[numOfObjects];
        // Three pools of numOfObjects vehicles each, with matching script arrays filled in the
        // same loop below.
        Car2Instances = new Transform[numOfObjects];
        TruckInstances = new Transform[numOfObjects];
        Car1InstanceScripts = new Car1AIScript[numOfObjects];
        Car2InstanceScripts = new Car2AIScript[numOfObjects];
        TruckInstanceScripts = new TruckAIScript[numOfObjects];

        for (int I = 0; I < numOfObjects; I++)
        {
            Car1Instances[I] = (Transform)Instantiate(Car1Model, Vector3.zero, Quaternion.identity);
            Car2Instances[I] = (Transform)Instantiate(Car2Model, Vector3.zero, Quaternion.identity);
            // Cars spawn at the origin and trucks at the right truck lane. All are deactivated
            // before placeVehicles first moves them.
            TruckInstances[I] = (Transform)Instantiate(TruckModel, new Vector3(TruckPosRight, TruckPosY, 0), Quaternion.identity);

            // The cast assumes each prefab carries the named AI component. Without it, the slot
            // holds null and setPosition later fails.
            Car1InstanceScripts[I] = (Car1AIScript)Car1Instances[I].GetComponent("Car1AIScript");
            Car2InstanceScripts[I] = (Car2AIScript)Car2Instances[I].GetComponent("Car2AIScript");
            TruckInstanceScripts[I] = (TruckAIScript)TruckInstances[I].GetComponent("TruckAIScript");

            Car1Instances[I].gameObject.SetActive(false);
            Car2Instances[I].gameObject.SetActive(false);
            TruckInstances[I].gameObject.SetActive(false);
        }


        //..:: Getting Coin Pyramid ::..
        CoinsPyramid = GameObject.Find("CoinPyramid").transform;

        //..::Getting rocket Launcher Pyramid ::..
        RocketLauncherPyramid = GameObject.Find("RocketLauncherPyramid").transform;

        // Found by name. placeNOS then reuses this single object rather than creating new ones.
        NitoBoostTm = GameObject.Find("Nitro").transform;


        //..::Getting HealthBar Textures::..
        playerCarHealthBarFull = Resources.Load("Health-bar2") as Texture2D;
        playerCarHealthBarEmpty = Resources.Load("Health-bar-e") as Texture2D;
        // The empty bar width is fixed from the full health set at Start: 100 / 400 = 0.25 of the
        // screen.
        totalHealthBarWidth = plyerCarHealth / playerCarHealthPercnt;
        Exploded = false;
    }

    #endregion

    #region ..::LowPassFilter Accelerometer::..

    /// <summary>
    /// Keeps its state in lowPassValue, so repeated calls compound. With a steady reading, the
    /// remaining gap after n calls is (299/300)^n, which is about 37 percent after 300 calls.
    /// </summary>
    public virtual Vector3 LowPassFilterAccelerometer()
    {
        lowPassValue = Vector3.Lerp(lowPassValue, Input.acceleration, LowPassFilterFactor);
        return lowPassValue;
    }

    public float lowPassFactor = .8f;

    /// <summary>
    /// A weighted average that puts factor on the new target and 1 - factor on the buffer. With
    /// factor 0.8, target 1 and buffer 0, it returns 0.8. When init is true, the buffer is replaced
    /// by the target, so it returns the target unchanged.
    /// </summary>
    public virtual Vector3 lowPassFilter(Vector3 targetValue, Vector3 intermediateValueBuf, float factor, bool init)
    {
        Vector3 currentValue = new Vector3();
        if (init)
            intermediateValueBuf = targetValue;
        currentValue.x = targetValue.x * factor + (intermediateValueBuf.x) * (1 - factor);
        currentValue.y = targetValue.y * factor + (intermediateValueBuf.y) * (1 - factor);
        currentValue.z = targetValue.z * factor + (intermediateValueBuf.z) * (1 - factor);
        // Vector3 is a struct passed by value, so this assignment stays local. To chain the
        // filter, a caller must pass the returned value back in as intermediateValueBuf.
        intermediateValueBuf = currentValue;
        return currentValue;
    }

    #endregion

    #region ..::Update FUNCTION::..

    public bool init = true;

    /// <summary>
    /// The order is firing, time trial, timers, engine rpm and gears, torque, steering, tracks,
    /// traffic, pickups, nitro and health-bar position. SteerCar must follow the torque step
    /// because it scales the torque just set.
    /// </summary>
    public virtual void Update()
    {
        #region ..::Firing::..

        // The timer keeps growing while Isfire is false, so the first shot after pressing fire
        // comes at once.
        Fire_timer += Time.deltaTime;
        if (Isfire && Fire_timer >= Fire_timer_delay)
        {
            Fire_timer = 0;
            FireBullet();
        }

        // Each fired rocket spends one collected rocket and clears the request.
        if (GameControl.rocketsCollected > 0 && Rocket)
        {
            FireRocket();
            Rocket = false;
            GameControl.rocketsCollected--;
        }

        #endregion
        // In a time trial, the game ends once the countdown goes below zero, and the countdown is
        // refilled to timeMax.
        if (GameControl.RaceType.Equals("TimeTrial"))
        {

            time = time - Time.deltaTime;
            if (time < 0)
            {
                GameGUI.GameState = GameStates.OVER;
                time = timeMax;
            }
        }
        #region ..::timer::..

        // The hit-cooldown timer always advances. destroytimer only runs down after this car's own
        // Collider2 has been hit.
        timer += Time.deltaTime;
        if (dest)
            destroytimer -= Time.deltaTime;

        // Once destroytimer runs out, the car is set upright and the timer refilled for the next
        // crash.
        if (destroytimer <= 0 && dest)
        {
            transform.rotation = Quaternion.identity;
            dest = false;
            destroytimer = 3;

        }

        #endregion

        #region ..:: Accelerometer Update ::..

        // For example, both wheels at 1000 rpm in a gear with ratio 3 give 3000, which equals
        // MinEngineRPM and makes ShiftGears search for a lower-rpm gear.
        EngineRPM = (FrontLeftWheel.rpm + FrontRightWheel.rpm) / 2 * GearRatio[CurrentGear];
        ShiftGears();

        // The pitch is 1 plus the rpm fraction, capped at 2. For example, 3000 of 6000 gives 1.5,
        // and anything at or above MaxEngineRPM gives 2. Abs keeps reversing from lowering it
        // below 1.
        audio.pitch = Mathf.Abs(EngineRPM / MaxEngineRPM) + 1f;


        if (audio.pitch > 2)
            audio.pitch = 2;


        #endregion

        #region ..:: CAR SPEED CALCULATION ::..

        // The rigidbody's speed magnitude, truncated. Steering, traffic spacing and the torque
        // check below all use this value.
        CurrentSpeed = (int)rigidbody.velocity.magnitude;

        float ControlFactor = 0.9f;
        // Brakes are cleared each frame, so braking from an earlier frame never carries over.
        FrontRightWheel.brakeTorque = 0;
        FrontLeftWheel.brakeTorque = 0;

        // Torque is only set below the speed limit. Above it, the previous torque stays and
        // SteerCar keeps multiplying it by 0.3 each frame, so 450 becomes 135, then 40.5, and so
        // on.
        if ((CurrentSpeed < GameControl.GetInstance().Speed) && ControlFactor > 0)
        {
            // While boosted, the wheels get a light brake torque of 10 as well as drive.
            if (GameControl.isBoosted)
            {
                FrontRightWheel.brakeTorque = 10;
                FrontLeftWheel.brakeTorque = 10;
            }
            else
            {
                FrontRightWheel.brakeTorque = 0;
                FrontLeftWheel.brakeTorque = 0;
            }

            // Torque falls as the ratio grows, so 1000 / 4 * 0.9 gives 225. SteerCar then cuts
            // this to 30 percent before physics uses it.
            FrontRightWheel.motorTorque = (EngineTorque / GearRatio[CurrentGear]) * ControlFactor;
            FrontLeftWheel.motorTorque = (EngineTorque / GearRatio[CurrentGear]) * ControlFactor;
        }
        // Reverse braking overrides the drive step above. It brakes at 150 until the right wheel's
        // rpm reaches zero or below, then drives backward with the same magnitude.
        if (BrakeReverse)
        {
            FrontRightWheel.motorTorque = 0;
            FrontLeftWheel.motorTorque = 0;
            FrontRightWheel.brakeTorque = 150;
            FrontLeftWheel.brakeTorque = 150;
            if (FrontRightWheel.rpm <= 0)
            {
                FrontRightWheel.brakeTorque = 0;
                FrontLeftWheel.brakeTorque = 0;
                FrontRightWheel.motorTorque = ((EngineTorque / GearRatio[CurrentGear]) * ControlFactor) * -1;
                FrontLeftWheel.motorTorque = ((EngineTorque / GearRatio[CurrentGear]) * ControlFactor) * -1;
            }
        }
        #endregion

        #region ..:: Some Methods Calls ::..

        // SetTracks runs every frame, because a track jump only fires while the player is within
        // its 50-unit window.
        SteerCar();
        SetTracks();
        #endregion

        #region ..:: Vehicle Placement Calculation ::..

        // The distance covered since the last traffic batch, truncated to whole units.
        disForCars = (int)(transform.position.z - startPosition);
        float disTest = 0;
        float incinlinegap = 0;

        disTest = 250;
        // This simplifies to 250 - (speed - 120) * 0.2083. So the trigger distance is 250 at speed
        // 120, about 233 at 200 and 225 at 240, which means a faster car triggers batches sooner.
        disTest = disTest - ((200 - (320 - CurrentSpeed)) * (.20833333f));

        // Once the trigger distance is passed, the counter resets, one vehicle is placed, and the
        // origin moves to the current z.
        if (disForCars > disTest)
        {
            //..:: Reset Positions ::..

            disForCars = 0;
            incinlinegap = 800;
            // 800 / 200 = 4 extra units of gap per unit of speed above 120.
            IncreaseInGap = incinlinegap / 200;

            //..:: For Gap B/w Vehicles to be Increased ::..

            GapBetweenCars = 350;
            // The gap is 350 + (speed - 120) * 4, so 350 at 120 and 670 at 200. Below 120 it
            // shrinks, reaching -130 at speed 0, which is behind the car.
            GapBetweenCars = (int)(GapBetweenCars + ((200 - (320 - CurrentSpeed)) * IncreaseInGap));

            //..:: Place Vehicles ::..
            StartCoroutine("placeVehicles");

            //..:: Increase Current Position ::..
            startPosition = (int)transform.position.z;
        }

        PrevSpeed = CurrentSpeed;

        #endregion

        #region ..:: Coins Related Section ::..

        //..:: Coins Randomization ::..

        int forCoins = UnityEngine.Random.Range(500, 650);
        // A new threshold from 500 to 649 is drawn every frame. The coins move on the first frame
        // the distance exceeds that frame's draw, and always once it passes 649.
        if ((transform.position.z - startPosForCoins) > forCoins)
        {
            startPosForCoins = (int)transform.position.z;
            //..:: Place Random Coins If Car travells 500 units ::..

            StartCoroutine("placeCoins", transform.position);
        }
        #endregion

        #region ..::Rocket SECTION::..

        //..:: Rocket Launcher Randomization ::..

        int forRocket = UnityEngine.Random.Range(800, 900);
        // Same scheme as coins, with a threshold drawn from 800 to 899 each frame.
        if ((transform.position.z - startPosForRocket) > forRocket)
        {
            startPosForRocket = (int)transform.position.z;
            //..:: Place Random rockets If Car travells 800 units ::..

            StartCoroutine("placeRockets", transform.position);
        }

        #endregion

        #region ..::NOS SECTION::..

        //..:: NOS Randomization ::..

        int forNOS = UnityEngine.Random.Range(650, 700);
        // Same scheme, with a threshold from 650 to 699 for nitro.
        if ((transform.position.z - startPosForNOS) > forNOS)
        {
            startPosForNOS = (int)transform.position.z;
            //..:: Place Random NOS If Car travells 650 units ::..

            StartCoroutine("placeNOS", transform.position);
        }

        #endregion

        #region ..::Nos Collection::..
        // The nitro window is timed with Time.time, so it lasts five seconds regardless of frame
        // rate.
        if (GameControl.NosCollected)
        {

            // Stamps the time only on the first frame of this pickup.
            if (!NosTimeNoted)
            {
                NosCollectionTime = Time.time;
                NosTimeNoted = true;
            }

            // For the first five seconds, the shield object is shown and traffic hits are ignored.
            if ((Time.time - NosCollectionTime) < 5)
            {
                LifeGuard.SetActive(true);
                Guard = true;
            }
            else
            {
                // After five seconds, the shield, guard, pickup flag and boost are all cleared
                // together, ready for the next pickup.
                LifeGuard.SetActive(false);
                Guard = false;
                NosTimeNoted = false;
                GameControl.NosCollected = false;
                GameControl.isBoosted = false;

            }
        }

        #endregion

        #region ::Healthbarposition::

        playerCarPosition = this.gameObject.transform.position;
        // Converts the car's world position to screen pixels each frame.
        screenPos = Camera.mainCamera.WorldToScreenPoint(playerCarPosition);

        #endregion
    }

    #endregion


    #region ..::OnCollisionEnter FUNCTION::..
    /// <summary>
    /// Declared as a coroutine so a fatal rocket hit can wait three seconds before ending the game.
    /// Each contact is checked for a traffic hit, a hit on this car's Collider2 and a rocket hit.
    /// </summary>
    public virtual IEnumerator OnCollisionEnter(Collision collision)
    {
        // One collision is one rocket hit, however many of its contacts report the rocket.
        bool rocketHit = false;
        foreach (ContactPoint contact in collision.contacts)
        {
            // A traffic hit needs no active guard and another collider with one of four names.
            // Only the first qualifying contact passes the cooldown, because timer is reset to 0.
            if (!Guard)
                if (contact.otherCollider.name.Equals("SideCollider1")
                    || contact.otherCollider.name.Equals("SideCollider2")
                    || contact.otherCollider.name.Equals("Collider1")
                    || contact.otherCollider.name.Equals("Collider2"))
                {

                    if (timer >= timer_delay)
                    {
                        timer = 0;
                        // Health only drops on traffic hits when GameControl.life is zero or
                        // below. From 100, ten counted hits at 10 each reach zero, which sets
                        // isCrashed.
                        if (GameControl.life <= 0)
                        {
                            crashBike();
                            plyerCarHealth -= 10;
                            if (plyerCarHealth < 1)
                            {
                                GameControl.GetInstance().isCrashed = true;
                                plyerCarHealth = 0;
                            }
                            // Rescales the full bar, so 90 health gives 90 / 400 = 0.225 of the
                            // screen width.
                            healthBarCalc = plyerCarHealth / playerCarHealthPercnt;
                        }

                    }
                }

            // Starts the three-second countdown after which Update sets the car upright.
            if (contact.thisCollider.name.Equals("Collider2"))
                dest = true;

            // Two rocket collisions take health from 100 to 0. The fatal hit hides the rocket,
            // freezes the body, waits three seconds, ends the game and destroys the car.
            if (!rocketHit && contact.otherCollider.tag.Equals("RocketLauncherRPG"))
            {
                rocketHit = true;

                plyerCarHealth -= 50;


                if (plyerCarHealth < 1)
                {
                    contact.otherCollider.gameObject.SetActive(false);
                    if (!Exploded)
                    {
                        // Exploded makes the freeze and the clamp to zero happen once, even if
                        // more rockets hit.
                        rigidbody.constraints = RigidbodyConstraints.FreezeAll;
                        Exploded = true;
                        plyerCarHealth = 0;
                    }
                    // The wait runs inside the contact loop, so any remaining contacts are checked
                    // only after the three seconds.
                    yield return new WaitForSeconds(3);
                    GameGUI.GameState = GameStates.OVER;

                    Destroy(this.gameObject);
                }
                healthBarCalc = plyerCarHealth / playerCarHealthPercnt;

            }

        }

    }

    #endregion


    #region ..::Sounds::..

    /// <summary>
    /// Replaces the clip on the car's AudioSource, whose pitch Update keeps setting, and plays the
    /// crash sound once.
    /// </summary>
    public virtual void crashBike()
    {
        // Changing the clip also changes what a later Play call on the same source would loop.
        this.audio.clip = au_crashSound;
        this.audio.PlayOneShot(au_crashSound);
    }

    #endregion






    /// <summary>
    /// Moves one pooled vehicle ahead of the player. The type is chosen from 1 to 3 (Car1, truck or
    /// Car2) and the lane case from 1 to 7. All work happens before the single yield, so it
    /// finishes in the frame it starts.
    /// </summary>
    public virtual IEnumerator placeVehicles()
    {
        // The vehicle goes GapBetweenCars ahead of the current z, truncated to whole units.
        long TrafficVehiclePos = (long)(_transform.position.z + GapBetweenCars);
        //..:: Creating Random Vehicle ::..
        int RndCar = UnityEngine.Random.Range(1, 4);
        // Each type wraps its own count before use, so the slot index is always between 0 and 9.
        // The oldest instance is reused even if it is still on screen.
        int RndTrack = 0;


        //..:: Which Car??? ::..
        if (RndCar == 1)
        {
            //..:: Make Count = 0, If No Objects are Present in the pool ::..
            if (car1Count == numOfObjects)
            {
                car1Count = 0;
            }

            //..:: Random Track ::..
            RndTrack = UnityEngine.Random.Range(1, 8);

            // The seven cases give three directions in the centre lane but only inward or straight
            // in the side lanes: the left lane gets Right or Normal, and the right lane gets Left
            // or Normal.
            switch (RndTrack)
            {
                case 1:

                    //..:: Position ::..
                    Car1Instances[car1Count].transform.position = new Vector3(CarPosCenter, CarPosY, TrafficVehiclePos);

                    //..:: Set Position of This Car on Track ::..
                    Car1InstanceScripts[car1Count].setPosition(CarDirection.Normal, CarPosition.Center);
                    break;

                case 2:

                    Car1Instances[car1Count].transform.position = new Vector3(CarPosCenter, CarPosY, TrafficVehiclePos);
                    Car1InstanceScripts[car1Count].setPosition(CarDirection.Right, CarPosition.Center);
                    break;

                case 3:

                    Car1Instances[car1Count].transform.position = new Vector3(CarPosCenter, CarPosY, TrafficVehiclePos);
                    Car1InstanceScripts[car1Count].setPosition(CarDirection.Left, CarPosition.Center);
                    break;

                case 4:

                    Car1Instances[car1Count].transform.position = new Vector3(CarPosLeft, CarPosY, TrafficVehiclePos);
                    Car1InstanceScripts[car1Count].setPosition(CarDirection.Right, CarPosition.Left);
                    break;

                case 5:

                    Car1Instances[car1Count].transform.position = new Vector3(CarPosLeft, CarPosY, TrafficVehiclePos);
                    Car1InstanceScripts[car1Count].setPosition(CarDirection.Normal, CarPosition.Left);
                    break;

                case 6:

                    Car1Instances[car1Count].transform.position = new Vector3(CarPosRight, CarPosY, TrafficVehiclePos);
                    Car1InstanceScripts[car1Count].setPosition(CarDirection.Left, CarPosition.Right);
                    break;

                case 7:

                    Car1Instances[car1Count].transform.position = new Vector3(CarPosRight, CarPosY, TrafficVehiclePos);
                    Car1InstanceScripts[car1Count].setPosition(CarDirection.Normal, CarPosition.Right);
                    break;
            }

            //..:: Increase Count ::..
            car1Count++;
        }
        else
            if (RndCar == 2)
            {
                //..:: Make Count = 0, If No Objects are Present in the pool ::..
                if (truckCount == numOfObjects)
                {
                    truckCount = 0;
                }

                //..:: Random Track ::..
                RndTrack = UnityEngine.Random.Range(1, 8);

                // Trucks use the truck lane coordinates and height, with the same seven lane and
                // direction cases as the cars.
                switch (RndTrack)
                {
                    case 1:

                        TruckInstances[truckCount].transform.position = new Vector3(TruckPosCenter, TruckPosY, TrafficVehiclePos);
                        TruckInstanceScripts[truckCount].setPosition(CarDirection.Normal, CarPosition.Center);
                        break;

                    case 2:

                        TruckInstances[truckCount].transform.position = new Vector3(TruckPosCenter, TruckPosY, TrafficVehiclePos);
                        TruckInstanceScripts[truckCount].setPosition(CarDirection.Right, CarPosition.Center);
                        break;

                    case 3:

                        TruckInstances[truckCount].transform.position = new Vector3(TruckPosCenter, TruckPosY, TrafficVehiclePos);
                        TruckInstanceScripts[truckCount].setPosition(CarDirection.Left, CarPosition.Center);
                        break;

                    case 4:

                        TruckInstances[truckCount].transform.position = new Vector3(TruckPosLeft, TruckPosY, TrafficVehiclePos);
                        TruckInstanceScripts[truckCount].setPosition(CarDirection.Right, CarPosition.Left);
                        break;

                    case 5:

                        TruckInstances[truckCount].transform.position = new Vector3(TruckPosLeft, TruckPosY, TrafficVehiclePos);
                        TruckInstanceScripts[truckCount].setPosition(CarDirection.Normal, CarPosition.Left);
                        break;

                    case 6:

                        TruckInstances[truckCount].transform.position = new Vector3(TruckPosRight, TruckPosY, TrafficVehiclePos);
                        TruckInstanceScripts[truckCount].setPosition(CarDirection.Left, CarPosition.Right);
                        break;

                    case 7:

                        TruckInstances[truckCount].transform.position = new Vector3(TruckPosRight, TruckPosY, TrafficVehiclePos);
                        TruckInstanceScripts[truckCount].setPosition(CarDirection.Normal, CarPosition.Right);
                        break;
                }

                //..:: Increase Count ::..
                truckCount++;
            }

            else
                if (RndCar == 3)
                {
                    //..:: Make Count = 0, If No Objects are Present in the pool ::..

                    if (car2Count == numOfObjects)
                    {
                        car2Count = 0;
                    }

                    //..:: Random Track ::..

                    RndTrack = UnityEngine.Random.Range(1, 8);

                    // Same seven cases as Car1, drawn from Car2's own pool and count.
                    switch (RndTrack)
                    {
                        case 1:

                            Car2Instances[car2Count].transform.position = new Vector3(CarPosCenter, CarPosY, TrafficVehiclePos);
                            Car2InstanceScripts[car2Count].setPosition(CarDirection.Normal, CarPosition.Center);
                            break;

                        case 2:

                            Car2Instances[car2Count].transform.position = new Vector3(CarPosCenter, CarPosY, TrafficVehiclePos);
                            Car2InstanceScripts[car2Count].setPosition(CarDirection.Right, CarPosition.Center);
                            break;

                        case 3:

                            Car2Instances[car2Count].transform.position = new Vector3(CarPosCenter, CarPosY, TrafficVehiclePos);
                            Car2InstanceScripts[car2Count].setPosition(CarDirection.Left, CarPosition.Center);
                            break;

                        case 4:

                            Car2Instances[car2Count].transform.position = new Vector3(CarPosLeft, CarPosY, TrafficVehiclePos);
                            Car2InstanceScripts[car2Count].setPosition(CarDirection.Right, CarPosition.Left);
                            break;

                        case 5:

                            Car2Instances[car2Count].transform.position = new Vector3(CarPosLeft, CarPosY, TrafficVehiclePos);
                            Car2InstanceScripts[car2Count].setPosition(CarDirection.Normal, CarPosition.Left);
                            break;

                        case 6:

                            Car2Instances[car2Count].transform.position = new Vector3(CarPosRight, CarPosY, TrafficVehiclePos);
                            Car2InstanceScripts[car2Count].setPosition(CarDirection.Left, CarPosition.Right);
                            break;

                        case 7:

                            Car2Instances[car2Count].transform.position = new Vector3(CarPosRight, CarPosY, TrafficVehiclePos);
                            Car2InstanceScripts[car2Count].setPosition(CarDirection.Normal, CarPosition.Right);
                            break;
                    }

                    //..:: Increase Count ::..

                    car2Count++;
                }

        // The only yield, so the method ends one frame after it is started.
        yield return null;
    }

    #region ..:: SET TRACKS ::..

    /// <summary>
    /// Cycles three track pieces. Entering piece 1 moves piece 3 ahead of it, entering 2 moves 1,
    /// and entering 3 moves 2, each 2556 units past the piece entered. Positions are compared as
    /// whole numbers, and the else-if chain moves at most one piece per frame.
    /// </summary>
    public virtual void SetTracks()
    {
        //..:: Converting Positions to Int ::..
        long player_Z = UnityScript.Lang.UnityBuiltins.parseInt(transform.position.z);
        long track1_Z = UnityScript.Lang.UnityBuiltins.parseInt(HighwayTrack1.transform.position.z);
        long track2_Z = UnityScript.Lang.UnityBuiltins.parseInt(HighwayTrack2.transform.position.z);
        long track3_Z = UnityScript.Lang.UnityBuiltins.parseInt(HighwayTrack3.transform.position.z);

        //..:: Is the Track Started ::..
        if (!Track1Placed && player_Z >= (track1_Z + 100) && player_Z <= (track1_Z + 150))
        {
            // Entering a piece clears the other two flags, so each of them can fire again on the
            // next lap.
            Track1Placed = true;
            Track2Placed = false;
            Track3Placed = false;

            //..:: Set Track No 3 ahead of Track 1 ::..
            HighwayTrack3.transform.position = HighwayTrack1.transform.position;

            // The moved piece first copies the entered piece's whole position, then only its z is
            // pushed 2556 units further.
            float zPos = HighwayTrack3.transform.position.z + 2556;
            Vector3 newPos = HighwayTrack3.transform.position;
            newPos.z = zPos;
            HighwayTrack3.transform.position = newPos;
        }
        else
            if (!Track2Placed && (player_Z >= track2_Z + 100) && player_Z <= (track2_Z + 150))
            {
                Track1Placed = false;
                Track2Placed = true;
                Track3Placed = false;

                //..:: Set Track No 1 ahead of Track 2 ::..
                HighwayTrack1.transform.position = HighwayTrack2.transform.position;

                float zPos = HighwayTrack1.transform.position.z + 2556;
                Vector3 newPos = HighwayTrack1.transform.position;
                newPos.z = zPos;
                HighwayTrack1.transform.position = newPos;
            }
            else
                if (!Track3Placed && (player_Z >= track3_Z + 100) && player_Z <= (track3_Z + 150))
                {
                    Track1Placed = false;
                    Track2Placed = false;
                    Track3Placed = true;

                    //..:: Set Track No 2 ahead of Track 3 ::..
                    HighwayTrack2.transform.position = HighwayTrack3.transform.position;

                    float zPos = HighwayTrack2.transform.position.z + 2556;
                    Vector3 newPos = HighwayTrack2.transform.position;
                    newPos.z = zPos;
                    HighwayTrack2.transform.position = newPos;
                }
    }

    #endregion


    /// <summary>
    /// Draws a distance from 300 to 399 and a lane from 1 to 3, then moves the single coin pyramid
    /// there.
    /// </summary>
    public virtual void placeCoins(Vector3 Position)
    {
        //..:: Distance ::..

        int dis = UnityEngine.Random.Range(300, 400);


        //..:: Forward PYrmaid ::..

        int RndPyramid = UnityEngine.Random.Range(1, 4);

        switch (RndPyramid)
        {
            case 1:
                // One pyramid object is moved, never cloned. The x picks one of the three lanes,
                // 300 to 399 units ahead.
                CoinsPyramid.position = new Vector3(CarPosLeft, coinsYPos, (Position.z + dis));
                break;
            case 2:
                CoinsPyramid.position = new Vector3(CarPosCenter, coinsYPos, (Position.z + dis));
                break;
            case 3:
                CoinsPyramid.position = new Vector3(CarPosRight, coinsYPos, (Position.z + dis));
                break;
        }

        // Called after every move, including moves of a pyramid whose coins were never reached.
        CoinCollisionDetection.Reset();


    }

    #region ..:: PLACE ROCKETLAUNCHER ::..

    /// <summary>
    /// Works like placeCoins but places 600 to 799 units ahead. The object named "RocketPyramid" is
    /// looked up by name on every call and moved to the same point.
    /// </summary>
    public virtual void placeRockets(Vector3 Position)
    {
        //..:: Distance ::..

        int dis = UnityEngine.Random.Range(600, 800);
        //..:: Forward PYrmaid ::..

        int RndPyramid = UnityEngine.Random.Range(1, 4);

        switch (RndPyramid)
        {
            case 1:
                RocketLauncherPyramid.position = new Vector3(CarPosLeft, RocketLauncherYPos, (Position.z + dis));
                break;
            case 2:
                RocketLauncherPyramid.position = new Vector3(CarPosCenter, RocketLauncherYPos, (Position.z + dis));
                break;
            case 3:
                RocketLauncherPyramid.position = new Vector3(CarPosRight, RocketLauncherYPos, (Position.z + dis));
                break;
        }

        // Throws if no object named "RocketPyramid" is active in the scene.
        GameObject.Find("RocketPyramid").transform.position = RocketLauncherPyramid.position;
        RocketCollectionDetection.Reset();
    }
    #endregion


    //..:: Place Nos ::..
    public virtual void placeNOS(Vector3 Position)
    {
        //..:: Distance ::..

        int dis = UnityEngine.Random.Range(400, 450);
        //..:: Forward PYrmaid ::..

        int RndPyramid = UnityEngine.Random.Range(1, 4);

        // Nitro lands 400 to 449 units ahead, at coin height. It uses three hard-coded x values
        // rather than the lane fields copied in Start.
        switch (RndPyramid)
        {
            case 1:
                NitoBoostTm.position = new Vector3(-60.45116f, coinsYPos, (Position.z + dis));
                break;
            case 2:
                NitoBoostTm.position = new Vector3(-75.24419f, coinsYPos, (Position.z + dis));
                break;
            case 3:
                NitoBoostTm.position = new Vector3(-87.6194f, coinsYPos, (Position.z + dis));
                break;
        }
        // Called after each move, whichever case was chosen.
        NitroBoost.Reset();
    }

    #region ..::Steering CALCULATION::..

    /// <summary>
    /// The steering angle is ((320 - speed) / 30 + 2) * input * sensitivity, clamped to ±0.4. At
    /// speed 320 and input 0.05, that gives 2 * 0.05 = 0.1. With no input, the wheels are centred.
    /// </summary>
    public virtual void SteerCar()
    {
        if (Input.GetAxis("Horizontal") < 0 || Input.GetAxis("Horizontal") > 0 || Input.acceleration.x < 0 || Input.acceleration.x > 0
        )
        {
            float cHor;

            // Tilt wins whenever it is nonzero. The keyboard axis is only used when the
            // accelerometer reads exactly zero on x.
            if (Input.acceleration.x != 0)
                cHor = Input.acceleration.x;
            else
                cHor = Input.GetAxis("Horizontal");

            // Lower speeds give a larger multiplier. At speed 20 it is 12, so an input of 0.04
            // already reaches the 0.4 clamp.
            float a = ((320f - CurrentSpeed) / 30 + 2) * cHor * steerSensitivity;
            if (a > 0.4f)
                a = 0.4f;
            else
                if (a < -0.4f)
                    a = -0.4f;

            FrontRightWheel.steerAngle = a;
            FrontLeftWheel.steerAngle = a;
        }
        else
        {
            FrontRightWheel.steerAngle = 0.0f;
            FrontLeftWheel.steerAngle = 0.0f;
        }
        // Runs on both branches, every frame. The torque Update just set is applied at 30 percent,
        // and torque that is not refreshed keeps shrinking.
        FrontRightWheel.motorTorque = FrontRightWheel.motorTorque * .3f;
        FrontLeftWheel.motorTorque = FrontLeftWheel.motorTorque * .3f;
    }

    #endregion

    #region ..:: SHIFT GEARS ::..

    /// <summary>
    /// Picks a gear from the left wheel's rpm alone, while EngineRPM uses both wheels. With left
    /// rpm 2000 and ratios {4, 3, 2}, the upward scan rejects 8000 and 6000 and settles on index 2
    /// at 4000. Only one of the two checks can fire when Max &gt; Min.
    /// </summary>
    public virtual void ShiftGears()
    {
        // Scans from index 0 for the first ratio that brings the rpm under the maximum. If none
        // qualifies, the gear stays.
        if (EngineRPM >= MaxEngineRPM)
        {
            int AppropriateGear = CurrentGear;

            for (int I = 0; I < GearRatio.Length; I++)
            {
                if (FrontLeftWheel.rpm * GearRatio[I] < MaxEngineRPM)
                {
                    AppropriateGear = I;
                    break;
                }
            }
            CurrentGear = AppropriateGear;
        }

        // Scans from the last index down for the first ratio that lifts the rpm above the minimum.
        // With negative rpm while reversing, no ratio qualifies and the gear stays.
        if (EngineRPM <= MinEngineRPM)
        {
            int AppropriateGear = CurrentGear;

            for (int I = GearRatio.Length - 1; I >= 0; I--)
            {
                if (FrontLeftWheel.rpm * GearRatio[I] > MinEngineRPM)
                {
                    AppropriateGear = I;
                    break;
                }
            }

            CurrentGear = AppropriateGear;
        }
    }

    #endregion


    #region ..::Firing::..


    /// <summary>
    /// Shows the muzzle flash, schedules it off after 0.04 seconds, and spawns a bullet at the
    /// muzzle point, facing the car's direction.
    /// </summary>
    public virtual void FireBullet()
    {
        MuzzlePrefab.SetActive(true);
        Invoke("DeactivateMuzzleFlash", 0.04f);
        GameObject.Instantiate(BulletPrefab, bulletPosition.transform.position, this._transform.rotation);
    }
    /// <summary>
    /// Spawns one rocket at its launch point, facing the car's direction. Update has already
    /// checked the rocket count.
    /// </summary>
    public virtual void FireRocket()
    {
        GameObject.Instantiate(RocketLauncherPrefab, RocketLauncherPosition.transform.position, this._transform.rotation);
    }

    /// <summary>
    /// Invoked by name from FireBullet. Renaming it breaks the flash timeout.
    /// </summary>
    public virtual void DeactivateMuzzleFlash()
    {
        MuzzlePrefab.SetActive(false);
    }


    #endregion


    #region ::HealthBar::

    /// <summary>
    /// Draws the empty bar first and the full bar on top, both starting 37.5 percent across the
    /// screen. The empty bar's 0.25 width centres it on the screen.
    /// </summary>
    public virtual void OnGUI()
    {
        // Its width was fixed in Start from full health, so it marks the bar's total length.
        GUI.DrawTexture(new Rect(Screen.width * 0.375f, Screen.height * 0.02f, Screen.width * totalHealthBarWidth, Screen.height * 0.027f), playerCarHealthBarEmpty);
        // The full bar's width comes from healthBarCalc, which only the collision handler updates.
        // It starts at 0.25 and shrinks to zero at zero health.
        GUI.DrawTexture(new Rect(Screen.width * 0.375f, Screen.height * 0.02f, Screen.width * healthBarCalc, Screen.height * 0.027f), playerCarHealthBarFull);

    }

    #endregion


    #endregion
}
