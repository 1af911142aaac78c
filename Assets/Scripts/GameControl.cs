using UnityEngine;

/// <summary>
/// Game-wide data shared by the menus, the garage and the race: the chosen car and race type, the
/// run's score and pickups, lane positions, PlayerPrefs keys and the speed limits.
/// </summary>
public class GameControl
{
  private static GameControl instance;

  public static string PlayerCar = "Murcilago";
  /// <summary>
  /// "OneWay", "TwoWay" or "TimeTrial".
  /// </summary>
  public static string RaceType = "OneWay";
  public static int score;
  public static int coins;
  public static int destroyedCars;
  public static int rocketsCollected;
  /// <summary>
  /// The player's car takes damage only at 0 lives, and GameGUI ends the game at 0 lives.
  /// </summary>
  public static int life;
  public static bool isBoosted;
  public static bool NosCollected;

  // The three lanes, where PlayerCar_Script places traffic and its coin and rocket pyramids.
  public static float CarPosLeft = -84.22703f;
  public static float CarPosCenter = -72.66836f;
  public static float CarPosRight = -57.76356f;
  public static float TruckPosLeft = -84.22703f;
  public static float TruckPosCenter = -72.66836f;
  public static float TruckPosRight = -57.76356f;
  public static float CarPosY = 0.2726088f;
  public static float TruckPosY = 0.2726088f;

  public static int distanceToCover = 100;
  public static int destroyAfterDistance = 30;

  public static string FIRST_START_KEY = "FirstStart";
  public static string BEST_SCORE_KEY = "BestScore";
  public static string COINS_KEY = "Coins";
  public static string PLAYER_NAME_KEY = "PlayerName";
  public static string PLAYER_EXISTS_KEY = "PlayerExists";
  public static string GAME_BESTSCORED_PLAYER_KEY = "GameBestScoredPlayer";
  public static string GAME_BESTSCORE_KEY = "GameBestScore";

  public bool VolumeOn = true;
  public bool isCrashed;
  // The Murcilago's limits, so a car PlayerCar_Script does not list still drives.
  public int NormalSpeed = 200;
  public int TopSpeed = 250;
  public int Speed = 200;

  public static GameControl GetInstance()
  {
    if (instance == null)
    {
      instance = new GameControl();
    }
    return instance;
  }

  /// <summary>
  /// Scales a font size made for a 320-pixel-high screen to this one.
  /// </summary>
  public static int GetFontSize(int size)
  {
    return (int) (size * Screen.height / 320f);
  }

  public void SetSpeedLimits(int normal, int top)
  {
    NormalSpeed = normal;
    TopSpeed = top;
    Speed = normal;
  }

  public void AddScore(int points)
  {
    score += points;
  }

  public void adddestroyedCars()
  {
    destroyedCars++;
  }

  public void AddRockets(int count)
  {
    rocketsCollected += count;
  }

  /// <summary>
  /// Puts the run's data back to its start values.
  /// </summary>
  public void ResetGameData()
  {
    score = 0;
    coins = 0;
    destroyedCars = 0;
    rocketsCollected = 0;
    life = 0;
    isCrashed = false;
    isBoosted = false;
    NosCollected = false;
  }
}
