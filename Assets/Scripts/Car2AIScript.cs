/*
 * Runs a destructible traffic car: it drives forward at a fixed speed, blinks its indicators,
 * changes lane after entering a trigger, takes bullet and rocket hits, and draws a health bar over
 * itself. OnTriggerEnter picks a direction and sets RightTurn or LeftTurn, and Update then calls
 * the matching steering method every frame. OnCollisionEnter lowers enemyHealth per bullet; at
 * zero health, or on any rocket, it spawns one explosion, reports the kill and score to
 * GameControl and hides the car. Update stores the screen position that OnGUI draws at, and
 * setPosition re-arms a pooled car, restoring health only if it was inactive.
 */
using UnityEngine;

[System.Serializable]
public class Car2AIScript : MonoBehaviour {
	
	private Transform mTransform;
	private float startPoint;
	private float distanceCovered;
	private bool turned = false;
	private bool activated = false;
	
	public CarDirection carDirection = CarDirection.Right;
	public CarPosition carPosition = CarPosition.Left;
	private RaycastHit hit;
	
	private GameObject PlayerCar;
	/// <summary>
	/// Set by OnTriggerEnter and cleared only by setPosition, so steering keeps running every frame
	/// after the lane is reached.
	/// </summary>
	private bool RightTurn;
	private bool LeftTurn;
	private float TrackRightPos;
	private float TrackLeftPos;
	private float TrackCenterPos;
	
	private float TotalDistanceRight = 0;
	private float TotalDistanceLeft = 0;
	
	private int TyreRotationSpeed = 10;
	private float rotationValue = 0.5f;
	
	private bool SpeedAdded = false;
	
	private Transform TmRightIndicator;
	private Transform TmLeftIndicator;
	
	private float LastNotedTime;
	private bool Indicators = false;
	
	GameGUI GUIScript;
	
	public AudioClip coinsSound;
	//Weapon
	public GameObject explosion_Prefab;
	/// <summary>
	/// Keeps one kill from being counted twice when a collision reports several contacts or a
	/// bullet and a rocket arrive together.
	/// </summary>
	private bool Exploded;

	/// <summary>
	/// Bullet hits left: each bullet lowers it by 1, and the car is destroyed by the first bullet
	/// that finds it at 0, so starting from 50 takes 51 bullets.
	/// </summary>
	public float enemyHealth = 50;
	/// <summary>
	/// Divisor that turns health into a fraction of screen width: 50/750 is about 0.067, or about
	/// 128 px on a screen 1920 px wide.
	/// </summary>
	public float enemyHealthPercnt = 750;
	private float healthBarCalc;
	private float totalHealthBarWidth;

	public Texture2D enemyHealthBarEmpty;
	public Texture2D enemyHealthBarFull;

	private Vector3 enemyCar1Position; 

	public Vector3 screenPos;


	
	public void Awake () {
		mTransform = transform;
		TrackRightPos = GameControl.TruckPosRight;
		TrackLeftPos = GameControl.TruckPosLeft;
		TrackCenterPos = GameControl.TruckPosCenter;	
		
		TmRightIndicator = mTransform.Find("IndicatorRight");
		TmLeftIndicator = mTransform.Find("IndicatorLeft");
		
		TmRightIndicator.renderer.enabled = false;
		TmLeftIndicator.renderer.enabled = false;
	}
	
	// Use this for initialization
	public void Start () {
		startPoint = mTransform.position.z;
		PlayerCar = GameObject.Find(GameControl.PlayerCar);
		LastNotedTime = Time.time;
		GUIScript = (GameGUI)GameObject.Find("Controller").GetComponent("GameGUI");
		
		FindVehicleDistance(carDirection);
		Exploded = false;

		// These loads overwrite whatever textures were assigned in the inspector.
		enemyHealthBarEmpty = Resources.Load("Health-bar2") as Texture2D; 
		enemyHealthBarFull = Resources.Load("Health-bar-e") as Texture2D; 
		// Computed once from the inspector values, so the full bar's width never changes
		// afterwards.
		totalHealthBarWidth = (enemyHealth/enemyHealthPercnt);
		healthBarCalc = totalHealthBarWidth;

	}
	
	// Update is called once per frame
	public void Update () {
		// Toggles on the first frame whose elapsed time rounds to 0.5 s or more, from about 0.45 s.
		float value = Time.time - LastNotedTime;
		value = Mathf.Round(value*10)/10;
		if(value >= 0.5f){
			LastNotedTime = Time.time;
			
			if(Indicators){
				if(carDirection == CarDirection.Static){
					TmRightIndicator.renderer.enabled = false;
					TmLeftIndicator.renderer.enabled = false;
				}else if(carDirection == CarDirection.Right){
					TmRightIndicator.renderer.enabled = false;
				}else if(carDirection == CarDirection.Left){
					TmLeftIndicator.renderer.enabled = false;
				}
				Indicators = false;
			}
			else{
				if(carDirection == CarDirection.Static){
					TmRightIndicator.renderer.enabled = true;
					TmLeftIndicator.renderer.enabled = true;
				}else if(turned && carDirection == CarDirection.Right){
					TmRightIndicator.renderer.enabled = true;
				}else if(turned && carDirection == CarDirection.Left){
					TmLeftIndicator.renderer.enabled = true;
				}
				Indicators = true;
			}
		}
		
		if(carDirection == CarDirection.Static){
		}else{
			// 60 units per second along the local forward axis, a little faster than the 58 used
			// by the other car scripts.
			mTransform.Translate(Vector3.forward*Time.deltaTime*60*1);
			mTransform.animation.Play("TyresRotation");	
			distanceCovered = mTransform.position.z - startPoint;
			
			if(turned){
				Quaternion rot = mTransform.rotation;
				rot.y = 0;
				mTransform.rotation = rot;
				
			}
			
		}
		
		// Steering runs every frame while its flag is set, using the span measured when the
		// trigger was entered.
		if(RightTurn)
			NavigateToRight();
		
		if(LeftTurn)
			NavigateToLeft();
		
		var Distance = (int)(PlayerCar.transform.position.z - mTransform.position.z);
		if(Distance >= GameControl.destroyAfterDistance){
			Reset();
			mTransform.gameObject.SetActive(false);
		}
		
		// Cached each frame for OnGUI, which can run more than once per frame.
		enemyCar1Position = gameObject.transform.position;
		screenPos = Camera.mainCamera.WorldToScreenPoint(enemyCar1Position); 
	}
	
	public void setPosition(CarDirection direction,CarPosition position){
		// Health and the explosion guard are restored only when the car was inactive, so
		// repositioning a car that is still active keeps its damage.
		if(!mTransform.gameObject.activeSelf){
		mTransform.gameObject.SetActive(true);
		Exploded = false;
		enemyHealth = 50;
		healthBarCalc = totalHealthBarWidth;
		}
		turned = false;
		// Both turn flags are cleared so a pooled car does not resume steering from its last
		// trigger.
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
	/// Lane Left or heading Right steers right. Everything else steers left, including a Static car
	/// in the center lane. The lane span is measured for the chosen turn.
	/// </summary>
	public void OnTriggerEnter(){
		if(carPosition == CarPosition.Left || carDirection == CarDirection.Right)
			RightTurn = true;
		else if(carPosition == CarPosition.Right || carDirection == CarDirection.Left)
			LeftTurn = true;
		else
			LeftTurn = true;
		FindVehicleDistance(RightTurn ? CarDirection.Right : CarDirection.Left);
	}
	
	 public void NavigateToRight() {
    		float currentPos = mTransform.position.x;
			float requiredDistance;
			
			if(carPosition == CarPosition.Left)
				requiredDistance = Mathf.Abs(TrackCenterPos - currentPos);
			else
				requiredDistance = Mathf.Abs(TrackRightPos - currentPos);
			
			// With a span of 4 and 1 left this gives 25, so the next yaw is 25*0.1 = 2.5 degrees;
			// turned is set once the truncated value is 1 or 0.
			int percentComplete = (int)Mathf.Abs((requiredDistance*100)/TotalDistanceRight);
			
			Quaternion rotation;
			
			rotation = mTransform.rotation;
			Vector3 angles = rotation.eulerAngles;
			angles.y = rotationValue;
			rotation.eulerAngles = angles;
			mTransform.rotation = rotation;
			
			if(percentComplete > 1){
				if(percentComplete > 50 ){
					rotationValue = (100 - percentComplete) * 0.1f;
				}else if(percentComplete <= 50){
					rotationValue = percentComplete * 0.1f;
				}
			}else{
				turned = true;
			}
			
    }
	 
	 public void NavigateToLeft() {
		float currentPos = mTransform.position.x;
			float requiredDistance;
			
			if(carPosition == CarPosition.Right)
				requiredDistance = Mathf.Abs(TrackCenterPos - currentPos);
			else
				requiredDistance = Mathf.Abs(TrackLeftPos - currentPos);
			
			int percentComplete = (int)Mathf.Abs((requiredDistance*100)/TotalDistanceLeft);
			
			Quaternion rotation;
			
			rotation = mTransform.rotation;
			Vector3 angles = rotation.eulerAngles;
			// The yaw is negated, so the car turns the opposite way from NavigateToRight.
			angles.y = -rotationValue;
			rotation.eulerAngles = angles;
			mTransform.rotation = rotation;
			
			if(percentComplete > 1){
				if(percentComplete > 50 ){
					rotationValue = (100 - percentComplete) * 0.1f;
				}else if(percentComplete <= 50){
					rotationValue = percentComplete * 0.1f;
				}
			}else{
				turned = true;
			}
    
	 }
	
	/// <summary>
	/// Called from OnTriggerEnter with the chosen turn, so the span is measured from the car's x at
	/// the moment it enters the trigger.
	/// </summary>
	public void FindVehicleDistance(CarDirection direction){
		switch (direction) {
			case CarDirection.Right:
				if(carPosition == CarPosition.Left)
					TotalDistanceRight = Mathf.Abs(TrackCenterPos - mTransform.position.x);
				else if(carPosition == CarPosition.Center)
					TotalDistanceRight = Mathf.Abs(TrackRightPos - mTransform.position.x);
				break;
			
			case CarDirection.Left:
				if(carPosition == CarPosition.Right)
					TotalDistanceLeft = Mathf.Abs(TrackCenterPos - mTransform.position.x);
				else if(carPosition == CarPosition.Center)
					TotalDistanceLeft = Mathf.Abs(TrackLeftPos - mTransform.position.x);
				break;
				
			default:
				break;
			}
	}
	
	
	public void Reset() {
    		// Runs just before the car is hidden behind the player, so a reused car starts with no
    		// rotation.
    		mTransform.rotation = Quaternion.identity;
	}
	
	public void OnCollisionEnter(Collision collision){
		// Every contact is checked, so one collision can match several times; Exploded limits the
		// explosion and score to one.
		foreach( ContactPoint contact in collision.contacts){
			        if(contact.otherCollider.tag.Equals("Bullet"))
			        {
						// Until health reaches 0 a bullet only costs 1 health and stays active;
						// the next bullet to arrive is hidden and destroys the car.
						if(enemyHealth == 0){
					contact.otherCollider.gameObject.SetActive(false);
							
							if (!Exploded){
							Exploded = true;
							Instantiate (explosion_Prefab, contact.point, transform.rotation);
							GameControl.GetInstance().adddestroyedCars();
							GameControl.GetInstance().AddScore(150);
					
							}
							gameObject.SetActive(false);
						}
						else{
						float previousHealth = enemyHealth;
						enemyHealth = enemyHealth - 1;
						// Uses the health from before this hit: the first hit from 50 still gives
						// 50/750, and the second gives 49/750.
						healthBarCalc = (previousHealth / enemyHealthPercnt);
						}
			        }

			// A rocket destroys the car at any health, hiding the rocket and skipping the health
			// count.
			if(contact.otherCollider.tag.Equals("RocketLauncherRPG"))
			  {
				contact.otherCollider.gameObject.SetActive(false);
				
				if (!Exploded){
					Exploded = true;
					Instantiate (explosion_Prefab, contact.point, transform.rotation);
					GameControl.GetInstance().adddestroyedCars();
					GameControl.GetInstance().AddScore(150);
				}			
				gameObject.SetActive(false);
				
			  }

			 }
			
			}

	/// <summary>
	/// Both bars share one origin at the car's screen position, and the second is drawn over the
	/// first with the width healthBarCalc gives.
	/// </summary>
	public void OnGUI() {

		// GUI y grows downward, hence Screen.height minus screen y. The second texture, the health
		// left, starts as wide as the first.
		GUI.DrawTexture(new Rect(screenPos.x, (Screen.height - screenPos.y), Screen.width * totalHealthBarWidth , Screen.height* 0.01f), enemyHealthBarFull); 
		GUI.DrawTexture(new Rect(screenPos.x, (Screen.height - screenPos.y), Screen.width * healthBarCalc , Screen.height* 0.01f), enemyHealthBarEmpty); 				
	}
}
