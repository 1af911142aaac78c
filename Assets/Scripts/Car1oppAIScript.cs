/*
 * Drives a traffic car along the track at a fixed speed, blinks its turn indicators, and hides it
 * once the player car has pulled far enough ahead. Awake caches the lane x positions from
 * GameControl and the two indicator children, so it must run before Start or setPosition use them.
 * setPosition re-arms a pooled car: it reactivates it, clears the turn and blink state, and
 * measures the lateral span through FindVehicleDistance. NavigateToRight and NavigateToLeft steer
 * across that span, easing the yaw up and back down, and set turned when the target lane is
 * reached. Reset clears the rotation before the car is hidden.
 */
using UnityEngine;

[System.Serializable]
public class Car1oppAIScript : MonoBehaviour {
	
	private Transform mTransform;
	/// <summary>
	/// World z where the car started; Update subtracts it from the current z to get
	/// distanceCovered.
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
	
	/// <summary>
	/// Lateral span of the current lane change, set by FindVehicleDistance and used as the 100
	/// percent reference by the steering methods.
	/// </summary>
	private float TotalDistanceRight = 0;
	private float TotalDistanceLeft = 0;
	
	private int TyreRotationSpeed = 10;
	/// <summary>
	/// Yaw in degrees applied on the next steering frame; each steering call rewrites it and
	/// setPosition does not reset it, so a reused car starts its next turn from the last value.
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
		
		// Both lights start hidden, so a freshly spawned car shows no indicator until the blink
		// logic in Update lights one.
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
		// The blink toggles on the first frame whose elapsed time rounds to 0.5 s or more, from
		// about 0.45 s. For example, 0.47 gives 4.7, which rounds to 5, then 0.5.
		float value = Time.time - LastNotedTime;
		value = Mathf.Round(value*10)/10;
		if(value >= 0.5f){
			LastNotedTime = Time.time;
			
			// Switching off does not check turned, so a lit light always goes dark on the next
			// tick; lighting a moving car's side waits for turned, while a Static car blinks both.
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
			// Moves 58 units per second along the car's own forward axis, so any yaw left by the
			// steering methods bends the path.
			mTransform.Translate(Vector3.forward*Time.deltaTime*58*1);
			mTransform.animation.Play("TyresRotation");	
			distanceCovered = mTransform.position.z - startPoint;
			
			// Past GameControl.distanceToCover and not yet turned, OneWay and TimeTrial races
			// clear the rotation's y component; this repeats every frame until turned is set.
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
			}
			}
			
		}
		
		// The gap is truncated to int, so with a destroyAfterDistance of 30 a gap of 29.9 keeps
		// the car while 30.0 hides it; Reset runs first so a reused car starts with no rotation.
		var Distance = (int)(PlayerCar.transform.position.z - mTransform.position.z);
		if(Distance >= GameControl.destroyAfterDistance){
			Reset();
			mTransform.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// FindVehicleDistance measures from the car's current x, so callers must place the car before
	/// calling this.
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
			
			// From the Left lane the target is the center; from any other lane it is the right
			// lane.
			if(carPosition == CarPosition.Left)
				requiredDistance = Mathf.Abs(TrackCenterPos - currentPos);
			else
				requiredDistance = Mathf.Abs(TrackRightPos - currentPos);
			
			// Remaining span as a truncated percentage of the total: with a span of 10 and 8 left
			// this is 80, so the next yaw is (100-80)*0.1 = 2 degrees; at 50 it peaks at 5; below
			// 2 percent it truncates to 1 or 0 and turned is set.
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
	 
	 /// <summary>
	 /// Same easing as NavigateToRight with the yaw negated; from the Right lane the target is the
	 /// center, otherwise the left lane.
	 /// </summary>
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
	/// Only Left or Center lanes set TotalDistanceRight, and only Right or Center set
	/// TotalDistanceLeft; other combinations and Static keep the previous span.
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
    		mTransform.rotation = Quaternion.identity;
	}
}
