/*
 * Runs a second garage screen with the same layout and flow as the first, but the three-car ring
 * is Murcilago, Mitsubishil200 and MuscleCar, with the NYPD object standing in for MuscleCar.
 * Start reads the coin total, loads button textures and activates the model matching
 * GameControl.PlayerCar. Update spins SelectedCar, and OnGUI draws the title, the arrows, back and
 * start. The arrows rewrite the static GameControl.PlayerCar, which GameObject.Find also uses, so
 * the NYPD field must reference a scene object named "MuscleCar" for the spin and lookup to land
 * on the car shown.
 */
using UnityEngine;

public class GarageMuscleCarSelectScript : MonoBehaviour {

	
	/// <summary>
	/// Cached once in Start; later resolution changes are not picked up.
	/// </summary>
	private int w,h;	
	
	public GameObject Murcilago;
	public GameObject MitsubishiL200;
	public GameObject NYPD;
	
	
		
	public GUIStyle MainGUI;	
	
	public GUIStyle PrevBtnStyle;
	public GUIStyle NextBtnStyle;
	public GUIStyle BackBtnStyle;
	public GUIStyle StartBtnStyle;
	
	public Texture2D leftbarStyle;	
    private Texture LockedTex;
	
	/// <summary>
	/// Title label text; it reads "Murcilago" until an arrow is pressed, whatever PlayerCar holds.
	/// </summary>
	private string CarName="Murcilago";
	private string CarStatus="Top Speed 260 km/h";
	
	/// <summary>
	/// Prices compared with &gt;=; e.g. 9000 coins unlocks Mitsubishil200 (2500) but not MuscleCar
	/// (10000).
	/// </summary>
	private int MurcilagoCoins=5000;
	private int Mitsubishil200Coins=2500;
	private int SportCarCC_ME_R4Coins=10000;
	private int MuscleCarCoins=10000;
	
	/// <summary>
	/// Read once in Start; earning coins elsewhere does not update this screen until it reloads.
	/// </summary>
	private int CoinsCollected;	
	/// <summary>
	/// Shows the lock icon; the arrow branches set it, and the start-row check can force it true
	/// every pass.
	/// </summary>
	private bool isLocked;	
	private bool isLoading;	
	
	
	/// <summary>
	/// The transform Update spins; each switch re-finds it by the new PlayerCar name.
	/// </summary>
	private Transform SelectedCar;
	
	
	/// <summary>
	/// Set when Start is pressed; from then on OnGUI draws nothing while scene 2 loads.
	/// </summary>
	private bool raceselection=false;
	
	public void    Awake () {
		
		// Saves pending PlayerPrefs changes before Start reads them.
		PlayerPrefs.Save();
		
		
	}


	 public void Start () {
		
		
		w = Screen.width;
		h = Screen.height;
		
		// Only the exact string "false" counts as an earlier run; anything else, including no key,
		// is a first start.
		if(PlayerPrefs.GetString(GameControl.FIRST_START_KEY)=="false")
		{
			// The coin total is taken from the best-score key, with 0 when it is absent.
			CoinsCollected =  PlayerPrefs.GetInt(GameControl.BEST_SCORE_KEY, 0);
		}
		else
		{
			// On first start COINS_KEY is zeroed and saved, and CoinsCollected stays 0, so both
			// priced cars stay locked.
			PlayerPrefs.SetString(GameControl.FIRST_START_KEY,"false");
			PlayerPrefs.SetInt(GameControl.COINS_KEY, 0);
			PlayerPrefs.Save();
		
		}
		leftbarStyle=(Texture2D)(Resources.Load("Selection Menu/garage_title") as Texture);		
		LockedTex=Resources.Load("Selection Menu/Lock") as Texture;
		
		PrevBtnStyle.normal.background = (Texture2D)(Resources.Load("Selection Menu/PrevOff") as Texture);
		PrevBtnStyle.hover.background = (Texture2D)(Resources.Load("Selection Menu/PrevOn") as Texture);
		PrevBtnStyle.active.background = (Texture2D)(Resources.Load("Selection Menu/PrevOn") as Texture);
		
		NextBtnStyle.normal.background = (Texture2D)(Resources.Load("Selection Menu/NextOff") as Texture);
		NextBtnStyle.hover.background = (Texture2D)(Resources.Load("Selection Menu/NextOn") as Texture);
		NextBtnStyle.active.background = (Texture2D)(Resources.Load("Selection Menu/NextOn") as Texture);
		
		BackBtnStyle.normal.background = (Texture2D)(Resources.Load("Selection Menu/Back_n") as Texture);
		BackBtnStyle.hover.background = (Texture2D)(Resources.Load("Selection Menu/Back_h") as Texture);
		BackBtnStyle.active.background = (Texture2D)(Resources.Load("Selection Menu/Back_h") as Texture);		
		
		StartBtnStyle.normal.background = (Texture2D)(Resources.Load("Selection Menu/play_n") as Texture);
		StartBtnStyle.hover.background = (Texture2D)(Resources.Load("Selection Menu/play_h") as Texture);
		StartBtnStyle.active.background = (Texture2D)(Resources.Load("Selection Menu/play_h") as Texture);		
		
		// GameObject.Find sees only active objects, and this runs before the SetActive calls
		// below, so the PlayerCar model must start active in the scene.
		SelectedCar=GameObject.Find(GameControl.PlayerCar).transform;
		
		
		// Separate ifs: an unrecognised PlayerCar leaves all three models as the scene set them.
		if(GameControl.PlayerCar=="Murcilago")
		{
			Murcilago.SetActive(true);
			MitsubishiL200.SetActive(false);
			NYPD.SetActive(false);
		}
		
		if(GameControl.PlayerCar=="Mitsubishil200")
		{
			Murcilago.SetActive(false);
			MitsubishiL200.SetActive(true);
			NYPD.SetActive(false);
			
		}
		// The "MuscleCar" name maps to the NYPD object here and in every arrow branch.
		if(GameControl.PlayerCar=="MuscleCar")
		{
			Murcilago.SetActive(false);
			MitsubishiL200.SetActive(false);
			NYPD.SetActive(true);
			
		}
		
		
}
	
	public void Update()
	{
	
		// 0.5 degrees each frame, so at 30 fps the car turns 15 degrees a second.
		SelectedCar.Rotate(Vector3.up*0.5f); 
	
	
	}
	
	public void OnGUI()
	{
		if(raceselection==false)
		{
			
			// Sized from screen height; on 1280x720 the bar is 424.8 x 122.4 px, 43.2 px from the
			// top.
			Rect BarRect =new Rect(0 * w, 0.06f*h,0.59f*h, 0.17f*h);
			GUI.BeginGroup(BarRect);
					int wid=(int)BarRect.width;
					int ht=(int)BarRect.height;
					GUI.DrawTexture(new Rect(0,0,wid,ht), leftbarStyle);
			MainGUI.fontSize = GameControl.GetFontSize(12);
			MainGUI.normal.textColor=Color.white;
			MainGUI.alignment=TextAnchor.MiddleCenter;
					// The label's height comes from the bar width (0.2 * wid).
					GUI.Label(new Rect(0.1f*wid,0.03f*ht, 0.7f*wid, 0.2f*wid), CarName, MainGUI);	
			MainGUI.fontSize = GameControl.GetFontSize(40);
			MainGUI.normal.textColor=Color.yellow;
			GUI.EndGroup();	
			
			
			
			// Prev steps PlayerCar Murcilago -> MuscleCar -> Mitsubishil200 -> Murcilago. Each branch
			// hides the car it leaves and shows the one it goes to.
			if(GUI.Button(new Rect(0.005f*w, 0.4f*h, 0.1f*w, 0.11f*w),"",PrevBtnStyle)){		
				
				if(GameControl.PlayerCar=="Murcilago")
				{					
					Murcilago.SetActive(false);
					// Activated before Find so the lookup by "MuscleCar" can see it.
					NYPD.SetActive(true);
					GameControl.PlayerCar="MuscleCar";
					SelectedCar=GameObject.Find(GameControl.PlayerCar).transform;
					
					CarName="MuscleCar";
					
					// With 0 coins this branch locks the car and the status reads "Get 10000".
					if(CoinsCollected>=MuscleCarCoins)
					{
						isLocked=false;
						CarStatus="Top Speed 300 km/h";
					}
					else
					{
						isLocked=true;
						CarStatus="Get "+(MuscleCarCoins);
					}
					
				}
				else if(GameControl.PlayerCar=="MuscleCar")
				{
					NYPD.SetActive(false);
					MitsubishiL200.SetActive(true);
					
					GameControl.PlayerCar="Mitsubishil200";
					SelectedCar=GameObject.Find(GameControl.PlayerCar).transform;
					
					CarName="Mitsubishi";
					
					
					if(CoinsCollected>=Mitsubishil200Coins)
					{
						isLocked=false;
						CarStatus="Top Speed 280 km/h";
					}
					else
					{
						isLocked=true;
						CarStatus="Get "+Mitsubishil200Coins;
					}
				
				}
				else if(GameControl.PlayerCar=="Mitsubishil200")
				{
					// Murcilago has no price check in either arrow, so reaching it always clears
					// the lock.
					isLocked=false;
					MitsubishiL200.SetActive(false);
					Murcilago.SetActive(true);
					GameControl.PlayerCar="Murcilago";
					SelectedCar=GameObject.Find(GameControl.PlayerCar).transform;
					
					CarName="Murcilago";
					
					CarStatus="Top Speed 260 km/h";
				}
				
			}
			
			// Next steps PlayerCar Murcilago -> Mitsubishil200 -> MuscleCar -> Murcilago.
			if(GUI.Button(new Rect(w-0.1f*w-0.01f*w, 0.4f*h, 0.1f*w, 0.11f*w),"",NextBtnStyle)){		
				
				if(GameControl.PlayerCar=="Murcilago"){
					
					
					Murcilago.SetActive(false);
					MitsubishiL200.SetActive(true);
					
					GameControl.PlayerCar="Mitsubishil200";
					SelectedCar=GameObject.Find(GameControl.PlayerCar).transform;
					
					CarName="Mitsubishi";
					
					if(CoinsCollected>=Mitsubishil200Coins)
					{
						isLocked=false;
						CarStatus="Top Speed 280 km/h";
					}
					else
					{
						isLocked=true;
						CarStatus="Get "+Mitsubishil200Coins;
					}
					
				}
				else if(GameControl.PlayerCar=="Mitsubishil200")
				{
					
					MitsubishiL200.SetActive(false);
					NYPD.SetActive(true);	
					GameControl.PlayerCar="MuscleCar";
					SelectedCar=GameObject.Find(GameControl.PlayerCar).transform;
					
					CarName="MuscleCar";
				
					if(CoinsCollected>=MuscleCarCoins)
					{
						isLocked=false;
						CarStatus="Top Speed 300 km/h";
					}
					else
					{
						isLocked=true;
						CarStatus="Get "+MuscleCarCoins;
					}
					
				}
				else if(GameControl.PlayerCar=="MuscleCar")
				{
					isLocked=false;
					NYPD.SetActive(false);
					Murcilago.SetActive(true);					
					GameControl.PlayerCar="Murcilago";
					SelectedCar=GameObject.Find(GameControl.PlayerCar).transform;					
					CarName="Murcilago";
					CarStatus="Top Speed 260 km/h";
					
				}
				
			}
					
			// The strip begins at 0.85h and is 0.24h tall, overrunning the screen; on 720 px
			// height it starts at y 612 with 108 px visible.
			Rect BtnRect =new  Rect(0,h-0.15f*h, w, 0.24f*h);		
			GUI.BeginGroup(BtnRect);
			int ws=(int)BtnRect.width;
			int hs=(int)BtnRect.height;
			
			// Back loads scene index 0.
			if(GUI.Button(new Rect(0.02f*ws,0.1f*hs, 0.15f*ws, 0.06f*ws),"",BackBtnStyle))			
				Application.LoadLevel(0);
						
						
			// Only Mitsubishil200 and MuscleCar are checked here; while either is shown and
			// unaffordable, the start button is skipped and isLocked is forced true every frame.
			if((GameControl.PlayerCar=="Mitsubishil200" && CoinsCollected< Mitsubishil200Coins) ||  (GameControl.PlayerCar=="MuscleCar" && CoinsCollected< MuscleCarCoins))
				isLocked=true;
			else if(GUI.Button(new Rect(ws-0.27f*ws, 0*ws, 0.25f*ws, 0.07f*ws),"",StartBtnStyle))
			{						
				// raceselection goes true before LoadLevel, so later OnGUI passes stop drawing the
				// menu.
				isLocked=false;
				raceselection=true;				
				Application.LoadLevel(2);
				
			}
			
			GUI.EndGroup();
		
			
		
			// Drawn last so it covers the car area above the buttons.
			if(isLocked)
			{
				
				// The lock is 0.25w square, centred on (0.5w, 0.6h). On 1280x720 it sits at (480,
				// 272), 320 px square.
				GUI.DrawTexture(new Rect(w*0.5f-0.25f*w*0.5f,h*0.6f-0.25f*w*0.5f,0.25f*w,0.25f*w),LockedTex);
		
			}
			
		}
		
	}
}
