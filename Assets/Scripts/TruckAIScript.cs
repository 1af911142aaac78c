/*
 * Drives an enemy truck forward at 60 units per second and, when a trigger is entered, moves it
 * sideways between the three x positions GameControl provides, using a yaw that rises and then
 * falls. It also takes damage: each bullet contact costs one health point, and a bullet contact at
 * zero health or any rocket contact explodes it once, adds to GameControl's destroyed count and
 * score, and deactivates it. Update caches the truck's screen position so OnGUI can draw a health
 * bar over it. setPosition reactivates a truck, clears its move flags and restores health.
 */
using UnityEngine;

[System.Serializable]
public class TruckAIScript : MonoBehaviour
{	
	Transform mTransform;

	float startPoint;
	float distanceCovered;

	bool turned;
	bool activated;

	public CarDirection carDirection = CarDirection.Right;

	public CarPosition carPosition = CarPosition.Left;


	RaycastHit hit;

	GameObject PlayerCar;


	private bool RightTurn;
	private bool LeftTurn;


	private float TrackRightPos;
	private float TrackLeftPos;
	private float TrackCenterPos;
	private float TotalDistanceRight;
	private float TotalDistanceLeft;

	private int TyreRotationSpeed = 10;
	
	public AudioClip coinsSound;
	public GameObject explosion_Prefab;

	private bool Exploded;

/// <summary>
/// Starting at 50, fifty bullet contacts bring it to 0 and the next one destroys the truck.
/// </summary>
public float enemyHealth = 50;			//to check for truck enemy live status
public float totalenemyHealth = 50;		//to check for truck enemy total health status
/// <summary>
/// 50/750 gives a bar about 6.7 percent of the screen width.
/// </summary>
public float enemyHealthPercnt = 750;		//to Calculate health percentage for GUI bar (Max.=750)
private float healthBarCalc;			//Variable for GUI Health bar, as health is changing
private float totalHealthBarWidth;	//Variable for GUI Health bar, as health is changing

public Texture2D enemyHealthBarEmpty;
public Texture2D enemyHealthBarFull;
private Vector3 enemyCar1Position;
public Vector3 screenPos;



	public virtual void Awake()
	{
		mTransform = transform;

		TrackRightPos = GameControl.TruckPosRight;
		TrackLeftPos = GameControl.TruckPosLeft;
		TrackCenterPos = GameControl.TruckPosCenter;


		TmRightIndicator = mTransform.Find("IndicatorRight");
		TmLeftIndicator = mTransform.Find("IndicatorLeft");

		TmRightIndicator.renderer.enabled = false;
		TmLeftIndicator.renderer.enabled = false;

	}
	
	public virtual void Start()
	{
		startPoint = mTransform.position.z;
		PlayerCar = GameObject.Find(GameControl.PlayerCar);
		LastNotedTime = Time.time;
		GUIScript = (GameGUI) GameObject.Find("Controller").GetComponent("GameGUI");
		
		FindVehicleDistance(carDirection);

		Exploded = false;

		enemyHealthBarEmpty = (Texture2D)Resources.Load("Health-bar2");
		enemyHealthBarFull = (Texture2D)Resources.Load("Health-bar-e");
		// Fixed once from the starting health; healthBarCalc, the current width, is set only by
		// bullet hits.
		totalHealthBarWidth = enemyHealth/enemyHealthPercnt;
	
	}

	public virtual void Update()
	{
		float NoticeDiff = Time.time - LastNotedTime;
		NoticeDiff = Mathf.Round(NoticeDiff * 10)/10;
		
		if(NoticeDiff >= 0.5f)
		{
			LastNotedTime = Time.time;

			if(Indicators)
			{
				if(carDirection == CarDirection.Static)
				{
					TmRightIndicator.renderer.enabled = false;
					TmLeftIndicator.renderer.enabled = false;					
				}
				else if(carDirection == CarDirection.Right){
					TmRightIndicator.renderer.enabled = false;
				}
				else if(carDirection == CarDirection.Left){
					TmLeftIndicator.renderer.enabled = false;
				}
				
				Indicators = false;
			}
			else 
			{
				if(carDirection == CarDirection.Static)
				{
					TmRightIndicator.renderer.enabled = true;
					TmLeftIndicator.renderer.enabled = true;
				}
				else if(turned == true && carDirection == CarDirection.Right){
					TmRightIndicator.renderer.enabled = true;
				}
				else if(turned == true && carDirection == CarDirection.Left){
					TmLeftIndicator.renderer.enabled = true;
				}
				
				Indicators = true;
			}
		}
		
		if(carDirection != CarDirection.Static)
		{
			mTransform.Translate(Vector3.forward * Time.deltaTime * 60);
			animation.Play("TyresRotation");
			
			distanceCovered = mTransform.position.z - startPoint;
			
			// Zeroes the y component of the rotation quaternion each frame after the move; the
			// Navigate call below still runs afterwards while its flag is set.
			if(turned == true)
			{
				Quaternion rotation = mTransform.rotation;
				rotation.y = 0;
				mTransform.rotation = rotation;
			}
		}
		
		// RightTurn and LeftTurn are set by OnTriggerEnter and cleared only by setPosition, so the
		// chosen Navigate method keeps running every frame after the move completes.
		if(RightTurn == true)
		{
			NavigateToRight();
		}
		
		if(LeftTurn == true)
		{
			NavigateToLeft();	
		}
		
		int DistDiff = (int) (PlayerCar.transform.position.z - mTransform.position.z);
		
		if(DistDiff >= GameControl.destroyAfterDistance)
		{
			Reset();
			
			mTransform.gameObject.SetActive(false);
		}
		
		
		enemyCar1Position = this.gameObject.transform.position;
		// Cached for OnGUI; WorldToScreenPoint counts y from the bottom of the screen, which OnGUI
		// flips.
		screenPos = Camera.mainCamera.WorldToScreenPoint(enemyCar1Position);
	}
	
	/// <summary>
	/// Health and Exploded are restored only when the truck was inactive, so calling this on an
	/// active truck keeps its damage. The gap for the move is then measured from the current x.
	/// </summary>
	public virtual void setPosition( CarDirection direction, CarPosition position)
	{
		if(mTransform.gameObject.activeSelf == false)
		{
			mTransform.gameObject.SetActive(true);
			Exploded = false;
			enemyHealth= 50; //to restore enemy car health to 50 after distance covered
		}
		
		turned = false;
		RightTurn = false;
		LeftTurn = false;
		
		SpeedAdded = false;
		
		LastNotedTime = Time.time;
		
		Indicators = false;
		
		TmRightIndicator.renderer.enabled = false;
		TmLeftIndicator.renderer.enabled = false;
		
		carDirection = direction;
		carPosition = position;	

		
		FindVehicleDistance(direction);
		
	}
	
	/// <summary>
	/// A truck in the Left position or heading Right moves right; otherwise a Right position or
	/// Left heading moves left, and the final else also moves left. For example, position Center
	/// with direction Left sets LeftTurn. The gap is then measured for the chosen side, so percent
	/// starts near 100.
	/// </summary>
	public virtual void OnTriggerEnter()
	{	
		if(carPosition == CarPosition.Left || carDirection == CarDirection.Right){
			RightTurn = true;
		}
		else if(carPosition == CarPosition.Right || carDirection == CarDirection.Left){
			LeftTurn = true;
		}
		else{
			LeftTurn = true;
		}
		FindVehicleDistance(RightTurn ? CarDirection.Right : CarDirection.Left);
	}
	
	private Transform TmRightIndicator, TmLeftIndicator;
	
	private float LastNotedTime;
	private bool Indicators;
	
	private GameGUI GUIScript;
	
	private bool SpeedAdded;

	private float rotationValue = 0.5f;

	/// <summary>
	/// From the Left position the target is the centre x, from any other position the right x. Each
	/// call applies the previous yaw, then sets the next: 100 percent gives 0, 50 gives 5 degrees,
	/// and 1 or less sets turned.
	/// </summary>
	public virtual void NavigateToRight()
	{		
		
		float ThisX = mTransform.position.x;

				
		float dx;
		
		if(carPosition == CarPosition.Left)
			dx =  Mathf.Abs(TrackCenterPos - ThisX);
		else
			dx =  Mathf.Abs(TrackRightPos - ThisX);

		int percent = (int) Mathf.Abs(dx * 100 / TotalDistanceRight);
		
		
		Quaternion rotation = mTransform.rotation;
		Vector3 angles = rotation.eulerAngles;
		angles.y = rotationValue;
		rotation.eulerAngles = angles;
		mTransform.rotation = rotation;

		if(percent > 1)
		{		
			if( percent > 50)
				rotationValue = (100 - percent) * 0.1f;
			else if( percent <= 50)
				rotationValue = (percent) * 0.1f;
		}
		else
		{

			turned = true;
		}
	}

	/// <summary>
	/// Mirrors NavigateToRight: from the Right position the target is the centre x, otherwise the
	/// left x, with a negative yaw.
	/// </summary>
	public virtual void NavigateToLeft()
	{
		
		
		float ThisX = mTransform.position.x;
		
		
		float dx;
		
		if(carPosition == CarPosition.Right)
			dx =  Mathf.Abs(TrackCenterPos - ThisX);
		else
			dx =  Mathf.Abs(TrackLeftPos - ThisX);

		int percent = (int) Mathf.Abs(dx * 100 / TotalDistanceLeft);
		

		
		
		Quaternion rotation = mTransform.rotation;
		Vector3 angles = rotation.eulerAngles;
		angles.y = -rotationValue;
		rotation.eulerAngles = angles;
		mTransform.rotation = rotation;
		
		if(percent > 1)
		{		
			if( percent > 50)
				rotationValue = (100 - percent) * 0.1f;
			else if( percent <= 50)
				rotationValue = (percent) * 0.1f;
		}
		else
		{

				turned = true;
		}
	}
	
	/// <summary>
	/// Stores the starting gap for a move: Right from Left is measured to the centre, Right from
	/// Center to the right x, Left from Right to the centre, Left from Center to the left x. Other
	/// combinations, and Static, leave the stored total unchanged.
	/// </summary>
	public virtual void FindVehicleDistance(CarDirection direction)
	{
		switch(direction)
		{
		case CarDirection.Right:
			
			if(carPosition == CarPosition.Left)
				TotalDistanceRight =  Mathf.Abs(TrackCenterPos - mTransform.position.x);
			else if(carPosition == CarPosition.Center)
				TotalDistanceRight =  Mathf.Abs(TrackRightPos - mTransform.position.x);
			
						
			break;
		case CarDirection.Left:
			
			if(carPosition == CarPosition.Right)
				TotalDistanceLeft =  Mathf.Abs(TrackCenterPos - mTransform.position.x);
			else if(carPosition == CarPosition.Center)
				TotalDistanceLeft =  Mathf.Abs(TrackLeftPos - mTransform.position.x);				
			
			break;			
		}
	}
	
	public virtual void Reset()
	{
		mTransform.rotation = Quaternion.identity;
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		foreach (ContactPoint contact in collision.contacts)
		{
			// Damage is counted per contact point, so one collision with several contacts can take
			// several health points.
			if(contact.otherCollider.tag.Equals("Bullet")){//player's bullet damages truck's health

				// Health falls from 50 in whole steps, so it reaches exactly 0; the bullet hit
				// that finds it at 0 destroys the truck.
				if(enemyHealth==0) //checking remaining health of truck is zero
				{
					contact.otherCollider.gameObject.SetActive(false);
					// Exploded stops later contacts from spawning another explosion or scoring
					// again; setPosition clears it on reactivation.
					if(Exploded == false)
					{
						Exploded = true;
						
						Instantiate(explosion_Prefab, contact.point, transform.rotation);

						GameControl.GetInstance().adddestroyedCars();
						GameControl.GetInstance().AddScore(245);
					}
					
					this.gameObject.SetActive(false);
				}
				else 
				{
					//calculation of reducing the health 
					enemyHealth = enemyHealth - 1;	
					// After the first hit, 49/750 is about 0.065 of the screen width.
					healthBarCalc = enemyHealth/enemyHealthPercnt;// each time enemy health changes for GUI bar
					
				}
				


			}
			
			// A rocket destroys the truck at once, whatever its health, and scores 500.
			if(contact.otherCollider.tag.Equals("RocketLauncherRPG"))// player's rocket damages truck's health
			{
				
				contact.otherCollider.gameObject.SetActive(false);
				if(Exploded == false)
				{
					Exploded = true;
					
					Instantiate(explosion_Prefab, contact.point, transform.rotation);
					GameControl.GetInstance().adddestroyedCars();
					GameControl.GetInstance().AddScore(500);
				}
				
				this.gameObject.SetActive(false);
			}
		}
		
	}	
	
	public virtual void OnGUI()
	{
		// The bar shows only while the truck is ahead of the player in z and has lost health. The
		// full texture is drawn at the starting width and the other texture over it at the current
		// width, both anchored at the truck's screen point with y flipped into GUI coordinates.
		if(!(PlayerCar.transform.position.z >= this.transform.position.z) && enemyHealth<50)//checks that the player's is behind the truck's position && truck's health is less than actual max. health 
		{
			GUI.DrawTexture( new Rect(screenPos.x, Screen.height-screenPos.y, Screen.width*totalHealthBarWidth,Screen.height*0.01f), enemyHealthBarFull);
			GUI.DrawTexture( new Rect(screenPos.x, Screen.height-screenPos.y, Screen.width*healthBarCalc,Screen.height*0.01f), enemyHealthBarEmpty);
		}
	}
}
