/*
 * Runs a garage screen where the player steps a spinning car model through three cars and can
 * start a race only if their coin total reaches the shown car's price. Start reads the coin total
 * from PlayerPrefs, loads button textures from Resources and activates the model matching
 * GameControl.PlayerCar. Update spins SelectedCar, and OnGUI draws the title bar, the prev/next
 * arrows, and the back and start buttons. GameControl.PlayerCar is shared static state: it names
 * the object GameObject.Find looks up, and it stays as the selection when scene 2 loads.
 */
using UnityEngine;

public class GarageCarSelectScript : MonoBehaviour {

	    

	
	/// <summary>
	/// Screen size is cached once in Start, so the layout does not follow a later resolution
	/// change.
	/// </summary>
	private int w,h;	
	
	public GameObject Murcilago;
	public GameObject MitsubishiL200;
	public GameObject NYPDFOrdNew;
	
	
		
	public GUIStyle MainGUI;	
	
	public GUIStyle PrevBtnStyle;
	public GUIStyle NextBtnStyle;
	public GUIStyle BackBtnStyle;
	public GUIStyle StartBtnStyle;
	
	public Texture2D leftbarStyle;	
    private Texture LockedTex;
	
	/// <summary>
	/// Shown in the title label; it starts as "Murcilago" whatever PlayerCar is, until an arrow is
	/// pressed.
	/// </summary>
	private string CarName="Murcilago";
	private string CarStatus="Top Speed 260 km/h";
	
	/// <summary>
	/// Prices: a car is unlocked when CoinsCollected &gt;= its price, e.g. 3000 coins unlocks
	/// Mitsubishil200 (2500) but not NYPDFOrdNew (10000).
	/// </summary>
	private int MurcilagoCoins=5000;
	private int Mitsubishil200Coins=2500;
	private int NYPDFOrdNewCoins=10000;
	
	/// <summary>
	/// Read once in Start and never refreshed while this screen is open.
	/// </summary>
	private int CoinsCollected;	
	/// <summary>
	/// Drives the lock icon; set by the arrow branches and again by the start-row check on every
	/// OnGUI pass.
	/// </summary>
	private bool isLocked;	
	private bool isLoading;	
	
	
	/// <summary>
	/// Transform spun by Update; each arrow branch reassigns it to the newly shown model.
	/// </summary>
	private Transform SelectedCar;
	
	
	/// <summary>
	/// Once true, OnGUI draws nothing, so no button can be pressed again while scene 2 loads.
	/// </summary>
	private bool raceselection=false;
	
	/// <summary>
	/// Flushes pending PlayerPrefs writes before Start reads them.
	/// </summary>
	public void    Awake () {
		
		PlayerPrefs.Save();
		
		
	}


	 public void Start () {
		
		
		w = Screen.width;
		h = Screen.height;
		
		// Any value other than "false", including an absent key, takes the first-start branch.
		if(PlayerPrefs.GetString(GameControl.FIRST_START_KEY)=="false")
		{
			CoinsCollected =  PlayerPrefs.GetInt(GameControl.BEST_SCORE_KEY, 0);
		}
		else
		{
			// First run: mark the key, zero COINS_KEY and save; CoinsCollected stays 0, so only a
			// car with no price check can start.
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
		
		// GameObject.Find finds only active objects and runs before the SetActive block, so the
		// model named by PlayerCar must already be active in the scene when it loads.
		SelectedCar=GameObject.Find(GameControl.PlayerCar).transform;
		
		
		// Three separate checks; a PlayerCar that matches none leaves every model in its scene-set
		// active state.
		if(GameControl.PlayerCar=="Murcilago")
		{
			Murcilago.SetActive(true);
			MitsubishiL200.SetActive(false);
			NYPDFOrdNew.SetActive(false);
		}
		
		if(GameControl.PlayerCar=="Mitsubishil200")
		{
			Murcilago.SetActive(false);
			MitsubishiL200.SetActive(true);
			NYPDFOrdNew.SetActive(false);
			
		}
		if(GameControl.PlayerCar=="NYPDFOrdNew")
		{
			Murcilago.SetActive(false);
			MitsubishiL200.SetActive(false);
			NYPDFOrdNew.SetActive(true);
			
		}
		
		
}
	
	public void Update()
	{
	
		// A fixed 0.5 degrees per frame, so the spin rate follows frame rate: 60 fps gives 30
		// degrees a second.
		SelectedCar.Rotate(Vector3.up*0.5f); 
	
	
	}
	
	public void OnGUI()
	{
		if(raceselection==false)
		{
			
			// Width and height both scale with screen height; on 1280x720 the bar is 424.8 x 122.4
			// px at y 43.2.
			Rect BarRect =new Rect(0 * w, 0.06f*h,0.59f*h, 0.17f*h);
			GUI.BeginGroup(BarRect);
					int wid=(int)BarRect.width;
					int ht=(int)BarRect.height;
					GUI.DrawTexture(new Rect(0,0,wid,ht), leftbarStyle);
			MainGUI.fontSize = GameControl.GetFontSize(12);
			MainGUI.normal.textColor=Color.white;
			MainGUI.alignment=TextAnchor.MiddleCenter;
					// The label's height is 0.2 of the bar's width, not its height.
					GUI.Label(new Rect(0.1f*wid,0.03f*ht, 0.7f*wid, 0.2f*wid), CarName, MainGUI);	
			MainGUI.fontSize = GameControl.GetFontSize(40);
			MainGUI.normal.textColor=Color.yellow;
			GUI.EndGroup();	
			
			
			
			// Prev steps PlayerCar Murcilago -> NYPDFOrdNew -> Mitsubishil200 -> Murcilago. The
			// else-if chain makes one step per click, and each branch activates the new model
			// before Find so the lookup can see it.
			if(GUI.Button(new Rect(0.005f*w, 0.4f*h, 0.1f*w, 0.11f*w),"",PrevBtnStyle)){		
				
				if(GameControl.PlayerCar=="Murcilago"){						
					Murcilago.SetActive(false);
					NYPDFOrdNew.SetActive(true);
					GameControl.PlayerCar="NYPDFOrdNew";
					SelectedCar=GameObject.Find(GameControl.PlayerCar).transform;
					
					CarName="NYPDFOrdNew";
					
					// With 5000 coins this takes the else branch: the car is locked and the status
					// asks for 10000.
					if(CoinsCollected>=NYPDFOrdNewCoins)
					{
						isLocked=false;
						CarStatus="Top Speed 320 km/h";
					}
					else
					{
						isLocked=true;
						CarStatus="Get "+NYPDFOrdNewCoins;
					}
					
				}
				else if(GameControl.PlayerCar=="NYPDFOrdNew")
				{
					NYPDFOrdNew.SetActive(false);
					MitsubishiL200.SetActive(true);
					GameControl.PlayerCar="Mitsubishil200";
					SelectedCar=GameObject.Find(GameControl.PlayerCar).transform;
					
					CarName="Mitsubishil200";
					
					
					if(CoinsCollected>=Mitsubishil200Coins)
					{
						isLocked=false;
						CarStatus="Top Speed 300 km/h";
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
					Murcilago.SetActive(true);
					GameControl.PlayerCar="Murcilago";
					SelectedCar=GameObject.Find(GameControl.PlayerCar).transform;
					
					CarName="Murcilago";
					
					// Murcilago is the free car.
					isLocked=false;
					CarStatus="Top Speed 280 km/h";
				}
				
			}
			
			// Next steps the ring the other way: Murcilago -> Mitsubishil200 -> NYPDFOrdNew ->
			// Murcilago.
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
					NYPDFOrdNew.SetActive(true);	
					GameControl.PlayerCar="NYPDFOrdNew";
					SelectedCar=GameObject.Find(GameControl.PlayerCar).transform;
					
					CarName="NYPDFOrdNew";
				
					if(CoinsCollected>=NYPDFOrdNewCoins)
					{
						isLocked=false;
						CarStatus="Top Speed 300 km/h";
					}
					else
					{
						isLocked=true;
						CarStatus="Get "+NYPDFOrdNewCoins;
					}
					
				}
				else if(GameControl.PlayerCar=="NYPDFOrdNew")
				{
					NYPDFOrdNew.SetActive(false);					
					Murcilago.SetActive(true);					
					GameControl.PlayerCar="Murcilago";
					SelectedCar=GameObject.Find(GameControl.PlayerCar).transform;					
					CarName="Murcilago";
					CarStatus="Top Speed 320 km/h";
					isLocked=false;
					
				}
				
			}
					
			// The strip starts at 0.85h and is 0.24h tall, so it runs past the bottom edge; on a
			// 720 px screen it starts at y 612 and only 108 px of it is visible.
			Rect BtnRect =new  Rect(0,h-0.15f*h, w, 0.24f*h);		
			GUI.BeginGroup(BtnRect);
			int ws=(int)BtnRect.width;
			int hs=(int)BtnRect.height;
			
			// Back returns to scene index 0.
			if(GUI.Button(new Rect(0.02f*ws,0.1f*hs, 0.15f*ws, 0.06f*ws),"",BackBtnStyle))			
				Application.LoadLevel(0);
						
						
			// When a clause holds, the start button is not drawn at all and isLocked is forced
			// true each frame, which keeps the lock icon up. A car with no matching clause can
			// always start.
			if( (GameControl.PlayerCar=="Mitsubishil200" && CoinsCollected<Mitsubishil200Coins) || (GameControl.PlayerCar=="SportCarCC_ME_R4" && CoinsCollected<MurcilagoCoins) || (GameControl.PlayerCar=="NYPDFOrdNew" && CoinsCollected<NYPDFOrdNewCoins))
				isLocked=true;
			else if(GUI.Button(new Rect(ws-0.27f*ws, 0*ws, 0.25f*ws, 0.07f*ws),"",StartBtnStyle))
			{						
				// raceselection is set before LoadLevel so any OnGUI pass that runs before the
				// scene switch draws nothing.
				isLocked=false;
				raceselection=true;				
				Application.LoadLevel(2);
				
			}
			
			GUI.EndGroup();
		
			
		
			// Drawn after the buttons, so the icon lies on top of the car area.
			if(isLocked)
			{
				
				// The lock icon is 0.25w square, centred on (0.5w, 0.6h). On 1280x720 it sits at (480,
				// 272), size 320.
				GUI.DrawTexture(new Rect(w*0.5f-0.25f*w*0.5f,h*0.6f-0.25f*w*0.5f,0.25f*w,0.25f*w),LockedTex);
		
			}
			
		}
		
	}
}
