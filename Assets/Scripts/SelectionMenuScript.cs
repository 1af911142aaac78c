/*
 * Runs the garage screen where the player picks a car before a race. Start loads the saved coin
 * total and the button textures, then shows only the car model whose name is in
 * GameControl.PlayerCar. Update spins that model, and OnGUI draws the title and the arrow buttons,
 * which step through NYPD, Murcilago and Mitsubishil200 in that order and rewrite
 * GameControl.PlayerCar and SelectedCar. OnGUI also shows a lock icon instead of the start button
 * when the coin total is below the chosen car's price. Start loads scene 2, and Back loads scene
 * 0.
 */
using UnityEngine;

public class SelectionMenuScript : MonoBehaviour {
	int w, h;
	public GameObject Murcilago;
	public GameObject MitsubishiL200;

	public GameObject NYPD;

	public GUIStyle MainGUI;
	public GUIStyle PrevBtnStyle, NextBtnStyle, BackBtnStyle, StartBtnStyle;
	public Texture2D leftbarStyle;
	Texture LockedTex;

	string CarName ="NYPD";
	string CarStatus = "Top Speed 260 km/h";

	int CoinsCollected;

	bool isLocked;
	bool isLoading;

	/// <summary>
	/// Coin prices that unlock each car; they are compared with CoinsCollected, not deducted from
	/// it.
	/// </summary>
	int MurcilagoCoins = 5000;
	int Mitsubishil200Coins = 2500;
	int SportCarCC_ME_R4Coins = 10000;

	Transform SelectedCar;
	/// <summary>
	/// Set once the start button is pressed; from then on OnGUI draws nothing while scene 2 loads.
	/// </summary>
	bool raceselection = false;

	void Awake(){
		PlayerPrefs.Save ();
	}

	void Start ()
	{

		AdsManager.ShowBanner ();
		PlayerPrefs.SetInt ("ad", 1);
		w = Screen.width;
		h = Screen.height;

		// On a later run the best score becomes the coin total. On the first run CoinsCollected
		// keeps its default of 0, and the flag and coin keys are written and saved at once.
		if (PlayerPrefs.GetString (GameControl.FIRST_START_KEY) == "false") {
			CoinsCollected = PlayerPrefs.GetInt (GameControl.BEST_SCORE_KEY, 0);

		} else {

			PlayerPrefs.SetString (GameControl.FIRST_START_KEY, "false");
			PlayerPrefs.SetInt (GameControl.COINS_KEY, 0);
			PlayerPrefs. Save();
		}

		leftbarStyle = Resources.Load ("Selection Menu/garage_title") as Texture2D;
		LockedTex = Resources.Load ("Selection Menu/Lock") as Texture;

		PrevBtnStyle.normal.background = Resources.Load ("Selection Menu/PrevOff") as Texture2D;
		PrevBtnStyle.hover.background = Resources.Load ("Selection Menu/PrevOn") as Texture2D;
		PrevBtnStyle.active.background = Resources.Load ("Selection Menu/PrevOn") as Texture2D;

		NextBtnStyle.normal.background = Resources.Load ("Selection Menu/NextOff") as Texture2D;
		NextBtnStyle.hover.background = Resources.Load ("Selection Menu/NextOn") as Texture2D;
		NextBtnStyle.active.background = Resources.Load ("Selection Menu/NextOn") as Texture2D;

		BackBtnStyle.normal.background = Resources.Load("Back_n") as Texture2D;
		BackBtnStyle.hover.background = Resources.Load("Back_h") as Texture2D;
		BackBtnStyle.active.background = Resources.Load("Back_h") as Texture2D;

		StartBtnStyle.normal.background = Resources.Load ("Main Menu/Play_n") as Texture2D;
		StartBtnStyle.hover.background = Resources.Load ("Main Menu/Play_h") as Texture2D;
		StartBtnStyle.active.background = Resources.Load ("Main Menu/Play_h") as Texture2D;

		// GameObject.Find only returns active objects, so the saved car must already be active in
		// the scene when it loads; otherwise .transform throws.
		SelectedCar = GameObject.Find (GameControl.PlayerCar).transform;

		if (GameControl.PlayerCar == "Murcilago") {
			Murcilago.SetActive (true);
			MitsubishiL200.SetActive (false);
			NYPD.SetActive (false);
		}
		if (GameControl.PlayerCar == "Mitsubishil200") {
			Murcilago.SetActive (false);
			MitsubishiL200.SetActive (true);
			NYPD.SetActive (false);
		}
		if (GameControl.PlayerCar == "NYPD") {
			Murcilago.SetActive (false);
			MitsubishiL200.SetActive (false);
			NYPD.SetActive (true);
		}
		// No model here is tied to this car, so all three are hidden.
		if (GameControl.PlayerCar == "SportCarCC_ME_R4") {
			Murcilago.SetActive (false);
			MitsubishiL200.SetActive (false);
			NYPD.SetActive (false);
		}
	}

	void Update(){
		// Turns half a degree per frame about the car's own up axis, so the speed depends on frame
		// rate.
		SelectedCar.Rotate(Vector3.up*0.5f,Space.Self);	
	}
	
	void OnGUI () {
		if (!raceselection) {
			// Width and height both scale with screen height, so the title bar keeps its shape on
			// any aspect ratio.
			Rect leftarrPos = new Rect (0 * w, 0.06f * h, 0.59f * h, 0.17f * h);

			GUI.BeginGroup (leftarrPos, leftbarStyle);
			int barwidth = (int)leftarrPos.width;
			int barheight = (int)leftarrPos.height;

			GUI.DrawTexture (new Rect (0, 0, barwidth, barheight), leftbarStyle);

			MainGUI.fontSize = GameControl.GetFontSize (12);
			MainGUI.normal.textColor = Color.white;
			MainGUI.alignment = TextAnchor.MiddleCenter;

			GUI.Label (new Rect (0.1f * barwidth, 0.03f * barheight, 0.7f * barwidth, 0.2f * barwidth), CarName, MainGUI);


			MainGUI.fontSize = GameControl.GetFontSize (40);
			MainGUI.normal.textColor = Color.yellow;

			GUI.EndGroup ();

			// Each branch activates the new model before calling Find, because Find would not
			// locate an inactive one. Pressing it on NYPD does nothing, since NYPD is the first
			// car.
			if (GUI.Button (new Rect (0.005f * w, 0.4f * h, 0.1f * w, 0.11f * w), string.Empty, PrevBtnStyle)) {
				if (GameControl.PlayerCar == "Murcilago") {
					isLocked = false;
					Murcilago.SetActive (false);
					MitsubishiL200.SetActive (false);
					NYPD.SetActive (true);
					GameControl.PlayerCar = "NYPD";
					SelectedCar = GameObject.Find (GameControl.PlayerCar).transform;
					CarName = "NYPD";
				} else {
					if (GameControl.PlayerCar == "Mitsubishil200") {
						isLocked = false;
						MitsubishiL200.SetActive (false);
						NYPD.SetActive (false);
						Murcilago.SetActive (true);
						GameControl.PlayerCar = "Murcilago";
						SelectedCar = GameObject.Find (GameControl.PlayerCar).transform;
						CarName = "Murcilago";
						CarStatus = "Top Speed 260 km/h";
					}
				}
			}
		
			// Mitsubishil200 is the last car, so pressing this there does nothing.
			if (GUI.Button (new Rect (w - 0.1f * w - 0.01f * w , 0.4f * h, 0.1f * w, 0.11f * w), string.Empty, NextBtnStyle)) {
				if (GameControl.PlayerCar == "Murcilago") {
					Murcilago.SetActive (false);
					MitsubishiL200.SetActive (true);
					NYPD.SetActive (false);
					GameControl.PlayerCar = "Mitsubishil200";
					SelectedCar = GameObject.Find (GameControl.PlayerCar).transform;
					CarName = "Mitsubishi";
					if (CoinsCollected >= Mitsubishil200Coins) {
						isLocked = false;
						CarStatus = "Top Speed 280 km/h";
					} else {
						isLocked = true;
						CarStatus = "Get " + Mitsubishil200Coins;
					}
				} else {
					if (GameControl.PlayerCar == "NYPD") {
						NYPD.SetActive (false);
						MitsubishiL200.SetActive (false);
						Murcilago.SetActive (true);
						GameControl.PlayerCar = "Murcilago";
						SelectedCar = GameObject.Find (GameControl.PlayerCar).transform;
						CarName = "Murcilago";
						CarStatus = "Top Speed 260 km/h";
					}
				}
			}


			Rect belowPanel = new Rect (0, h - 0.15f * h, w, 0.24f * h);
			GUI.BeginGroup (belowPanel);
			int belowPanelW = (int)belowPanel.width;
			int belowPanelH = (int)belowPanel.height;

			// Coordinates inside the group are relative to the bottom panel, which starts at 85%
			// of screen height.
			if (GUI.Button (new Rect (0.02f * w, 0.1f * h - 100 , 0.15f*w , 0.15f*w), string.Empty, BackBtnStyle)) {

		
				Application.LoadLevel (0);
			}
		

			// Hides the start button for a locked car. For example, with 3000 coins Mitsubishil200
			// (2500) can start, but Murcilago (5000) shows the lock.
			if ((GameControl.PlayerCar == "Mitsubishil200" && CoinsCollected < Mitsubishil200Coins) || (GameControl.PlayerCar == "Murcilago" && CoinsCollected < MurcilagoCoins)) {
				isLocked = true;
			} else {
				if (GUI.Button (new Rect (w * 0.8f, 0.1f * h - 100, 0.15f*w, 0.15f*w), string.Empty, StartBtnStyle)) {
					isLocked = false;
					raceselection = true;
					Application.LoadLevel (2);
				}
			}
			GUI.EndGroup ();

			if (isLocked) {
				// Centres a square a quarter of the screen width wide at 60% of the height. With
				// w=1000 and h=600, the square is 250 across and placed at (375, 235).
				GUI.DrawTexture (new Rect ((w * 0.5f) - (0.25f * w * 0.5f), (h * 0.6f) - (0.25f * w * 0.5f), 0.25f * w, 0.25f * w), LockedTex);
			}

		

		}
	}
}
