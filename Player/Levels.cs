// The level builders: they stand in for the scene files, building each level's objects, with the
// names, components, prefabs and fields the scripts look up.
using System;
using System.IO;
using UnityEngine;

public static class Levels
{
    /// <summary>
    /// Race builds a full player car for each of these names, so whichever one
    /// GameControl.PlayerCar holds, the GameObject.Find calls in CameraSmoothFollow and
    /// CoinCollisionDetection find an object.
    /// </summary>
    static readonly string[] PlayerCarNames = { "Murcilago", "Mitsubishil200", "NYPDFOrdNew", "NYPD", "MuscleCar" };

    /// <summary>Registers the three levels; level 1 carries the named garage script.</summary>
    public static void Register(string garage)
    {
        // The folder is searched only while Resources.root is null, so a later Register keeps the
        // folder found first. When nothing is found, root stays null and the next Register
        // searches again.
        Resources.root ??= FindResources();
        Engine.RegisterLevel(0, MainMenu);
        // The lambda captures the script name, so every load of level 1 rebuilds the garage with
        // that same script. Registering index 1 again replaces this builder.
        Engine.RegisterLevel(1, () => Garage(garage));
        Engine.RegisterLevel(2, Race);
    }

    /// <summary>The game's art folder, found above the program's folder or the current one.</summary>
    static string FindResources()
    {
        // The program's folder chain is tried before the working folder's, and each climbs parent
        // by parent to the root. The first folder holding Assets/Resources wins, so a build folder
        // three levels inside the project finds it on the fourth check.
        foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
            for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                if (Directory.Exists(Path.Combine(dir.FullName, "Assets", "Resources")))
                    return Path.Combine(dir.FullName, "Assets", "Resources");
        return null;
    }

    /// <summary>
    /// The parent is set before the local position, so local is relative to the parent; with a null
    /// parent it is a world position.
    /// </summary>
    static GameObject Make(string name, Transform parent, Vector3 local)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = local;
        return go;
    }

    static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool trigger = false)
    {
        var box = go.AddComponent<BoxCollider>();
        box.center = center;
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    static Texture2D Blank(string name) => new Texture2D { name = name };

    /// <summary>
    /// The myad script and the AdManager sit on the same host, with myad's unityAd field pointing
    /// at that AdManager.
    /// </summary>
    static void Ads(GameObject host) => host.AddComponent<myad>().unityAd = host.AddComponent<AdManager>();

    static void MainMenu()
    {
        var menu = new GameObject("MainMenu");
        menu.AddComponent<MainMenuScript>().BackgroundTexture = menu.AddComponent<GUITexture>();
        Ads(new GameObject("Ads"));
    }

    static void Garage(string script)
    {
        var garage = new GameObject("Garage");
        // With throwOnError true, a name that is no type in GameGUI's assembly throws
        // TypeLoadException out of LoadLevel, so a wrong --garage value fails when level 1 loads.
        Component selector = garage.AddComponent(typeof(GameGUI).Assembly.GetType(script, true));
        // GarageCarSelectScript gets an object named NYPDFOrdNew in its field of that name.
        // SelectionMenuScript gets NYPD in field NYPD, and any other script gets MuscleCar in
        // field NYPD.
        string third = script == "GarageCarSelectScript" ? "NYPDFOrdNew" : script == "SelectionMenuScript" ? "NYPD" : "MuscleCar";
        string thirdField = script == "GarageCarSelectScript" ? "NYPDFOrdNew" : "NYPD";
        // Each tuple is field name, object name and x, placing the three cars 4 apart at z 10. The
        // script needs public fields with exactly these names: GetField returns null for a missing
        // one, and the SetValue call then throws.
        foreach (var (field, name, x) in new[] { ("Murcilago", "Murcilago", -4f), ("MitsubishiL200", "Mitsubishil200", 0f), (thirdField, third, 4f) })
            selector.GetType().GetField(field).SetValue(selector, Make(name, null, new Vector3(x, 0, 10)));
        Ads(new GameObject("Ads"));
    }

    static void Race()
    {
        // The camera starts over the center lane, 8 up and 20 back, the same offsets as
        // CameraSmoothFollow's defaults. From its first LateUpdate that script places it behind
        // the player car.
        var camera = Make("Camera", null, new Vector3(GameControl.CarPosCenter, 8, -20));
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraSmoothFollow>();

        var controller = new GameObject("Controller");
        controller.AddComponent<GameGUI>().BoostBtnSelectedTex = Blank("BoostBtnSelected");
        Ads(controller);

        // Explosion, bullet and rocket are single templates shared by every script that spawns
        // them. They are marked as prefabs once all fields are set.
        var explosion = new GameObject("Explosion");
        var bullet = new GameObject("Bullet");
        bullet.tag = "Bullet";
        bullet.AddComponent<Rigidbody>();
        Box(bullet, Vector3.zero, new Vector3(0.2f, 0.2f, 0.6f));
        bullet.AddComponent<Rifle_Bullet_Script>().explosion_Prefab = explosion;
        var rocket = new GameObject("Rocket");
        rocket.tag = "RocketLauncherRPG";
        rocket.AddComponent<Rigidbody>();
        Box(rocket, Vector3.zero, new Vector3(0.4f, 0.4f, 1.2f));
        var flight = rocket.AddComponent<RocketLauncherScript>();
        flight.RocketSpeed = 20000;
        flight.explosion_Prefab = explosion;

        // A null position puts the three templates at the origin. They are handed to each player
        // car as Car1Model, Car2Model and TruckModel.
        GameObject car1 = Traffic("Car1", null, typeof(Car1AIScript), 1.4f);
        var car1Script = car1.GetComponent<Car1AIScript>();
        car1Script.explosion_Prefab = explosion;
        car1Script.RocketLauncherPrefab = rocket;
        // The launch point is a child of car1 at local z -4, so it is cloned with the car, and
        // Clone points each copy's rocketLauncherPosition at the copy's own child.
        car1Script.rocketLauncherPosition = Make("RocketPosition", car1.transform, new Vector3(0, 1, -4)).transform;
        GameObject car2 = Traffic("Car2", null, typeof(Car2AIScript), 1.4f);
        car2.GetComponent<Car2AIScript>().explosion_Prefab = explosion;
        GameObject truck = Traffic("Truck", null, typeof(TruckAIScript), 3.4f);
        truck.GetComponent<TruckAIScript>().explosion_Prefab = explosion;
        // Marking takes each template and its children out of the scene list, so they get no
        // messages, Find skips them and level loads keep them. Because they were made while the
        // level was building, none has been woken.
        foreach (GameObject prefab in new[] { explosion, bullet, rocket, car1, car2, truck }) Engine.MarkPrefab(prefab);

        foreach (string name in PlayerCarNames)
        {
            var car = Make(name, null, new Vector3(GameControl.CarPosCenter, GameControl.CarPosY, 20));
            var body = car.AddComponent<Rigidbody>();
            body.mass = 4;
            car.AddComponent<AudioSource>();
            // The body box spans y 0.1 to 1.5 (0.8 ± 0.7) and the child's box y 1.5 to 1.9 (1.7 ±
            // 0.2), so the second sits on the first.
            Box(car, new Vector3(0, 0.8f, 0), new Vector3(2, 1.4f, 4.4f));
            Box(Make("Collider2", car.transform, Vector3.zero), new Vector3(0, 1.7f, 0), new Vector3(2, 0.4f, 4.4f));
            var script = car.AddComponent<PlayerCar_Script>();
            script.FrontRightWheel = Wheel(car, "FrontRightWheel", 0.9f);
            script.FrontLeftWheel = Wheel(car, "FrontLeftWheel", -0.9f);
            script.GearRatio = new[] { 4.31f, 2.71f, 1.88f, 1.41f, 1.13f, 0.93f };
            Make("NosBoost", car.transform, new Vector3(0, 0.5f, -2.5f));
            script.LifeGuard = Make("LifeGuard", car.transform, Vector3.zero);
            // It is deactivated while the level is building, so no OnDisable is sent, and the wake
            // pass after the build skips inactive children.
            script.LifeGuard.SetActive(false);
            script.MuzzlePrefab = Make("MuzzleFlash", car.transform, new Vector3(0, 1, 2.6f));
            script.MuzzlePrefab.SetActive(false);
            script.bulletPosition = Make("BulletPosition", car.transform, new Vector3(0, 1, 9));
            script.RocketLauncherPosition = Make("RocketPosition", car.transform, new Vector3(0, 1, 10));
            script.bulletPosition.AddComponent<bulletFire>().bullet = bullet.rigidbody;
            script.Car1Model = car1.transform;
            script.Car2Model = car2.transform;
            script.TruckModel = truck.transform;
            script.BulletPrefab = bullet;
            script.RocketLauncherPrefab = rocket;
            script.explosion_Prefab = explosion;
            script.au_bikeSound = new AudioClip { name = "bike" };
            script.au_crashSound = new AudioClip { name = "crash" };
        }

        // Each track is 2556 long, and they lie end to end. The road box is centered at z 1278,
        // half of 2556, so it covers its track exactly. Its 60 width around the center lane, x
        // -102.67 to -42.67, holds all three lanes, and its top is at y 0.
        foreach (var (name, z) in new[] { ("TrackDesert", 0f), ("TrackGrass", 2556f), ("TrackSnow", 5112f) })
        {
            var colliders = Make("Colliders", Make(name, null, new Vector3(0, 0, z)).transform, Vector3.zero);
            Box(Make("RoadCollider", colliders.transform, new Vector3(GameControl.CarPosCenter, 0, 0)), new Vector3(0, -0.5f, 1278), new Vector3(60, 1, 2556));
        }
        new GameObject("playerXCarPosition");
        // Pickups along the center lane: coins at z 300, the rocket pickup at 500 and nitro at
        // 600. RocketPyramid shares z 500 but gets no script.
        Make("CoinPyramid", null, new Vector3(GameControl.CarPosCenter, GameControl.CarPosY, 300)).AddComponent<CoinCollisionDetection>();
        Make("RocketLauncherPyramid", null, new Vector3(GameControl.CarPosCenter, GameControl.CarPosY, 500)).AddComponent<RocketCollectionDetection>();
        Make("RocketPyramid", null, new Vector3(GameControl.CarPosCenter, GameControl.CarPosY, 500));
        Make("Nitro", null, new Vector3(GameControl.CarPosCenter, GameControl.CarPosY, 600)).AddComponent<NitroBoost>();

        // CarAIScript drives its own lanes, x 241 and 258.
        Traffic("TrafficCar", new Vector3(241, GameControl.CarPosY, 150), typeof(CarAIScript), 1.4f);
        Traffic("Car1opp", new Vector3(GameControl.CarPosRight, GameControl.CarPosY, 200), typeof(Car1oppAIScript), 1.4f);
        Traffic("Car2opp", new Vector3(GameControl.CarPosLeft, GameControl.CarPosY, 260), typeof(Car2oppAIScript), 1.4f);
        Traffic("Truckopp", new Vector3(GameControl.CarPosRight, GameControl.CarPosY, 320), typeof(TruckoppAIScript), 3.4f);

        Make("Walker", null, new Vector3(0, 1, 0)).AddComponent<FPSInputController>();
    }

    static WheelCollider Wheel(GameObject car, string name, float x)
    {
        // A radius of 0.4 at local y 0.4 puts the wheel's bottom level with the car's origin.
        var wheel = Make(name, car.transform, new Vector3(x, 0.4f, 1.4f)).AddComponent<WheelCollider>();
        wheel.radius = 0.4f;
        wheel.suspensionDistance = 0.3f;
        // The visual is a separate object at the same point, tied to the collider through
        // CorrespondingCollider.
        Make(name + "Mesh", car.transform, new Vector3(x, 0.4f, 1.4f)).AddComponent<WheelAlignment_Script>().CorrespondingCollider = wheel;
        return wheel;
    }

    /// <summary>
    /// A traffic car: kinematic body, indicators, tyre animation, body and side colliders, and a
    /// trigger behind it that the player's car drives into.
    /// </summary>
    static GameObject Traffic(string name, Vector3? at, Type script, float height)
    {
        var car = Make(name, null, at ?? Vector3.zero);
        // Kinematic, so forces and collisions do not push it; only its script moves it.
        car.AddComponent<Rigidbody>().isKinematic = true;
        car.AddComponent<Animation>().AddClip(new AnimationClip(), "TyresRotation");
        foreach (var (indicator, x) in new[] { ("IndicatorRight", 1f), ("IndicatorLeft", -1f) })
            Make(indicator, car.transform, new Vector3(x, 1, -2.3f)).AddComponent<Renderer>();
        // The body box rests on y 0.2: a car's 1.4 height gives center 0.9, and a truck's 3.4
        // gives 1.9.
        Box(Make("Collider1", car.transform, Vector3.zero), new Vector3(0, 0.2f + height / 2, 0), new Vector3(2, height, 4.5f));
        // The side boxes are 0.2 thick at x ±1.2, spanning 1.1 to 1.3 on each side, just outside
        // the 2-wide body.
        Box(Make("SideCollider1", car.transform, Vector3.zero), new Vector3(-1.2f, 0.8f, 0), new Vector3(0.2f, 1, 4));
        Box(Make("SideCollider2", car.transform, Vector3.zero), new Vector3(1.2f, 0.8f, 0), new Vector3(0.2f, 1, 4));
        // The trigger is 4 wide and 30 long, centered 18 back, so it covers local z -33 to -3
        // behind the car.
        Box(Make("Trigger", car.transform, Vector3.zero), new Vector3(0, 1.2f, -18), new Vector3(4, 1.5f, 30), true);
        // The script goes on last, after the children and colliders exist. Within a level build
        // its Awake waits until the builder returns anyway.
        car.AddComponent(script);
        return car;
    }
}
