/*
 * Drives an opposing traffic car forward at a fixed speed, blinks its indicators, and hides it
 * once the player car is far enough ahead. Awake caches the lane x positions and the indicator
 * children; setPosition re-arms a pooled car and measures its lateral span with
 * FindVehicleDistance. After the car passes GameControl.distanceToCover without having turned,
 * Update adjusts its rotation by GameControl.RaceType, with OneWay and TimeTrial in one branch and
 * TwoWay in another. NavigateToRight and NavigateToLeft steer across that span and set turned on
 * arrival, and Reset clears the rotation before the car is hidden.
 */
using UnityEngine;

[System.Serializable]
public class Car2oppAIScript : MonoBehaviour {
	
	private Transform mTransform;
	/// <summary>
	/// World z at Start; distanceCovered in Update is measured from here.
	/// </summary>
	private float startPoint;
	private float distanceCovered;
	private bool turned = false;
	private bool activated = false;
	
	public CarDirection carDirection = CarDirection.Right;
	public CarPosition carPosition = CarPosition.Left;
	private RaycastHit hit;
	
	private GameObject PlayerCar;
	private float TrackRightPos;
	private float TrackLeftPos;
	private float TrackCenterPos;
	
	private float TotalDistanceRight = 0;
	private float TotalDistanceLeft = 0;
	
	private int TyreRotationSpeed = 10;
	/// <summary>
	/// Next-frame yaw in degrees; it survives setPosition, so a reused car begins its next turn
	/// from the last value.
	/// </summary>
	private float rotationValue = 0.5f;
	
	private bool SpeedAdded = false;
	
	private Transform TmRightIndicator;
	private Transform TmLeftIndicator;
	
	private float LastNotedTime;
	private bool Indicators = false;
	
	GameGUI GUIScript;
	
	public AudioClip coinsSound;
	
	public void Awake () {
		mTransform = transform;
		TrackRightPos = GameControl.TruckPosRight;
		TrackLeftPos = GameControl.TruckPosLeft;
		TrackCenterPos = GameControl.TruckPosCenter;	
		
		// The lights start hidden so the blink logic alone decides when they show.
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
	}
	
	// Update is called once per frame
	public void Update () {
		// Toggles on the first frame whose elapsed time rounds to 0.5 s or more. For example, 0.53
		// gives 5.3, which rounds to 5.
		float value = Time.time - LastNotedTime;
		value = Mathf.Round(value*10)/10;
		if(value >= 0.5f){
			LastNotedTime = Time.time;
			
			// Switching off ignores turned, so a lit light always goes dark on the next tick; a
			// moving car lights its side only after turned is set, so its light shows every other
			// tick.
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
			// Moves 58 units per second along the car's local forward axis.
			mTransform.Translate(Vector3.forward*Time.deltaTime*58);
			mTransform.animation.Play("TyresRotation");
			distanceCovered = mTransform.position.z - startPoint;
			
			// RaceType values other than the three named leave the rotation as it is; the matching
			// step repeats each frame past the distance until turned is set.
			if(!turned && distanceCovered >= GameControl.distanceToCover){
			if(GameControl.RaceType.Equals("OneWay") || GameControl.RaceType.Equals("TimeTrial")){
				switch (carDirection) {
				case CarDirection.Right:
					Quaternion rotRight = mTransform.rotation;
					rotRight.y = 0;
					mTransform.rotation = rotRight;
				break;
				case CarDirection.Left:
					Quaternion rotLeft = mTransform.rotation;
					rotLeft.y = 0;
					mTransform.rotation = rotLeft;
				break;
				default:
					Quaternion rotStatic = mTransform.rotation;
					rotStatic.y = 0;
					mTransform.rotation = rotStatic;
				break;
				}
			}else if(GameControl.RaceType.Equals("TwoWay")){
				switch (carDirection) {
				case CarDirection.Right:
					Quaternion rotRight = mTransform.rotation;
					rotRight.y = 180;
					mTransform.rotation = rotRight;
				break;
				case CarDirection.Left:
					Quaternion rotLeft = mTransform.rotation;
					rotLeft.y = 180;
					mTransform.rotation = rotLeft;
				break;
				default:
					Quaternion rotStatic = mTransform.rotation;
					rotStatic.y = 180;
					mTransform.rotation = rotStatic;
				break;
				}
			}
			}
			
		}
		
		// The gap is truncated to int, so with a limit of 30 a gap of 29.9 keeps the car and 30.0
		// hides it; Reset comes first so the next reuse starts with no rotation.
		var Distance = (int)(PlayerCar.transform.position.z - mTransform.position.z);
		if(Distance >= GameControl.destroyAfterDistance){
			Reset();
			mTransform.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// The span is measured from the car's current x, so the car must already be placed when this
	/// runs.
	/// </summary>
	public void setPosition(CarDirection direction,CarPosition position){
		if(!mTransform.gameObject.activeSelf)
			mTransform.gameObject.SetActive(true);
		turned = false;
		SpeedAdded = false;
		LastNotedTime = Time.time;
		Indicators = false;
		TmRightIndicator.renderer.enabled = false;
		TmLeftIndicator.renderer.enabled = false;
		carDirection = direction;
		carPosition = position; 
		FindVehicleDistance(direction);
	}
	
	 public void NavigateToRight() {
    		float currentPos = mTransform.position.x;
			float requiredDistance;
			
			if(carPosition == CarPosition.Left)
				requiredDistance = Mathf.Abs(TrackCenterPos - currentPos);
			else
				requiredDistance = Mathf.Abs(TrackRightPos - currentPos);
			
			// With a span of 6 and 2 left this is 33, so the next yaw is 3.3 degrees; with 1 left
			// it is 16, giving 1.6; below 2 percent it truncates to 1 or 0 and turned is set.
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
			
			// From the Right lane the car heads for the center, otherwise for the left lane.
			if(carPosition == CarPosition.Right)
				requiredDistance = Mathf.Abs(TrackCenterPos - currentPos);
			else
				requiredDistance = Mathf.Abs(TrackLeftPos - currentPos);
			
			int percentComplete = (int)Mathf.Abs((requiredDistance*100)/TotalDistanceLeft);
			
			Quaternion rotation;
			
			rotation = mTransform.rotation;
			Vector3 angles = rotation.eulerAngles;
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
	/// Only Left or Center set the right span and only Right or Center set the left span; a
	/// Right-lane car heading Right or a Static car keeps the old value.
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
	
	
	/// <summary>
	/// Identity rotation, so the car is straight when setPosition brings it back.
	/// </summary>
	public void Reset() {
    		mTransform.rotation = Quaternion.identity;
	}
}
