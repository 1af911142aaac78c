/*
 * Draws the in-race HUD, the pause screen and the game-over screen with immediate-mode GUI,
 * choosing among them by the static GameState, and turns touches and button presses into flags on
 * GameControl and PlayerCar_Script. Each frame, Update runs the bar countdown while
 * PlayerCar_Script.Guard is set, reads touches for boost, clamps speed and starts BikeCrashed,
 * which moves GameState to OVER when no lives remain. OnGUI then draws whichever screen GameState
 * names. Its buttons change GameState, Time.timeScale and audio pause, and the restart and menu
 * buttons load a scene. Scores and coins persist through PlayerPrefs, and the coroutines at the
 * end exchange player names and scores with a remote score service over HTTP forms.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Xml;

[Serializable]
public class GameGUI : MonoBehaviour
{
  /// <summary>
  /// Lets the game-over screen set its two PlayerPrefs flags once per GameGUI instance, even though
  /// OnGUI calls that screen on every GUI event.
  /// </summary>
  private bool isDeathAds = true;
  [NonSerialized]
  public static GameStates GameState = GameStates.RUNNING;
  public GUIStyle MainGUI;
  private int w;
  private int h;
  private GameObject target;
  private string PlayerName = "Player 1";
  private bool ShowDialog;
  private bool MainDialog;
  private bool PauseDialog;
  private bool isLoading;
  private string lblString = "Enter Name";
  private int currentSpeed;
  private Texture2D LoadingTex;
  private Texture2D DialogBgTex;
  private Texture2D PauseDlgTex;
  private Texture2D GameOverBgTex;
  private Texture2D CoinsCollectedTex;
  private Texture2D OverallTopScore;
  private Texture2D PlayerTopScoreTex;
  private Texture2D PlayerScoreTex;
  private Texture2D NameDlgTex;
  public GUIStyle ResumeBtnStyle;
  public GUIStyle MenuBtnStyle;
  public GUIStyle RestartBtnStyle;
  public GUIStyle NameTfStyle;
  public GUISkin skin;
  public GUIStyle PauseBtnStyle;
  public GUIStyle CameraBtnStyle;
  public Texture2D BoostBtnTex;
  public GUIStyle bulletfireTex;
  public GUIStyle RocketfireTex;
  private Texture2D HudBg1;
  private Texture2D HudBg2;
  private Texture2D Rockets;
  private Texture2D Timeleft;
  public Texture2D BrakeBtn;
  public Rect BoostBtnRect;
  public Rect BarFrameRect;
  public Rect BarInnerRect;
  public Texture2D BoostBtnSelectedTex;
  public Texture2D BoostBarFrameTex;
  public Texture2D BoostBarRedTex;
  public Texture2D BoostBarBrownTex;
  public Texture2D BoostBarGreenTex;
  public Texture2D progressBarFull;
  /// <summary>
  /// Bar lifetime in seconds; Start multiplies it by 100, so the countdown works in hundredths of a
  /// second and 5 becomes 500.
  /// </summary>
  private float BarLife = 5.0f;
  /// <summary>
  /// Bar width at start, restored whenever Guard is off.
  /// </summary>
  private float TempSize;
  /// <summary>
  /// Screen pixels per bar unit: on a 1000-pixel-wide screen size.x is 400 and BarLife is 500,
  /// giving 0.8.
  /// </summary>
  public float UnitSize;
  /// <summary>
  /// Seconds that Guard has been on; set back to 0 as soon as Guard turns off.
  /// </summary>
  private float ProgressDeltaTime;
  /// <summary>
  /// Read when the component is created, from the screen size at that moment: the bar starts 10% in
  /// from the left and 90% down, and is 40% of the width long and 3% of the height tall.
  /// </summary>
  private Vector2 pos = new Vector2((float) (Screen.width * 0.1), (float) (Screen.height * 0.9));
  private Vector2 size = new Vector2((float) (Screen.width * 0.4), (float) (Screen.height * 0.03));
  public GameObject mainCamera;
  public CameraSmoothFollow cameraScript;
  private float StartTime;
  /// <summary>
  /// Set by BikeCrashed before its first yield, so Update starts that coroutine only once; nothing
  /// in this class clears it.
  /// </summary>
  private bool CrashTimeNoted;
  /// <summary>
  /// LeanTween rectangles, drawn through their .rect so that a tween can move them; PauseDlgRect
  /// and GOSmallFrameRect start at x = w, just past the right edge.
  /// </summary>
  private LTRect DialogsBgRect;
  private LTRect PauseDlgRect;
  private LTRect GOBigFrameRect;
  private LTRect GOSmallFrameRect;
  public int BoostBarCount;
  public float ElapsedTime;
  public float WidthRatio;

  public virtual void Start()
  {
    // Time.timeScale is global and outlives a scene load, and the pause and game-over screens set
    // it to 0, so a reloaded race must restore it here.
    Time.timeScale = 1.0f;
    this.w = Screen.width;
    this.h = Screen.height;
    GameGUI.GameState = GameStates.RUNNING;
    // Update reads this car's rigidbody every frame, so the object named by GameControl.PlayerCar
    // must exist in the scene.
    target = GameObject.Find(GameControl.PlayerCar);
    HudBg1 = Resources.Load("HUD/left") as Texture2D;
    HudBg2 = Resources.Load("HUD/right") as Texture2D;
    Timeleft = Resources.Load("HUD/Timeleft") as Texture2D;
    this.PauseBtnStyle.normal.background = Resources.Load("HUD/Pause_n") as Texture2D;
    this.PauseBtnStyle.hover.background = Resources.Load("HUD/pause_h") as Texture2D;
    this.PauseBtnStyle.active.background = Resources.Load("HUD/pause_h") as Texture2D;
    this.CameraBtnStyle.normal.background = Resources.Load("HUD/camera off") as Texture2D;
    this.CameraBtnStyle.hover.background = Resources.Load("HUD/camera on") as Texture2D;
    this.CameraBtnStyle.active.background = Resources.Load("HUD/camera on") as Texture2D;
    this.PauseDlgTex = Resources.Load("HUD/GamePaused") as Texture2D;
    this.GameOverBgTex = Resources.Load("HUD/GameOver") as Texture2D;
    this.PlayerTopScoreTex = Resources.Load("HUD/PlayerTopScore") as Texture2D;
    this.PlayerScoreTex = Resources.Load("HUD/PlayerScore") as Texture2D;
    this.bulletfireTex.normal.background = Resources.Load("firebt") as Texture2D;
    this.bulletfireTex.hover.background = Resources.Load("firebt") as Texture2D;
    this.bulletfireTex.active.background = Resources.Load("firebt") as Texture2D;
    this.RocketfireTex.normal.background = Resources.Load("rpg") as Texture2D;
    this.RocketfireTex.hover.background = Resources.Load("rpg") as Texture2D;
    this.RocketfireTex.active.background = Resources.Load("rpg") as Texture2D;
    this.ResumeBtnStyle.normal.background = Resources.Load("pause_n") as Texture2D;
    this.ResumeBtnStyle.hover.background = Resources.Load("pause_h") as Texture2D;
    this.ResumeBtnStyle.active.background = Resources.Load("pause_h") as Texture2D;
    this.MenuBtnStyle.normal.background = Resources.Load("home_n") as Texture2D;
    this.MenuBtnStyle.hover.background = Resources.Load("home_h") as Texture2D;
    this.MenuBtnStyle.active.background = Resources.Load("home_h") as Texture2D;
    this.RestartBtnStyle.normal.background = Resources.Load("retry_n") as Texture2D;
    this.RestartBtnStyle.hover.background = Resources.Load("retry_h") as Texture2D;
    this.RestartBtnStyle.active.background = Resources.Load("retry_h") as Texture2D;
    // Several heights here scale with the screen width rather than the height, so these shapes
    // keep their proportions across aspect ratios.
    this.BoostBtnRect = new Rect(0.85f * this.w, 0.7f * this.h, 0.08f * this.w, 0.16f * this.w);
    this.BarFrameRect = new Rect(0.8f * this.w, 0.65f * this.h, 0.1f * this.w, 0.4f * this.w);
    this.BarInnerRect = new Rect(0.8f * this.w, 0.65f * this.h, 0.2f * this.w, 0.2f * this.w);
    this.BoostBtnTex = Resources.Load("HUD/accel") as Texture2D;
    this.BoostBarFrameTex = Resources.Load("BarFrame") as Texture2D;
    this.BoostBarRedTex = Resources.Load("BarRed") as Texture2D;
    this.BoostBarBrownTex = Resources.Load("BarBrown") as Texture2D;
    this.BoostBarGreenTex = Resources.Load("BarGreen") as Texture2D;
    this.mainCamera = GameObject.Find("Camera");
    // ShowHUD's camera toggle writes height and distance on this script.
    this.cameraScript = (CameraSmoothFollow) this.mainCamera.transform.GetComponent("CameraSmoothFollow");
    this.DialogsBgRect = new LTRect(0.0f, 0.0f, this.w, this.h);
    this.PauseDlgRect = new LTRect(this.w, 0.0f, 0.98f * this.h, this.h);
    this.GOBigFrameRect = new LTRect(0.1f * this.h, 0.54f * this.h, 0.99f * this.h, this.h);
    this.GOSmallFrameRect = new LTRect(this.w, 0.2f * this.h, 0.67f * this.h, 0.6f * this.h);
    this.TempSize = this.size.x;
    // Matches the scale Update uses, where elapsed seconds are multiplied by 100.
    this.BarLife *= 100.0f;
    this.UnitSize = this.size.x / this.BarLife;
  }

  public virtual void Update()
  {
    // While Guard holds, the bar width counts down from BarLife at 100 per second: starting from
    // 500, it is 300 after 2 s and 0 at 5 s.
    if (PlayerCar_Script.Guard)
    {
      this.ProgressDeltaTime += Time.deltaTime;
      this.size.x = this.BarLife - (this.ProgressDeltaTime * 100.0f);
    }
    else
    {
      this.size.x = this.TempSize;
      this.ProgressDeltaTime = 0.0f;
    }
    if (GameControl.GetInstance().isCrashed && !this.CrashTimeNoted)
    {
      // BikeCrashed notes the crash, so it starts once per crash.
      this.StartCoroutine(this.BikeCrashed());
    }
    // Truncated to an int, so a speed of 30.9 counts as 30.
    this.currentSpeed = (int) this.target.rigidbody.velocity.magnitude;
    foreach (Touch touch in Input.touches)
    {
      if ((touch.phase != TouchPhase.Ended) && (touch.phase != TouchPhase.Canceled))
      {
        Debug.Log("Touch **********************************");
        // Touch positions start at the bottom-left and GUI rects at the top-left, so y is flipped:
        // on a 720-pixel-high screen, a touch at y 100 becomes 620.
        Vector2 touchPoint = new Vector2(touch.position.x, Screen.height - touch.position.y);
        // Any held touch inside the boost rect turns boost on; a touch elsewhere leaves it as it
        // was.
        if (this.BoostBtnRect.Contains(touchPoint))
        {
          GameControl.isBoosted = true;
        }
      }
      else if ((touch.phase == TouchPhase.Ended) || (touch.phase == TouchPhase.Canceled))
      {
        // Any touch that ends or is cancelled, wherever it was, clears boost and brake-reverse,
        // even if another finger is still on the boost button.
        GameControl.isBoosted = false;
        PlayerCar_Script.BrakeReverse = false;
      }
    }
    // When not boosted, a car faster than NormalSpeed is cut back: its velocity is replaced by
    // NormalSpeed straight along world z, dropping any x and y motion.
    if (GameControl.isBoosted)
    {
      GameControl.GetInstance().Speed = GameControl.GetInstance().TopSpeed;
    }
    else if (this.currentSpeed > GameControl.GetInstance().NormalSpeed)
    {
      GameControl.GetInstance().Speed = GameControl.GetInstance().NormalSpeed;
      this.target.rigidbody.velocity = new Vector3(0.0f, 0.0f, GameControl.GetInstance().NormalSpeed);
    }
  }

  public virtual IEnumerator BikeCrashed()
  {
    // Reaching OVER makes OnGUI show the game-over screen, and lives are refilled to 3 for the
    // next run.
    if (!this.CrashTimeNoted && (GameControl.life == 0))
    {
      GameState = GameStates.OVER;
      GameControl.life = 3;
    }
    this.CrashTimeNoted = true;
    // Audio is paused one second later, so crash sounds can still be heard. The wait is in real
    // time, since the game-over screen stops scaled time.
    float pauseTime = Time.realtimeSinceStartup + 1f;
    while (Time.realtimeSinceStartup < pauseTime)
      yield return null;
    AudioListener.pause = true;
  }

  public virtual void OnGUI()
  {
    // GUI.color carries over between calls, so alpha is forced to 1 before drawing. A state with
    // no case here, such as LOADING, draws nothing.
    Color color = GUI.color;
    color.a = 1f;
    GUI.color = color;
    switch (GameState)
    {
      case GameStates.RUNNING:
        this.ShowHUD();
        break;

      case GameStates.PAUSED:
        this.ShowPauseDialog();
        break;

      case GameStates.OVER:
        this.ShowGameOverDialog();
        break;
    }
  }

  public virtual void ShowGameOverDialog()
  {
    if (this.isDeathAds)
    {
      PlayerPrefs.SetInt("unity", 1);
      PlayerPrefs.SetInt("fail", 1);
      this.isDeathAds = false;
    }
    // Set on every GUI pass while this screen shows, which freezes scaled time; the buttons below
    // restore 1 before leaving.
    Time.timeScale = 0.0f;
    int bestScore = 0;
    int score = GameControl.score;
    // The stored best counts as 0 when no key exists. A run that beats it is saved, and the shown
    // best is the larger of the two: stored 120 with score 150 saves and shows 150, while stored
    // 200 shows 200.
    if (PlayerPrefs.HasKey(GameControl.BEST_SCORE_KEY))
    {
      bestScore = PlayerPrefs.GetInt(GameControl.BEST_SCORE_KEY);
    }
    if (bestScore < score)
    {
      PlayerPrefs.SetInt(GameControl.BEST_SCORE_KEY, score);
      PlayerPrefs.Save();
    }

    string scoreText = string.Empty + score;
    string bestScoreText = string.Empty + ((bestScore > score) ? bestScore : score);
    GUI.DrawTexture(this.DialogsBgRect.rect, this.GameOverBgTex);
    GUI.DrawTexture(new Rect(0.45f * this.w, 0.3f * this.h, 0.45f * this.w, 0.13f * this.h), this.PlayerScoreTex);
    GUI.DrawTexture(new Rect(0.47f * this.w, 0.5f * this.h, 0.45f * this.w, 0.13f * this.h), this.PlayerTopScoreTex);
    GUI.Label(new Rect(0.6f * this.w, 0.3f * this.h, 0.35f * this.w, 0.15f * this.h), scoreText, this.MainGUI);
    GUI.Label(new Rect(0.6f * this.w, 0.52f * this.h, 0.35f * this.w, 0.1f * this.h), bestScoreText, this.MainGUI);
    // Set after the labels are drawn, so it takes effect on the next GUI pass.
    this.MainGUI.fontSize = GameControl.GetFontSize(15);
    if (GUI.Button(new Rect(0.14f * this.w, 0.4f * this.h, 0.3f * this.w, 0.25f * this.h), string.Empty, this.RestartBtnStyle))
    {
      // Scaled time goes back to 1, and LOADING stops this dialog from drawing during the load.
      // SaveCoins reads GameControl.coins, so it runs before ResetGameData.
      Time.timeScale = 1f;
      GameState = GameStates.LOADING;
      this.SaveCoins();
      GameControl.GetInstance().ResetGameData();
      Application.LoadLevel(Application.loadedLevel);
    }
    if (GUI.Button(new Rect(0.14f * this.w, 0.6f * this.h, 0.3f * this.w, 0.25f * this.h), string.Empty, this.MenuBtnStyle))
    {
      Time.timeScale = 1f;
      GameState = GameStates.LOADING;
      this.SaveCoins();
      GameControl.GetInstance().ResetGameData();
      Application.LoadLevel(0);
    }
  }

  public virtual void ShowPauseDialog()
  {
    GUI.DrawTexture(new Rect(0f, 0f, this.w, this.h), this.PauseDlgTex);
    if (GUI.Button(new Rect(0.37f * this.w, 0.35f * this.h, 0.3f * this.w, 0.22f * this.h), string.Empty, this.ResumeBtnStyle))
    {
      // Audio comes back only when GameControl's VolumeOn is set, so a muted game stays muted
      // after a pause.
      GameState = GameStates.RUNNING;
      Time.timeScale = 1.0f;
      if (GameControl.GetInstance().VolumeOn)
      {
        AudioListener.pause = false;
      }
    }
    if (GUI.Button(new Rect(0.37f * this.w, 0.55f * this.h, 0.3f * this.w, 0.22f * this.h), string.Empty, this.RestartBtnStyle))
    {
      // This path leaves Time.timeScale at 0; Start in the reloaded scene sets it back to 1.
      Application.LoadLevel(Application.loadedLevel);
      GameControl.GetInstance().ResetGameData();
    }
    if (GUI.Button(new Rect(0.37f * this.w, 0.75f * this.h, 0.3f * this.w, 0.22f * this.h), string.Empty, this.MenuBtnStyle))
    {
      // Unlike the game-over menu button, this one does not add the run's coins to the stored
      // total.
      Time.timeScale = 1f;
      GameState = GameStates.LOADING;
      GameControl.GetInstance().ResetGameData();
      Application.LoadLevel(0);
    }
  }

  /// <summary>
  /// Callback for a finished dialog animation: RUNNING is written to GameState, while PAUSED only
  /// stops scaled time and leaves GameState as it is.
  /// </summary>
  public virtual void OnAnimEnd(GameStates state)
  {
    if (state == GameStates.RUNNING)
    {
      GameState = state;
    }
    else if (state == GameStates.PAUSED)
    {
      Time.timeScale = 0.0f;
    }
  }

  public virtual void SaveCoins()
  {
    // Adds the run's coins to the stored total, with a missing key reading as 0: 40 stored plus 15
    // from this run stores 55.
    int totalCoins = GameControl.coins + PlayerPrefs.GetInt(GameControl.COINS_KEY);
    PlayerPrefs.SetInt(GameControl.COINS_KEY, totalCoins);
    PlayerPrefs.Save();
  }

  public virtual void ShowHUD()
  {
    bool boosted = GameControl.isBoosted;
    this.MainGUI.fontSize = GameControl.GetFontSize(10);
    this.MainGUI.normal.textColor = Color.white;
    this.MainGUI.alignment = TextAnchor.MiddleCenter;
    GUI.DrawTexture(new Rect(0f, 0.03f * this.h, 0.24f * this.w, 0.08f * this.w), this.HudBg1);
    GUI.DrawTexture(new Rect(this.w * 0.78f, 0.03f * this.h, 0.24f * this.w, 0.08f * this.w), this.HudBg2);
    // The left panel shows the score and the right panel the count of destroyed cars.
    GUI.Label(new Rect(0.02f * this.w, 0.03f * this.h, 0.19f * this.w, 0.1f * this.h), string.Empty + GameControl.score, this.MainGUI);
    GUI.Label(new Rect(0.82f * this.w, 0.03f * this.h, 0.16f * this.w, 0.1f * this.h), string.Empty + GameControl.destroyedCars, this.MainGUI);
    // The remaining time is drawn only for the TimeTrial race type.
    if (GameControl.RaceType == "TimeTrial")
    {
      GUI.DrawTexture(new Rect(0.86f * this.w, 0.32f * this.h, 0.13f * this.w, 0.07f * this.w), this.Timeleft);
      GUI.Label(new Rect(0.87f * this.w, 0.345f * this.h, 0.1f * this.w, 0.01f * this.h), string.Empty + PlayerCar_Script.time, this.MainGUI);
    }
    // Pausing stops scaled time and all audio at once, and OnGUI switches to the pause screen from
    // the next pass.
    if (GUI.Button(new Rect(this.w - (0.2f * this.w), 0.17f * this.h, 0.15f * this.w, 0.15f * this.w), string.Empty, this.PauseBtnStyle))
    {
      PlayerPrefs.SetInt("unity", 1);
      Time.timeScale = 0.0f;
      AudioListener.pause = true;
      GameState = GameStates.PAUSED;
    }
    // A click sets the flag once; nothing here clears it.
    if (GUI.Button(new Rect(0.85f * this.w, 0.5f * this.h, 0.15f * this.w, 0.15f * this.w), string.Empty, this.RocketfireTex))
    {
      PlayerCar_Script.Rocket = true;
    }
    // RepeatButton is true on every pass while the button is held, so Isfire follows the press and
    // drops to false on release.
    if (GUI.RepeatButton(new Rect(0.85f * this.w, 0.7f * this.h, 0.15f * this.w, 0.15f * this.w), string.Empty, this.bulletfireTex))
    {
      PlayerCar_Script.Isfire = true;
    }
    else
    {
      PlayerCar_Script.Isfire = false;
    }
    GUI.Label(new Rect(0.85f * this.w, 0.52f * this.h, 0.1f * this.w, 0.1f * this.w), string.Empty + GameControl.rocketsCollected, this.MainGUI);
    if (GUI.Button(new Rect(0.02f * this.w, 0.17f * this.h, 0.15f * this.w, 0.15f * this.w), string.Empty, this.CameraBtnStyle))
    {
      // Toggles between the near view (height 8, distance 20) and the far view (18, 30). The far
      // view is refused while crashed, and any height other than exactly 8 goes back to the near
      // view.
      if ((this.cameraScript.height == 8f) && !GameControl.GetInstance().isCrashed)
      {
        this.cameraScript.height = 18f;
        this.cameraScript.distance = 30f;
      }
      else
      {
        this.cameraScript.height = 8f;
        this.cameraScript.distance = 20f;
      }
    }
    // The highlight is drawn over BoostBtnRect, the same rect that Update tests touches against.
    if (boosted)
    {
      GUI.DrawTexture(this.BoostBtnRect, this.BoostBtnSelectedTex);
    }
  }

  public virtual IEnumerator CreatePlayer(string PName)
  {
    // Posts the name and the current score as a form and expects XML back.
    string url = "https://api.scoreoid.com/v1/createPlayer";
    WWWForm form = new WWWForm();
    form.AddField("api_key", "YOUR_SCOREOID_API_KEY");
    form.AddField("game_id", "YOUR_SCOREOID_GAME_ID");
    form.AddField("response", "xml");
    form.AddField("username", PName);
    form.AddField("score", GameControl.score);
    form.AddField("unique_id", "2");
    WWW www = new WWW(url, form);
    yield return www;
    if (www.error == null)
    {
      XmlDocument document = new XmlDocument();
      // With no resolver, the parser does not fetch external entities or DTDs named in the
      // response.
      document.XmlResolver = null;
      document.LoadXml(www.text);
      XmlNodeList nodes = document.GetElementsByTagName("error");
      // Only the already-exists error gets a reaction, which reopens the name dialog with a
      // message; other errors are dropped. With no error element, the name and the exists flag are
      // stored and the main dialog flag is set.
      if (nodes.Count > 0)
      {
        string error = nodes[0].InnerText;
        if (error.Equals("A player with that username already exists"))
        {
          this.ShowDialog = true;
          this.lblString = PName + " already exists enter another name.";
        }
      }
      else
      {
        Debug.Log("Request Completed!: " + www.text);
        PlayerPrefs.SetString(GameControl.PLAYER_NAME_KEY, PName);
        PlayerPrefs.SetInt(GameControl.PLAYER_EXISTS_KEY, 1);
        PlayerPrefs.Save();
        this.MainDialog = true;
      }
    }
    else
    {
      Debug.Log("WWW Error: " + www.error);
    }
  }

  /// <summary>
  /// Posts the current score under the given name; the reply is only logged.
  /// </summary>
  public virtual IEnumerator SendScore(string PName)
  {
    Debug.Log("Sending Score");
    string url = "https://api.scoreoid.com/v1/createScore";
    WWWForm form = new WWWForm();
    form.AddField("api_key", "YOUR_SCOREOID_API_KEY");
    form.AddField("game_id", "YOUR_SCOREOID_GAME_ID");
    form.AddField("response", "xml");
    form.AddField("username", PName);
    form.AddField("score", GameControl.score);
    WWW www = new WWW(url, form);
    yield return www;
    if (www.error == null)
    {
      Debug.Log("request completed!: " + www.text);
    }
    else
    {
      Debug.Log("WWW Error: " + www.error);
    }
  }

  /// <summary>
  /// Queries the player named DefaultPlayer; the reply is only logged.
  /// </summary>
  public virtual IEnumerator GetPlayer()
  {
    string url = "https://api.scoreoid.com/v1/getPlayer";
    WWWForm form = new WWWForm();
    form.AddField("api_key", "YOUR_SCOREOID_API_KEY");
    form.AddField("game_id", "YOUR_SCOREOID_GAME_ID");
    form.AddField("response", "xml");
    form.AddField("username", "DefaultPlayer");
    WWW www = new WWW(url, form);
    yield return www;
    if (www.error == null)
    {
      Debug.Log("request completed!: " + www.text);
    }
    else
    {
      Debug.Log("WWW Error: " + www.error);
    }
  }

  /// <summary>
  /// Asks for the single top score, ordered by score, and stores its player and value in
  /// PlayerPrefs.
  /// </summary>
  public virtual IEnumerator GetBestScore()
  {
    string url = "https://api.scoreoid.com/v1/getBestScores";
    WWWForm form = new WWWForm();
    form.AddField("api_key", "YOUR_SCOREOID_API_KEY");
    form.AddField("game_id", "YOUR_SCOREOID_GAME_ID");
    form.AddField("response", "xml");
    form.AddField("order_by", "score");
    form.AddField("limit", "1");
    WWW www = new WWW(url, form);
    yield return www;
    if (www.error == null)
    {
      Debug.Log("request completed!: " + www.text);
      XmlDocument document = new XmlDocument();
      document.XmlResolver = null;
      document.LoadXml(www.text);
      // An empty board holds no score: nothing is stored.
      if (document.GetElementsByTagName("score").Count == 0)
        yield break;
      // Takes the username attribute of the first player element and the score attribute of the
      // first score element; int.Parse throws if that value is not a whole number, which ends the
      // coroutine before anything is stored.
      string bestPlayer = document.GetElementsByTagName("player")[0].Attributes.GetNamedItem("username").Value;
      int bestScore = int.Parse(document.GetElementsByTagName("score")[0].Attributes.GetNamedItem("score").Value);
      PlayerPrefs.SetString(GameControl.GAME_BESTSCORED_PLAYER_KEY, bestPlayer);
      PlayerPrefs.SetInt(GameControl.GAME_BESTSCORE_KEY, bestScore);
      PlayerPrefs.Save();
    }
    else
    {
      Debug.Log("WWW Error: " + www.error);
    }
  }

  /// <summary>
  /// Returns true whenever Unity's local network address is anything but 0.0.0.0.
  /// </summary>
  public virtual bool CheckInternet()
  {
    return (Network.player.ipAddress.ToString() != "0.0.0.0");
  }
}
