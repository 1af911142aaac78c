/*
 * Draws the main menu: a sound toggle, play, more-apps and share buttons, plus an exit
 * confirmation opened with Escape. Start caches the screen size, seeds the toggle from
 * GameControl, loads button textures and shows ads. Each OnGUI pass stretches the background and
 * calls MapMenu, which draws the controls and writes the toggle back to GameControl.VolumeOn.
 * ISExit is shared: Update sets it on Escape, and MapMenu greys out the menu, draws the dialog and
 * clears it on No.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour {
	
	private int w,h;
	public GUITexture BackgroundTexture;
	
	private Texture ShareTex;
	private Texture TitleTex;
	private Texture LoadingTex;
	private bool showShare = false;
	
	public bool     ISExit;
	public GUIStyle MainGUI;
	public GUIStyle BackButtonStyle;
	public GUIStyle PlayBtnStyle;
	public GUIStyle ShareBtnStyle;
	public GUIStyle MoreAppsStyle;
	
	public Texture2D Exitbgtex;
	public GUIStyle SoundBtnStyle;
	public GUIStyle yesbtnStyle;
	public GUIStyle NobtnStyle;
	
	private bool firstStart=true;
	private bool isLoading;
	private LTRect AboutWindowRect;
	private LTRect LevelButton;
	private LTRect SoundBtnRect;
	private LTRect TileRect;
	private LTRect PlayBtnRect;
	private LTRect ShareBtnRect;
	private LTRect MoreAppsBtnRect;
	private LTRect ExitbgRect;
	
	/// <summary>
	/// Swapped into SoundBtnStyle each pass to match the toggle state.
	/// </summary>
	private Texture SoundOn, SoundOff;
	public bool sound;
	// Use this for initialization
	public void  Start () {
		
		new WaitForSeconds(1f);
		AdsManager.ShowBanner();

		new WaitForSeconds (4.0f);
		PlayerPrefs.SetInt("unity",1);
		 w = Screen.width;
		h = Screen.height;
		
		// The toggle starts from GameControl's VolumeOn, so the player's mute survives a reload.
		sound = GameControl.GetInstance().VolumeOn;
		
		SoundOn = Resources.Load("Sound_on") as Texture;
		SoundOff = Resources.Load("Sound_off") as Texture;

		PlayBtnStyle.normal.background = (Texture2D)(Resources.Load("Main Menu/Play_n") as Texture);
		PlayBtnStyle.hover.background = (Texture2D)(Resources.Load("Main Menu/Play_h") as Texture);
		PlayBtnStyle.active.background = (Texture2D)(Resources.Load("Main Menu/Play_h") as Texture);

		AdsManager.ShowBanner();
		AdsManager.ShowAdmobInterstitial();

		ShareBtnStyle.normal.background = (Texture2D)(Resources.Load("Main Menu/Share_n") as Texture);
		ShareBtnStyle.hover.background = (Texture2D)(Resources.Load("Main Menu/Share_h") as Texture);
		ShareBtnStyle.active.background = (Texture2D)(Resources.Load("Main Menu/Share_h") as Texture);

		MoreAppsStyle.normal.background = (Texture2D)(Resources.Load("Main Menu/More_n") as Texture);
		MoreAppsStyle.hover.background = (Texture2D)(Resources.Load("Main Menu/More_h") as Texture);
		MoreAppsStyle.active.background = (Texture2D)(Resources.Load("Main Menu/More_h") as Texture);


		yesbtnStyle.normal.background = (Texture2D)(Resources.Load("Main Menu/yes_n") as Texture);
		yesbtnStyle.hover.background = (Texture2D)(Resources.Load("Main Menu/yes__h") as Texture);
		yesbtnStyle.active.background = (Texture2D)(Resources.Load("Main Menu/yes__h") as Texture);
		
		NobtnStyle.normal.background = (Texture2D)(Resources.Load("Main Menu/no_n") as Texture);
		NobtnStyle.hover.background = (Texture2D)(Resources.Load("Main Menu/no_h") as Texture);
		NobtnStyle.active.background = (Texture2D)(Resources.Load("Main Menu/no_h") as Texture);
		
		SoundBtnStyle.normal.background = (Texture2D)(Resources.Load("Sound_on") as Texture);
		
		Exitbgtex=(Texture2D) (Resources.Load("Main Menu/Exit") as Texture);

		
		AboutWindowRect=new LTRect(0,0,w,h);
		// Built once from the cached size; on 1280x720 the square is 192 px, at x 1024 and y
		// 122.4.
		SoundBtnRect = new LTRect(w-0.2f * w, 0.17f*h, 0.15f*w, 0.15f*w);		
		LevelButton = new LTRect(0,h-0.25f*w, w, 0.25f*w);	

		// Full-screen rect, so the exit background covers the whole menu.
		ExitbgRect=new LTRect(0,0,w,h);
	
	}
	
	public void  Update () {
	
		// Update only opens the dialog; only the No button closes it.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			
			PlayerPrefs.SetInt("unity",1);
			ISExit = true;
			
		}
		
		
	}
	
	public void OnGUI(){
	
		// Resized every pass from the live screen size, unlike the cached w and h used for the
		// buttons.
		BackgroundTexture.pixelInset = new Rect(0, 0,Screen.width,Screen.height);
		MapMenu();
	}
	

	public void  MapMenu () {
		
		
		
		// While the exit dialog is open, the menu's controls under it take no click.
		GUI.enabled = !ISExit;
		// The result is pushed to GameControl on every pass, so VolumeOn always matches what the
		// toggle shows.
		sound = GUI.Toggle( SoundBtnRect.rect, sound,"",SoundBtnStyle);
		
		if(sound)
		{
			SoundBtnStyle.normal.background = (Texture2D) SoundOn;
			GameControl.GetInstance().VolumeOn = true;
		}
		else
		{
			SoundBtnStyle.normal.background =  (Texture2D)SoundOff;
			GameControl.GetInstance().VolumeOn = false;
		}
		
		// Forces full opacity for the controls drawn after this.
		float alphaFadeValue = 1.0f;
		Color newColor = GUI.color;
newColor.a = alphaFadeValue;
GUI.color = newColor;
		
		// Rebuilt every pass from the cached size; on 1280x720 Play is a 192 px square at (1024,
		// 504).
		PlayBtnRect = new LTRect(w*0.8f, h*0.7f, 0.15f*w, 0.15f*w);
		ShareBtnRect = new LTRect(0.02f*w, 0.5f*h, 0.3f*w, 0.25f*h);
		MoreAppsBtnRect = new LTRect(0.02f*w, 0.7f*h, 0.3f*w, 0.25f*h);
		
		
		
		if(GUI.Button(PlayBtnRect.rect,"",PlayBtnStyle))
		{
			// The banner is hidden before scene 1 loads.
			AdsManager.HideBanner();
			Application.LoadLevel(1);
		}

		
		if(GUI.Button(MoreAppsBtnRect.rect,"",MoreAppsStyle)){
		
			// Shows an interstitial, then opens the store page.
			AdsManager.ShowAdmobInterstitial();
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.racinggame");
		}
		
		
		if(GUI.Button(ShareBtnRect.rect,"", ShareBtnStyle)){
			
			SocialNetworks.ShareURL("Traffic Death Racer","https://play.google.com/store/apps/details?id=com.example.racinggame");
		}
		
		
		// Drawn after the menu controls so it sits on top; GUI.enabled goes back to true so the
		// Yes and No buttons respond.
		if(ISExit)
		{
			GUI.enabled = true;
			GUI.DrawTexture(ExitbgRect.rect,Exitbgtex);
			
			if(GUI.Button(new Rect(0.37f*w,0.35f*h,0.25f*w,0.13f*h),"",yesbtnStyle))
				Application.Quit();
			// Clearing ISExit re-enables the menu controls on the next pass.
			if(GUI.Button(new Rect(0.37f*w,0.6f*h,0.25f*w,0.13f*h),"",NobtnStyle))
				ISExit=false;
			
		}
	
	
	}
}
