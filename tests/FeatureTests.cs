// One test for each feature of the game, run through its scripts as the Player joins them.
using System.Linq;
using UnityEngine;
using Xunit;

public class FeatureTests : GameTests
{
    /// <summary>
    /// Runs the main menu from level 0. The sound button flips VolumeOn at once, but the Sound_off
    /// image is checked only after one more frame. Escape opens the exit dialog after two frames,
    /// and no_n closes it. The HideBanner count is read before Play_n is clicked, so the check
    /// proves that one click hides the banner exactly once and moves to level 1.
    /// </summary>
    [Fact]
    public void MainMenuTogglesSoundOpensGarageStoreShareAndExitDialog()
    {
        Play.Start(0);
        Play.Click("Sound_on");
        Assert.False(GameControl.GetInstance().VolumeOn);
        Play.Frames(1);
        Assert.True(Play.Shows("Sound_off"));
        Play.Click("More_n");
        // The More button is seen only through the stub's OpenURL, which writes "[app] open" and
        // the URL to the captured output instead of opening a browser.
        Assert.Contains("[app] open https://play.google.com/", Play.output.ToString());
        Play.Click("Share_n");
        Assert.Equal("https://play.google.com/store/apps/details?id=com.example.racinggame", SocialNetworks.lastUrl);
        Assert.NotEmpty(SocialNetworks.lastTitle);
        Engine.Key(KeyCode.Escape);
        Play.Frames(2);
        Assert.True(Play.Shows("Exit"));
        Play.Click("no_n");
        Play.Frames(1);
        Assert.False(Play.Shows("Exit"));
        int hidden = Play.Ads("HideBanner");
        Play.Click("Play_n");
        Assert.Equal(hidden + 1, Play.Ads("HideBanner"));
        Assert.Equal(1, Application.loadedLevel);
    }

    /// <summary>
    /// Garage order forward from Murcilago is Mitsubishil200, then NYPDFOrdNew, then back to
    /// Murcilago. With no best score saved, Mitsubishi shows the Lock image and hides play_n. A
    /// 2500 score saved after a crash unlocks Mitsubishi but not the car after it.
    /// </summary>
    [Fact]
    public void GarageCyclesCarsBothWaysLocksDearCarsUntilTheBestScoreBuysThemAndStartsTheRace()
    {
        Play.Start(1);
        Assert.Contains("Murcilago", Play.Labels);
        Assert.True(Play.Shows("play_n"));
        Play.Click("NextOff");
        Play.Frames(1);
        Assert.Equal("Mitsubishil200", GameControl.PlayerCar);
        Assert.Contains("Mitsubishi", Play.Labels);
        Assert.True(Play.Shows("Lock"));
        Assert.False(Play.Shows("play_n"));
        Play.Click("NextOff");
        Play.Click("NextOff");
        Play.Frames(1);
        Assert.Contains("Murcilago", Play.Labels);
        Assert.False(Play.Shows("Lock"));
        // Going backwards from Murcilago visits NYPDFOrdNew, Mitsubishil200 and Murcilago. After
        // each click exactly one of the three car objects can be found, so the old model is gone
        // before the next is shown.
        foreach (string car in new[] { "NYPDFOrdNew", "Mitsubishil200", "Murcilago" })
        {
            Play.Click("PrevOff");
            Assert.Equal(car, GameControl.PlayerCar);
            Assert.NotNull(Play.Find(car));
            Assert.Equal(1, new[] { "Murcilago", "Mitsubishil200", "NYPDFOrdNew" }.Count(n => Play.Find(n)));
        }
        Play.Frames(1);
        Assert.False(Play.Shows("Lock"));
        Play.Click("play_n");
        Assert.Equal(2, Application.loadedLevel);
        Play.Frames(1);
        // Sets the score and flags a crash directly instead of driving into traffic. The two
        // frames let the race save the best score before home_n returns to the menu.
        GameControl.score = 2500;
        GameControl.GetInstance().isCrashed = true;
        Play.Frames(2);
        Play.Click("home_n");
        Play.Frames(1);
        Play.Click("Play_n");
        Play.Frames(1);
        // PlayerPrefs lives in a static dictionary for the whole process, so the 2500 kept here is
        // what the garage reads when it opens again.
        Assert.Equal(2500, PlayerPrefs.GetInt(GameControl.BEST_SCORE_KEY));
        Play.Click("NextOff");
        Play.Frames(1);
        Assert.False(Play.Shows("Lock"));
        Play.Click("NextOff");
        Play.Frames(1);
        Assert.True(Play.Shows("Lock"));
        Assert.False(Play.Shows("play_n"));
        Play.Click("PrevOff");
        Play.Frames(1);
        Play.Click("play_n");
        Assert.NotNull(Play.Find("Mitsubishil200"));
    }

    /// <summary>
    /// Uses the other garage script, which cycles Murcilago, Mitsubishil200 and MuscleCar in a
    /// loop. The tuple list walks once round forward and then four steps back, which wraps past
    /// Murcilago to MuscleCar.
    /// </summary>
    [Fact]
    public void MuscleCarGarageCyclesBothWaysLocksTheMuscleCarAndKeepsTheCarAndBestScoreOnReturn()
    {
        Play.Start(1, "GarageMuscleCarSelectScript");
        string[] cars = { "Murcilago", "Mitsubishil200", "MuscleCar" };
        foreach (var (button, car) in new[] { ("NextOff", "Mitsubishil200"), ("NextOff", "MuscleCar"), ("NextOff", "Murcilago"),
            ("PrevOff", "MuscleCar"), ("PrevOff", "Mitsubishil200"), ("PrevOff", "Murcilago"), ("PrevOff", "MuscleCar") })
        {
            Play.Click(button);
            Assert.Equal(car, GameControl.PlayerCar);
            Assert.NotNull(Play.Find(car));
            Assert.Equal(1, cars.Count(n => Play.Find(n)));
        }
        Play.Frames(1);
        Assert.True(Play.Shows("Lock"));
        Assert.False(Play.Shows("play_n"));
        // Seeds the best score straight into PlayerPrefs so the garage can be checked for
        // unlocking without playing a race.
        PlayerPrefs.SetInt(GameControl.BEST_SCORE_KEY, 2500);
        Play.Click("Back_n");
        Assert.Equal(0, Application.loadedLevel);
        Play.Frames(1);
        Play.Click("Play_n");
        Play.Frames(1);
        // On return only MuscleCar is present, showing that the garage kept the last selected car
        // across the trip to level 0.
        Assert.Equal(new[] { "MuscleCar" }, cars.Where(n => Play.Find(n)));
        Play.Click("PrevOff");
        Play.Frames(1);
        Assert.False(Play.Shows("Lock"));
        Assert.True(Play.Shows("play_n"));
    }

    /// <summary>
    /// This garage starts on a locked Murcilago and has already asked for one AdMob interstitial
    /// after its first frame. A 5000 best score, set before level 1 is reloaded, makes Murcilago
    /// playable.
    /// </summary>
    [Fact]
    public void SelectionMenuStartsWithNypdAndLocksMurcilagoUntilTheKeptBestScoreBuysIt()
    {
        Play.Start(1, "SelectionMenuScript");
        Play.Frames(1);
        Assert.Equal(1, Play.Ads("ShowAdmobInterstitial"));
        Assert.True(Play.Shows("Lock"));
        Assert.False(Play.Shows("Play_n"));
        Play.Click("PrevOff");
        Play.Frames(1);
        Assert.Equal("NYPD", GameControl.PlayerCar);
        Play.Click("NextOff");
        Play.Click("NextOff");
        Assert.Equal("Mitsubishil200", GameControl.PlayerCar);
        Play.Click("PrevOff");
        Play.Click("PrevOff");
        Play.Frames(1);
        Play.Click("Play_n");
        Assert.Equal(2, Application.loadedLevel);
        Assert.NotNull(Play.Find("NYPD"));
        PlayerPrefs.SetInt(GameControl.BEST_SCORE_KEY, 5000);
        // LoadLevel only queues the level for the end of the frame, so two frames are stepped
        // before the reloaded menu is clicked.
        Application.LoadLevel(1);
        Play.Frames(2);
        Play.Click("NextOff");
        Play.Frames(1);
        Assert.Equal("Murcilago", GameControl.PlayerCar);
        Assert.True(Play.Shows("Play_n"));
    }

    /// <summary>
    /// Tilting right and then left for 36 frames each steers the car. Health is polled until the
    /// first hit, which leaves the car near the right lane with 90 health and dest set.
    /// </summary>
    [Fact]
    public void CarDrivesAtItsSpeedShiftsGearsSteersIntoTrafficAndPlacesTrafficAndPickups()
    {
        Play.Start(2);
        GameObject car = Play.Find("Murcilago");
        var driver = car.GetComponent<PlayerCar_Script>();
        Assert.Null(Play.Find("Mitsubishil200"));
        Play.Frames(60);
        Engine.Tilt(new Vector3(0.02f, 0, 0));
        Play.Frames(36);
        Engine.Tilt(new Vector3(-0.02f, 0, 0));
        Play.Frames(36);
        Engine.Tilt(Vector3.zero);
        // Each item of the range steps one frame before checking health, so this waits up to 100
        // frames for the first hit and fails if none comes.
        Assert.Contains(Enumerable.Range(0, 100), _ => { Play.Frames(1); return PlayerCar_Script.plyerCarHealth < 100; });
        Assert.InRange(car.transform.position.x, GameControl.CarPosRight - 2, GameControl.CarPosRight + 2);
        Assert.Equal(90, PlayerCar_Script.plyerCarHealth);
        Assert.True(driver.dest);
        Play.Frames(1);
        // Health 90 draws the second health bar 288 pixels wide, checked to zero decimal places.
        Assert.Equal(288, Play.Gui("Health-bar2").rect.width, 0);
        Play.Seconds(1.4f);
        // After 1.4 more seconds the car is expected to be near its top speed of about 190 to 201,
        // in a gear above zero, with engine pitch raised above 1.
        Assert.InRange(car.rigidbody.velocity.magnitude, 190, 201);
        Assert.True(driver.CurrentGear > 0);
        Assert.InRange(car.audio.pitch, 1.01f, 2f);
        Assert.Contains(Engine.sceneObjects, g => g.activeSelf && new[] { "Car1(Clone)", "Car2(Clone)", "Truck(Clone)" }.Contains(g.name));
        Assert.True(Play.Find("CoinPyramid").transform.position.z > car.transform.position.z);
        // Jumping the car to z 5230 makes the desert track piece move forward. Its expected z is
        // 5112 + 2556 = 7668, which is 5112 plus one 2556 length.
        car.transform.position = new Vector3(GameControl.CarPosCenter, car.transform.position.y, 5230);
        Play.Frames(1);
        Assert.Equal(5112 + 2556, Play.Find("TrackDesert").transform.position.z);
    }

    /// <summary>
    /// Checks the chase camera offset of (0, 8, -20), which becomes (0, 18, -30) after "camera
    /// off". Pausing sets timeScale to 0, and resuming sets it back to 1.
    /// </summary>
    [Fact]
    public void RaceScreenPausesResumesBoostsSwitchesCameraAndEndsTheGame()
    {
        Play.Start(2);
        Transform camera = Play.Find("Camera").transform, car = Play.Find("Murcilago").transform;
        Play.Seconds(2);
        Assert.True((camera.position - car.position - new Vector3(0, 8, -20)).magnitude < 0.01f);
        Play.Click("Pause_n");
        Assert.Equal(GameStates.PAUSED, GameGUI.GameState);
        Assert.Equal(0, Time.timeScale);
        Play.Frames(1);
        Assert.True(Play.Shows("GamePaused"));
        Play.Click("pause_n");
        Assert.Equal(GameStates.RUNNING, GameGUI.GameState);
        Assert.Equal(1, Time.timeScale);
        Play.Frames(1);
        Play.Click("camera off");
        Play.Frames(1);
        Assert.True((camera.position - car.position - new Vector3(0, 18, -30)).magnitude < 0.01f);
        var gui = Play.Script<GameGUI>("Controller");
        // Touches 10 pixels inside the boost button's rectangle. While the touch is held, boost
        // stays on with speed 250; two frames after Untouch it is off.
        Engine.Touch(gui.BoostBtnRect.x + 10, gui.BoostBtnRect.y + 10);
        Play.Frames(2);
        Assert.True(GameControl.isBoosted);
        Assert.Equal(250, GameControl.GetInstance().Speed);
        Assert.True(Play.Shows("BoostBtnSelected"));
        Engine.Untouch();
        Play.Frames(2);
        Assert.False(GameControl.isBoosted);
        GameControl.score = 120;
        Play.Frames(1);
        Assert.Contains("120", Play.Labels);
        // A crash with score 120 ends the game in the OVER state and saves 120 as the best score.
        GameControl.GetInstance().isCrashed = true;
        Play.Frames(2);
        Assert.Equal(GameStates.OVER, GameGUI.GameState);
        Assert.True(Play.Shows("GameOver"));
        Assert.Equal(120, PlayerPrefs.GetInt(GameControl.BEST_SCORE_KEY));
        Play.Click("home_n");
        Assert.Equal(0, Application.loadedLevel);
    }

    /// <summary>
    /// Five Z presses spawn five bullets and leave the fire script's count at 16. The bullets
    /// travel over 20 units in one frame and are all gone after 2.2 seconds. Holding the fire
    /// button for about 12 frames lowers a Car2 spawned 150 ahead to between 44 and 48 health.
    /// </summary>
    [Fact]
    public void ZKeyFiresFireButtonBulletsHitTrafficAndRocketButtonSpendsRockets()
    {
        Play.Start(2);
        GameObject car = Play.Find("Murcilago");
        var driver = car.GetComponent<PlayerCar_Script>();
        for (int shot = 0; shot < 5; shot++)
        {
            Engine.Key(KeyCode.Z);
            Play.Frames(1);
        }
        Assert.Equal(16, driver.bulletPosition.GetComponent<bulletFire>().bulletcount);
        GameObject[] bullets = Engine.sceneObjects.Where(g => g.name == "Bullet(Clone)").ToArray();
        Assert.Equal(5, bullets.Length);
        float[] before = bullets.Select(b => b.transform.position.z).ToArray();
        Play.Frames(1);
        // Zip pairs each bullet with its z from the frame before. The first check also fails if a
        // bullet was destroyed within that frame.
        Assert.All(bullets.Zip(before), b => Assert.True(b.First && b.First.transform.position.z > b.Second + 20));
        Play.Seconds(2.2f);
        Assert.DoesNotContain(Engine.sceneObjects, g => g.name == "Bullet(Clone)");
        var traffic = Play.Spawn(driver.Car2Model, car.transform.position.z + 150).GetComponent<Car2AIScript>();
        Play.Frames(1);
        GuiEntry fire = Play.Gui("firebt");
        Engine.Hold(fire.rect.x + 5, fire.rect.y + 5);
        Play.Frames(2);
        Assert.True(driver.MuzzlePrefab.activeSelf);
        Play.Frames(10);
        Engine.Release();
        Play.Frames(5);
        Assert.InRange(traffic.enemyHealth, 44, 48);
        // With no rockets collected the rpg button spawns nothing. Setting one rocket then lets a
        // rocket appear, spends it, and moves it more than 30 units in 5 frames.
        Play.Click("rpg");
        Play.Frames(1);
        Assert.DoesNotContain(Engine.sceneObjects, g => g.name == "Rocket(Clone)");
        GameControl.rocketsCollected = 1;
        Play.Frames(2);
        GameObject rocket = Engine.sceneObjects.Single(g => g.name == "Rocket(Clone)");
        Assert.Equal(0, GameControl.rocketsCollected);
        float z = rocket.transform.position.z;
        Play.Frames(5);
        Assert.True(rocket.transform.position.z > z + 30);
    }

    /// <summary>
    /// A Car1 spawned at z 150 must fire a rocket within 150 frames. The player is then frozen and
    /// moved by hand, so only traffic motion is measured.
    /// </summary>
    [Fact]
    public void ShootableTrafficTurnsOnItsTriggerCar1FiresAtThePlayerAndARocketDestroysIt()
    {
        Play.Start(2);
        var driver = Play.Script<PlayerCar_Script>("Murcilago");
        Transform player = driver.transform;
        Play.Spawn(driver.Car1Model, 150);
        Assert.Contains(Enumerable.Range(0, 150), _ => { Play.Frames(1); return Engine.sceneObjects.Any(g => g.name == "Rocket(Clone)"); });
        player.rigidbody.constraints = RigidbodyConstraints.FreezePosition;
        Transform car = null;
        foreach (Transform model in new[] { driver.Car2Model, driver.TruckModel })
        {
            car = Play.Spawn(model, player.position.z + 100).transform;
            // The AI script is found by name, model name plus AIScript. setPosition is then called
            // through reflection because Car2 and Truck each use their own script type.
            Component ai = car.GetComponent(model.name + "AIScript");
            void Place(CarPosition lane) => ai.GetType().GetMethod("setPosition").Invoke(ai, new object[] { CarDirection.Normal, lane });
            Place(CarPosition.Center);
            Play.Frames(1);
            player.position = car.position - new Vector3(0, 0, 15);
            // After 12 seconds with the player 15 behind it, the car is expected in the left lane.
            // Moving the player 40 ahead then deactivates it as passed traffic.
            Play.Seconds(12);
            Assert.InRange(car.position.x, GameControl.CarPosLeft - 1, GameControl.CarPosLeft + 1);
            player.position = car.position + new Vector3(0, 0, 40);
            Play.Frames(1);
            Assert.False(car.gameObject.activeSelf);
            // The same car is placed back 100 ahead in the right lane, and must still be there
            // within 0.5 five seconds later.
            car.position = new Vector3(GameControl.CarPosRight, car.position.y, player.position.z + 100);
            Place(CarPosition.Right);
            Play.Seconds(5);
            Assert.InRange(car.position.x, GameControl.CarPosRight - 0.5f, GameControl.CarPosRight + 0.5f);
        }
        player.position = car.position - new Vector3(0, 0, 30);
        // One rocket plus the static Rocket flag fires at the last car 30 ahead. Destroying it
        // counts one car and gives a score of 500.
        GameControl.rocketsCollected = 1;
        PlayerCar_Script.Rocket = true;
        Play.Frames(5);
        Assert.False(car.gameObject.activeSelf);
        Assert.Equal(1, GameControl.destroyedCars);
        Assert.Equal(500, GameControl.score);
    }

    /// <summary>
    /// Loads the TwoWay race. The frozen player makes all movement come from traffic. Car1 and the
    /// plain traffic car each cover 28 to 30 units in 0.5 seconds, so about 56 to 60 per second.
    /// </summary>
    [Fact]
    public void OtherTrafficDrivesStraightensTurnsRoundInTwoWayChangesLaneAndIsPassed()
    {
        Play.Start(2, race: "TwoWay");
        Transform car1 = Play.Find("Car1opp").transform, car2 = Play.Find("Car2opp").transform, truck = Play.Find("Truckopp").transform;
        Transform plain = Play.Find("TrafficCar").transform, player = Play.Find("Murcilago").transform;
        player.rigidbody.constraints = RigidbodyConstraints.FreezePosition;
        float z = car1.position.z, plainZ = plain.position.z;
        Play.Seconds(0.5f);
        Assert.InRange(car1.position.z - z, 28, 30);
        Assert.InRange(plain.position.z - plainZ, 28, 30);
        Play.Seconds(1.5f);
        // By two seconds Car2 and the truck face -z, having turned round for oncoming traffic,
        // while Car1 still faces +z.
        Assert.True(car2.forward.z < -0.99f);
        Assert.True(truck.forward.z < -0.99f);
        Assert.True(car1.forward.z > 0.99f);
        Play.Seconds(14);
        // After 14 more seconds the plain car has changed lane to x of about 258 and straightened
        // to face +z, and Car2 has been deactivated.
        Assert.InRange(plain.position.x, 257.5f, 258.5f);
        Assert.Equal(1, plain.forward.z, 4);
        Assert.False(car2.gameObject.activeSelf);
        player.position = car1.position + new Vector3(0, 0, 40);
        Play.Frames(1);
        Assert.False(car1.gameObject.activeSelf);
        Assert.False(plain.gameObject.activeSelf);
    }

    /// <summary>
    /// Drives until z 310 for ten coins, then until z 510 for one rocket. After 1.1 more seconds
    /// the rocket pyramid has moved by (35, 50, 100), and nitro has raised the guard with LifeGuard
    /// active.
    /// </summary>
    [Fact]
    public void PickupsGiveCoinsRocketsAndTheNitroShield()
    {
        Play.Start(2);
        Vector3 pyramid = Play.Find("RocketPyramid").transform.position;
        Transform car = Play.Find("Murcilago").transform;
        while (car.position.z < 310) Play.Frames(1);
        Assert.Equal(10, GameControl.coins);
        while (car.position.z < 510) Play.Frames(1);
        Assert.Equal(1, GameControl.rocketsCollected);
        Play.Seconds(1.1f);
        Assert.Equal(pyramid + new Vector3(35, 50, 100), Play.Find("RocketPyramid").transform.position);
        Assert.True(GameControl.NosCollected);
        Assert.True(PlayerCar_Script.Guard);
        Assert.True(Play.Script<PlayerCar_Script>("Murcilago").LifeGuard.activeSelf);
    }

    /// <summary>
    /// After one second of driving, the wheel mesh's height equals the collider's radius to three
    /// decimal places. The wheel turns faster than 100 rpm, so one frame changes the mesh
    /// rotation's x.
    /// </summary>
    [Fact]
    public void WheelMeshesSitOnTheRoadAndTurnWithTheirColliders()
    {
        Play.Start(2);
        Play.Seconds(1);
        Transform mesh = Play.Find("FrontLeftWheelMesh").transform;
        WheelCollider wheel = Play.Find("FrontLeftWheel").GetComponent<WheelCollider>();
        Assert.Equal(wheel.radius, mesh.position.y, 3);
        Assert.True(wheel.rpm > 100);
        Quaternion before = mesh.rotation;
        Play.Frames(1);
        Assert.NotEqual(before.x, mesh.rotation.x);
    }

    /// <summary>
    /// Holding the Vertical axis at 1 for a second moves the Walker forward along z, and its
    /// motor's input direction becomes exactly Vector3.forward.
    /// </summary>
    [Fact]
    public void WalkerWalksByKeys()
    {
        Play.Start(2);
        Engine.Axis("Vertical", 1);
        Play.Seconds(1);
        Assert.True(Play.Find("Walker").transform.position.z > 0);
        Assert.True(Play.Script<CharacterMotor>("Walker").inputMoveDirection == Vector3.forward);
    }

    /// <summary>
    /// Each flag set in PlayerPrefs becomes ad calls on the next menu frame. The counts are 1
    /// Heyzap interstitial, 2 "ShowAd " and 3 ShowBanner. The pause flag goes back to 0. Another
    /// frame adds no banner calls.
    /// </summary>
    [Fact]
    public void AdFlagsInPlayerPrefsBecomeAdRequests()
    {
        Play.Start(0);
        PlayerPrefs.SetInt("pause", 1);
        PlayerPrefs.SetInt("unity", 1);
        PlayerPrefs.SetInt("banner", 1);
        Play.Frames(1);
        Assert.Equal(1, Play.Ads("ShowHeyzapInterstitial"));
        Assert.Equal(2, Play.Ads("ShowAd "));
        Assert.Equal(3, Play.Ads("ShowBanner"));
        Assert.Equal(0, PlayerPrefs.GetInt("pause"));
        Play.Frames(1);
        Assert.Equal(3, Play.Ads("ShowBanner"));
    }

    /// <summary>
    /// The online scores are answered by a WWW handler, so no network is used. Fetching before any
    /// score leaves the best-score key unset. Ann sends 300 and Bob sends 200 in the same frame,
    /// and the next fetch keeps Ann with 300.
    /// </summary>
    [Fact]
    public void OnlineScoresRegisterSendAndFetchTheBest()
    {
        Play.Start(2);
        var gui = Play.Script<GameGUI>("Controller");
        gui.StartCoroutine(gui.GetBestScore());
        Play.Frames(1);
        Assert.False(PlayerPrefs.HasKey(GameControl.GAME_BESTSCORE_KEY));
        GameControl.score = 300;
        gui.StartCoroutine(gui.CreatePlayer("Ann"));
        Play.Frames(1);
        Assert.Equal("Ann", PlayerPrefs.GetString(GameControl.PLAYER_NAME_KEY));
        Assert.Equal(1, PlayerPrefs.GetInt(GameControl.PLAYER_EXISTS_KEY));
        gui.StartCoroutine(gui.SendScore("Ann"));
        gui.StartCoroutine(gui.CreatePlayer("Bob"));
        GameControl.score = 200;
        gui.StartCoroutine(gui.SendScore("Bob"));
        Play.Frames(1);
        gui.StartCoroutine(gui.GetBestScore());
        Play.Frames(1);
        Assert.Equal("Ann", PlayerPrefs.GetString(GameControl.GAME_BESTSCORED_PLAYER_KEY));
        Assert.Equal(300, PlayerPrefs.GetInt(GameControl.GAME_BESTSCORE_KEY));
        gui.StartCoroutine(gui.CreatePlayer("Ann"));
        Play.Frames(1);
        // Registering a name that is already taken writes the rejection into the private lblString
        // field, which is read by name.
        Assert.Equal("Ann already exists enter another name.", Play.Field(gui, "lblString"));
    }
}
