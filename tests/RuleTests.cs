// Tests of the rules, branches and error paths the game's features rest on.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test here starts level 2 through Play.Start, which first restores every static field to its
/// start value, so statics set by one test (life, NosCollected, health) do not reach the next.
/// </summary>
public class RaceRuleTests : GameTests
{
    /// <summary>
    /// Looks the player's car up by the name in GameControl.PlayerCar on every access, so it
    /// follows the car argument given to Play.Start.
    /// </summary>
    static PlayerCar_Script Driver => Play.Script<PlayerCar_Script>(GameControl.PlayerCar);
    /// <summary>
    /// The collision tests build contacts from these named child colliders, so the script can tell
    /// which part of each car touched.
    /// </summary>
    static Collider Part(GameObject car, string name) => car.transform.Find(name).GetComponent<BoxCollider>();

    [Theory]
    [InlineData("Mitsubishil200", 220, 250)]
    [InlineData("NYPDFOrdNew", 180, 230)]
    public void EachCarGetsItsSpeedLimits(string car, int normal, int top)
    {
        Play.Start(2, car: car);
        Assert.Equal(normal, GameControl.GetInstance().NormalSpeed);
        Assert.Equal(top, GameControl.GetInstance().TopSpeed);
        // Play.Seconds(4) runs Math.Round(4 / 0.02) = 200 frames; the speed must then lie from
        // normal - 10 to normal + 1, e.g. 210 to 221 for Mitsubishil200, so the car has nearly
        // reached its limit without passing it.
        Play.Seconds(4);
        Assert.InRange(Play.Find(car).rigidbody.velocity.magnitude, normal - 10, normal + 1);
    }

    [Fact]
    public void SpeedIsCappedUnlessBoosted()
    {
        Play.Start(2);
        Play.Seconds(1);
        GameObject car = Play.Find("Murcilago");
        // 240 is above the Murcilago's cap; one frame later z must be exactly 200, so the cap acts
        // within a single frame.
        car.rigidbody.velocity = new Vector3(0, 0, 240);
        Play.Frames(1);
        Assert.Equal(200, car.rigidbody.velocity.z, 0);
        // Boosted, 200 frames must carry the speed past 220, above the unboosted cap of 200.
        GameControl.isBoosted = true;
        Play.Seconds(4);
        Assert.True(car.rigidbody.velocity.magnitude > 220);
    }

    [Fact]
    public void NitroShieldLastsFiveSecondsAndBlocksTrafficDamage()
    {
        Play.Start(2);
        GameObject car = Play.Find("Murcilago");
        // At z 3000 the traffic car is far from the player, so no real contact happens; the hit is
        // delivered by hand below.
        GameObject traffic = Play.Spawn(Driver.Car1Model, 3000);
        GameControl.NosCollected = true;
        // 4.8 s is 240 frames and the later 0.3 s adds 15, so the two checks of Guard sit just
        // before and just after five seconds.
        Play.Seconds(4.8f);
        Assert.True(PlayerCar_Script.Guard);
        // Engine.Call runs the private OnCollisionEnter directly; with the shield on, health must
        // stay 100.
        Engine.Call(Driver, "OnCollisionEnter", Play.Hit(Part(car, "Collider2"), Part(traffic, "Collider1")));
        Assert.Equal(100, PlayerCar_Script.plyerCarHealth);
        Play.Seconds(0.3f);
        Assert.False(PlayerCar_Script.Guard);
        Assert.False(Driver.LifeGuard.activeSelf);
        Assert.False(GameControl.NosCollected);
        Assert.False(GameControl.isBoosted);
    }

    [Fact]
    public void TrafficHitsCostTenOncePerSecondOnlyAtNoLivesAndTheTenthEndsTheGame()
    {
        Play.Start(2);
        GameObject car = Play.Find("Murcilago");
        Collider other = Part(Play.Spawn(Driver.Car1Model, 3000), "SideCollider1");
        // Freezing the position keeps the player from running into anything between the
        // hand-delivered hits.
        car.rigidbody.constraints = RigidbodyConstraints.FreezePosition;
        Play.Seconds(1.1f);
        GameControl.life = 1;
        // With life 1 the hit must not cost health; only at 0 lives do traffic hits count.
        Engine.Call(Driver, "OnCollisionEnter", Play.Hit(Part(car, "Collider2"), other));
        Assert.Equal(100, PlayerCar_Script.plyerCarHealth);
        GameControl.life = 0;
        Play.Seconds(1.1f);
        for (int hit = 1; hit <= 10; hit++)
        {
            // Two hits in the same frame cost ten once, e.g. health is 70 after the third pass,
            // not 40; the 1.1 s wait below opens the next one-second window.
            Engine.Call(Driver, "OnCollisionEnter", Play.Hit(Part(car, "Collider2"), other));
            Engine.Call(Driver, "OnCollisionEnter", Play.Hit(Part(car, "Collider2"), other));
            Assert.Equal(100 - 10 * hit, PlayerCar_Script.plyerCarHealth);
            Assert.Equal(hit == 10, GameControl.GetInstance().isCrashed);
            Play.Seconds(1.1f);
        }
        Assert.Equal(GameStates.OVER, GameGUI.GameState);
        // After the game ends, life is expected back at its start of 3.
        Assert.Equal(3, GameControl.life);
    }

    [Fact]
    public void ARocketCostsFiftyAndTheSecondEndsTheGameThreeSecondsLater()
    {
        Play.Start(2);
        Play.Seconds(1);
        GameObject car = Play.Find("Murcilago");
        // Parked at y -50, out of the way; only its collider is used to build a contact.
        var held = (GameObject)Object.Instantiate(Driver.RocketLauncherPrefab, new Vector3(0, -50, 0), Quaternion.identity);
        ContactPoint contact = Play.Hit(car.GetComponent<Collider>(), held.GetComponent<Collider>()).contacts[0];
        // The same contact appears twice in one Collision yet health falls once, to 50.
        Engine.Call(Driver, "OnCollisionEnter", new Collision { contacts = new[] { contact, contact } });
        Assert.Equal(50, PlayerCar_Script.plyerCarHealth);
        PlayerCar_Script.plyerCarHealth = 100;
        for (int rocket = 1; rocket <= 2; rocket++)
        {
            // Placed 60 ahead and turned 180 degrees to face the car; 10 frames let each rocket
            // arrive, the second taking health to 0.
            Object.Instantiate(Driver.RocketLauncherPrefab, car.transform.position + new Vector3(0, 1, 60), Quaternion.Euler(0, 180, 0));
            Play.Frames(10);
            Assert.Equal(100 - 50 * rocket, PlayerCar_Script.plyerCarHealth);
        }
        // At zero health the car is frozen while the game still runs; only after 3 s (150 frames)
        // is it over and the car destroyed, which Assert.False checks through Unity's
        // destroyed-object comparison.
        Assert.Equal(RigidbodyConstraints.FreezeAll, car.rigidbody.constraints);
        Assert.Equal(GameStates.RUNNING, GameGUI.GameState);
        Play.Seconds(3);
        Assert.Equal(GameStates.OVER, GameGUI.GameState);
        Assert.False(car);
        Assert.Contains(Engine.sceneObjects, g => g.name == "Explosion(Clone)");
    }

    [Fact]
    public void ACrashStartsOneCrashRoutineAndTheCarIsRightedAfterThreeSecondsEachTime()
    {
        Play.Start(2);
        PlayerCar_Script driver = Driver;
        for (int crash = 0; crash < 2; crash++)
        {
            // Tilting the car and setting dest starts a crash; it must still be tilted at 2.9 s
            // and upright by 3.1 s on both passes, so a second crash gets its own timing.
            driver.transform.rotation = Quaternion.Euler(0, 0, 90);
            driver.dest = true;
            Play.Seconds(2.9f);
            Assert.NotEqual(0, driver.transform.rotation.z, 3);
            Play.Seconds(0.2f);
            Assert.Equal(0, driver.transform.rotation.z, 3);
        }
        GameControl.GetInstance().isCrashed = true;
        Play.Frames(10);
        Assert.Equal(GameStates.OVER, GameGUI.GameState);
        // Ten frames with isCrashed set must leave exactly one routine owned by GameGUI.
        Assert.Single(Engine.routines, r => r.owner is GameGUI);
    }

    [Fact]
    public void HealthIsFullAgainAndTheShieldGoneWhenTheRaceRestarts()
    {
        Play.Start(2);
        PlayerCar_Script.plyerCarHealth = 0;
        GameControl.NosCollected = true;
        // One frame with NosCollected turns Guard on, so the retry below must clear both health
        // and shield.
        Play.Frames(1);
        Assert.True(PlayerCar_Script.Guard);
        Play.Click("Pause_n");
        Play.Frames(1);
        Play.Click("retry_n");
        Play.Frames(1);
        Assert.Equal(100, PlayerCar_Script.plyerCarHealth);
        // 320 is the width the health bar is drawn at with full health.
        Assert.Equal(320, Play.Gui("Health-bar2").rect.width, 0);
        Play.Seconds(1.1f);
        GameObject car = Play.Find("Murcilago");
        Engine.Call(Driver, "OnCollisionEnter", Play.Hit(Part(car, "Collider2"), Part(Play.Spawn(Driver.Car1Model, 3000), "Collider1")));
        // A traffic hit costs ten again, showing the shield did not outlive the retry.
        Assert.Equal(90, PlayerCar_Script.plyerCarHealth);
    }

    [Fact]
    public void TimeTrialShowsTheClockAndEndsTheGameWhenItRunsOut()
    {
        Play.Start(2, race: "TimeTrial");
        Play.Frames(1);
        Assert.True(Play.Shows("Timeleft"));
        // The output checked here is the Console capture Play.Start set up.
        Assert.DoesNotContain("null texture", Play.output.ToString());
        // Less than one 0.02 s frame of time is left, so the next frame runs it out; time is
        // expected back at 100 afterwards.
        PlayerCar_Script.time = 0.01f;
        Play.Frames(1);
        Assert.Equal(GameStates.OVER, GameGUI.GameState);
        Assert.Equal(100, PlayerCar_Script.time);
    }

    [Fact]
    public void GameOverKeepsTheBestScoreAndAddsTheRunsCoins()
    {
        Play.Start(2);
        PlayerPrefs.SetInt(GameControl.BEST_SCORE_KEY, 500);
        PlayerPrefs.SetInt(GameControl.COINS_KEY, 40);
        GameControl.score = 300;
        GameControl.coins = 20;
        GameGUI.GameState = GameStates.OVER;
        Play.Frames(2);
        Assert.Equal(500, PlayerPrefs.GetInt(GameControl.BEST_SCORE_KEY));
        // The stored 500 beats the run's 300, so the best stays 500 and the labels read run score,
        // then best.
        Assert.Equal(new[] { "300", "500" }, Play.Labels);
        Assert.Equal(1, Play.Ads("ShowAdmobInterstitial"));
        Play.Click("retry_n");
        // Retry adds the run's 20 coins to the stored 40, giving 60, and zeroes both run counters.
        Assert.Equal(60, PlayerPrefs.GetInt(GameControl.COINS_KEY));
        Assert.Equal(0, GameControl.coins + GameControl.score);
        Play.Frames(1);
        Assert.Equal(GameStates.RUNNING, GameGUI.GameState);
    }
}

public class WeaponRuleTests : GameTests
{
    static PlayerCar_Script Driver => Play.Script<PlayerCar_Script>("Murcilago");

    static T Spawn<T>(Transform model, float z) where T : Component => Play.Spawn(model, z).GetComponent<T>();

    /// <summary>
    /// 1280 * 50 = 64000 in integers, then / 750f gives about 85.33, the full width of a traffic
    /// car's bar.
    /// </summary>
    const float FullBar = 1280 * 50 / 750f;

    /// <summary>The width of the health-left bar the traffic car drew last frame.</summary>
    static float Bar(Component car)
    {
        var at = (Vector3)Play.Field(car, "screenPos");
        // GUI y runs from the top, so the bar sits at Screen.height minus the screen-point y;
        // Single fails unless exactly one bar matches.
        return Engine.gui.Single(e => e.texture == "Health-bar2" && e.rect.x == at.x && e.rect.y == Screen.height - at.y).rect.width;
    }

    static void Shoot(Component car, string tag, int times)
    {
        GameObject shot = Object.Instantiate(tag == "Bullet" ? Driver.BulletPrefab : Driver.RocketLauncherPrefab, new Vector3(0, -50, 0), Quaternion.identity) as GameObject;
        for (int i = 0; i < times; i++)
        {
            // The one shot object serves every contact, so it is made active again before each
            // call.
            shot.SetActive(true);
            Engine.Call((MonoBehaviour)car, "OnCollisionEnter", Play.Hit(car.transform.Find("Collider1").GetComponent<Collider>(), shot.GetComponent<Collider>()));
        }
    }

    [Fact]
    public void TrafficTakesFiftyOneBulletContactsAndScoresByKind()
    {
        Play.Start(2);
        var car2 = Spawn<Car2AIScript>(Driver.Car2Model, 3000);
        var car1 = Spawn<Car1AIScript>(Driver.Car1Model, 3500);
        Play.Frames(1);
        Assert.Equal(FullBar, Bar(car2), 2);
        Assert.Equal(FullBar, Bar(car1), 2);
        Shoot(car2, "Bullet", 50);
        Assert.True(car2.gameObject.activeSelf);
        // 50 contacts leave Car2 on the road; the 51st removes it and scores 150.
        Shoot(car2, "Bullet", 1);
        Assert.False(car2.gameObject.activeSelf);
        Assert.Equal(150, GameControl.score);
        Shoot(car1, "Bullet", 51);
        // Car1 is worth 458 after 51 contacts.
        Assert.Equal(150 + 458, GameControl.score);
        var truck = Spawn<TruckAIScript>(Driver.TruckModel, 3000);
        // Two rockets finish a truck for 500; three cars and three explosions in all.
        Shoot(truck, "Rocket", 2);
        Assert.Equal(150 + 458 + 500, GameControl.score);
        Assert.Equal(3, GameControl.destroyedCars);
        Assert.Equal(3, Engine.sceneObjects.Count(g => g.name == "Explosion(Clone)"));
        truck.setPosition(CarDirection.Normal, CarPosition.Center);
        // Repositioning reuses the truck and restores its health to 50, so one more rocket
        // destroys it again.
        Assert.Equal(50, truck.enemyHealth);
        Shoot(truck, "Rocket", 1);
        Assert.Equal(4, GameControl.destroyedCars);
    }

    [Fact]
    public void Car1FiresOneRocketAtThePlayerAndIsReusedAfterBeingPassed()
    {
        Play.Start(2);
        var car1 = Spawn<Car1AIScript>(Driver.Car1Model, 400);
        car1.setPosition(CarDirection.Normal, CarPosition.Left);
        Play.Frames(1);
        car1.OnTriggerEnter(null);
        // A second trigger entry must not fire a second rocket; Single fails if two exist.
        car1.OnTriggerEnter(null);
        GameObject rocket = Engine.sceneObjects.Single(g => g.name == "Rocket(Clone)");
        Play.Frames(1);
        Vector3 toPlayer = Play.Find("Murcilago").transform.position - rocket.transform.position;
        // A dot product above 0.99 means the rocket flies within about 8 degrees of the line to
        // the player.
        Assert.True(Vector3.Dot(rocket.rigidbody.velocity.normalized, toPlayer.normalized) > 0.99f);
        // Putting the player 40 ahead of car1 counts as passing it, which deactivates it next
        // frame.
        Play.Find("Murcilago").transform.position = car1.transform.position + new Vector3(0, 0, 40);
        Play.Frames(1);
        Assert.False(car1.gameObject.activeSelf);
        car1.enemyHealth = 3;
        car1.setPosition(CarDirection.Right, CarPosition.Center);
        Assert.True(car1.gameObject.activeSelf);
        // Reuse through setPosition reactivates the car and resets its health from 3 to 50.
        Assert.Equal(50, car1.enemyHealth);
    }

    [Fact]
    public void ZKeyGunSpendsMagazinesReloadsAndRunsDry()
    {
        Play.Start(2);
        var gun = Driver.bulletPosition.GetComponent<bulletFire>();
        gun.bulletcount = 1;
        gun.magcount = 2;
        Engine.Key(KeyCode.Z);
        Play.Frames(1);
        // With one bullet left, Z spends it and uses up a magazine, leaving 1.
        Assert.Equal(1, gun.magcount);
        Engine.Key(KeyCode.Z);
        Play.Frames(1);
        Assert.Single(Engine.sceneObjects, g => g.name == "Bullet(Clone)");
        Play.Seconds(4);
        // After four seconds the gun has reloaded to 21 bullets.
        Assert.Equal(21, gun.bulletcount);
        gun.bulletcount = 1;
        Engine.Key(KeyCode.Z);
        Play.Frames(2);
        Assert.Equal(0, gun.magcount);
        // With no magazines left, the message appears exactly once over two frames.
        Assert.Single(Play.output.ToString().Split('\n'), l => l.StartsWith("Out of magazines"));
    }
}

public class MenuRuleTests : GameTests
{
    [Fact]
    public void MuteSurvivesComingBackToTheMenu()
    {
        Play.Start(0);
        Play.Click("Sound_on");
        Application.LoadLevel(0);
        Play.Frames(3);
        // The mute from Sound_on must survive reloading the menu level.
        Assert.False(GameControl.GetInstance().VolumeOn);
        Assert.True(Play.Shows("Sound_off"));
        Play.Click("Play_n");
        Play.Frames(1);
        Play.Click("play_n");
        // Starting the race from the muted menu keeps the audio listener paused.
        Assert.True(AudioListener.pause);
    }

    [Fact]
    public void ExitDialogYesQuits()
    {
        Play.Start(0);
        Engine.Key(KeyCode.Escape);
        // Two frames after Escape the exit dialog is drawn, so yes_n can be clicked.
        Play.Frames(2);
        Play.Click("yes_n");
        Assert.True(Engine.quitRequested);
        Assert.Contains("[app] quit", Play.output.ToString());
    }
}
