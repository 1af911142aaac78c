// One test for each job of the game, run through its scripts as the Player joins them.
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests
{
    [Fact]
    public void MainMenuTogglesSoundOpensGarageStoreShareAndExitDialog()
    {
        Play.Start(0);
        Play.Click("Sound_on");
        Assert.False(GameControl.GetInstance().VolumeOn);
        Play.Frames(1);
        Assert.True(Play.Shows("Sound_off"));
        Play.Click("More_n");
        Assert.Contains("[app] open https://play.google.com/", Play.output.ToString());
        Play.Click("Share_n");
        Assert.Equal("Traffic Death Racer", SocialNetworks.lastTitle);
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
        Play.NoScriptErrors();
    }

    [Fact]
    public void GarageCyclesCarsBothWaysLocksDearCarsAndStartsTheRace()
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
        foreach (string car in new[] { "NYPDFOrdNew", "Mitsubishil200", "Murcilago" })
        {
            Play.Click("PrevOff");
            Assert.Equal(car, GameControl.PlayerCar);
            Assert.NotNull(Play.Find(car));
            Assert.Equal(1, new[] { "Murcilago", "Mitsubishil200", "NYPDFOrdNew" }.Count(n => Play.Find(n)));
        }
        Play.Frames(1);
        Play.Click("play_n");
        Assert.Equal(2, Application.loadedLevel);
        Play.NoScriptErrors();
    }

    [Fact]
    public void MuscleCarGarageGoesToMitsubishiAndMuscleCarLockedAndBack()
    {
        Play.Start(1, "GarageMuscleCarSelectScript");
        Play.Click("NextOff");
        Play.Click("PrevOff");
        Assert.Equal("Mitsubishil200", GameControl.PlayerCar);
        Play.Click("NextOff");
        Play.Frames(1);
        Assert.Equal("MuscleCar", GameControl.PlayerCar);
        Assert.True(Play.Shows("Lock"));
        Assert.False(Play.Shows("play_n"));
        Play.Click("Back_n");
        Assert.Equal(0, Application.loadedLevel);
        Play.NoScriptErrors();
    }

    [Fact]
    public void SelectionMenuLocksMurcilagoButStartsWithNypd()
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
        Play.NoScriptErrors();
    }

    [Fact]
    public void CarDrivesAtItsSpeedShiftsGearsSteersAndPlacesTrafficAndPickups()
    {
        Play.Start(2);
        GameObject car = Play.Find("Murcilago");
        Assert.Null(Play.Find("Mitsubishil200"));
        Play.Seconds(4);
        var driver = car.GetComponent<PlayerCar_Script>();
        Assert.InRange(car.rigidbody.velocity.magnitude, 190, 201);
        Assert.True(driver.CurrentGear > 0);
        Assert.InRange(car.audio.pitch, 1.01f, 2f);
        Assert.Contains(Engine.sceneObjects, g => g.name.EndsWith("(Clone)") && g.activeSelf);
        Assert.True(Play.Find("CoinPyramid").transform.position.z > car.transform.position.z);
        Engine.Tilt(new Vector3(0.05f, 0, 0));
        Play.Seconds(0.5f);
        Assert.True(car.transform.position.x > GameControl.CarPosCenter + 1);
        car.transform.position = new Vector3(GameControl.CarPosCenter, car.transform.position.y, 5230);
        Play.Frames(1);
        Assert.Equal(5112 + 2556, Play.Find("TrackDesert").transform.position.z);
        Play.NoScriptErrors();
    }

    [Fact]
    public void RaceScreenPausesResumesBoostsSwitchesCameraAndEndsTheGame()
    {
        Play.Start(2);
        Play.Frames(10);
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
        Assert.Equal(18f, Play.Script<CameraSmoothFollow>("Camera").height);
        var gui = Play.Script<GameGUI>("Controller");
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
        GameControl.GetInstance().isCrashed = true;
        Play.Frames(2);
        Assert.Equal(GameStates.OVER, GameGUI.GameState);
        Assert.True(Play.Shows("GameOver"));
        Assert.Equal(120, PlayerPrefs.GetInt(GameControl.BEST_SCORE_KEY));
        Play.Click("home_n");
        Assert.Equal(0, Application.loadedLevel);
        Play.NoScriptErrors();
    }

    [Fact]
    public void FireButtonShootsBulletsRocketButtonSpendsRocketsAndZKeyFires()
    {
        Play.Start(2);
        GameObject car = Play.Find("Murcilago");
        Play.Frames(1);
        GuiEntry fire = Play.Gui("firebt");
        Engine.Hold(fire.rect.x + 5, fire.rect.y + 5);
        Play.Frames(2);
        Assert.True(car.GetComponent<PlayerCar_Script>().MuzzlePrefab.activeSelf);
        Play.Frames(10);
        Engine.Release();
        Assert.InRange(Engine.sceneObjects.Count(g => g.name == "Bullet(Clone)"), 3, 5);
        Play.Seconds(2.2f);
        Assert.DoesNotContain(Engine.sceneObjects, g => g.name == "Bullet(Clone)");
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
        Engine.Key(KeyCode.Z);
        Play.Frames(1);
        Assert.Equal(20, car.GetComponent<PlayerCar_Script>().bulletPosition.GetComponent<bulletFire>().bulletcount);
        Assert.Single(Engine.sceneObjects, g => g.name == "Bullet(Clone)");
        Play.NoScriptErrors();
    }

    [Fact]
    public void ShootableTrafficDrivesBlinksChangesLaneAndIsDestroyedByARocket()
    {
        Play.Start(2);
        var driver = Play.Script<PlayerCar_Script>("Murcilago");
        Transform car = Play.Spawn(driver.Car2Model, 2000).transform;
        var traffic = car.GetComponent<Car2AIScript>();
        traffic.setPosition(CarDirection.Right, CarPosition.Left);
        Play.Seconds(1);
        Assert.InRange(car.position.z, 2058, 2062);
        traffic.OnTriggerEnter();
        Assert.Contains(Enumerable.Range(0, 500), _ => { Play.Frames(1); return car.Find("IndicatorRight").renderer.enabled; });
        Assert.InRange(car.position.x, GameControl.CarPosCenter - 1, GameControl.CarPosCenter + 1);
        Play.Find("Murcilago").transform.position = car.position - new Vector3(0, 0, 30);
        GameControl.rocketsCollected = 1;
        PlayerCar_Script.Rocket = true;
        Play.Frames(5);
        Assert.False(car.gameObject.activeSelf);
        Assert.Equal(1, GameControl.destroyedCars);
        Assert.Equal(150, GameControl.score);
        Play.NoScriptErrors();
    }
}

public class MoreJobTests
{
    [Fact]
    public void OtherTrafficDrivesStraightensTurnsRoundInTwoWayAndIsPassed()
    {
        Play.Start(2, race: "TwoWay");
        Transform car1 = Play.Find("Car1opp").transform, car2 = Play.Find("Car2opp").transform, truck = Play.Find("Truckopp").transform;
        Transform plain = Play.Find("TrafficCar").transform;
        float z = car1.position.z, plainZ = plain.position.z;
        Play.Seconds(0.5f);
        Assert.InRange(car1.position.z - z, 28, 30);
        Assert.InRange(plain.position.z - plainZ, 28, 30);
        Play.Seconds(1.5f);
        Assert.True(car2.forward.z < -0.99f);
        Assert.True(truck.forward.z < -0.99f);
        Assert.True(car1.forward.z > 0.99f);
        Play.Seconds(2);
        Assert.False(car1.gameObject.activeSelf);
        Assert.False(car2.gameObject.activeSelf);
        Play.NoScriptErrors();
    }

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
        Play.NoScriptErrors();
    }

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
        Play.NoScriptErrors();
    }

    [Fact]
    public void WalkerWalksByKeys()
    {
        Play.Start(2);
        Engine.Axis("Vertical", 1);
        Play.Seconds(1);
        Assert.InRange(Play.Find("Walker").transform.position.z, 5.8f, 6.2f);
        Assert.True(Play.Script<CharacterMotor>("Walker").inputMoveDirection == Vector3.forward);
    }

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

    [Fact]
    public void OnlineScoresRegisterSendAndFetchTheBest()
    {
        Play.Start(2);
        var gui = Play.Script<GameGUI>("Controller");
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
        Assert.Equal("Ann already exists enter another name.", Play.Field(gui, "lblString"));
        Assert.Equal(gui.CheckInternet(), Network.player.ipAddress != "0.0.0.0");
        Play.NoScriptErrors();
    }
}
