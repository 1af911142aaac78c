/*
 * Drives a truck forward at 58 units per second with the same blinking indicators and lateral
 * positions as TruckAIScript, but with no health or damage. Once it has travelled
 * GameControl.distanceToCover from its Start z and turned is still false, Update writes the y
 * component of its rotation quaternion every frame according to the race type. setPosition
 * reactivates it and remeasures the lateral gap that the Navigate methods divide by; in this class
 * only those methods set turned. It deactivates when the player gets destroyAfterDistance ahead in
 * z.
 */
using UnityEngine;

[System.Serializable]
public class TruckoppAIScript : MonoBehaviour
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


	private float TrackRightPos;
	private float TrackLeftPos;
	private float TrackCenterPos;
	private float TotalDistanceRight;
	private float TotalDistanceLeft;

	private int TyreRotationSpeed = 10;
	
	public AudioClip coinsSound;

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
		// Set only here, so after setPosition brings the truck back, distanceCovered still counts
		// from this first z.
		startPoint = mTransform.position.z;
		PlayerCar = GameObject.Find(GameControl.PlayerCar);
		LastNotedTime = Time.time;
		GUIScript = (GameGUI) GameObject.Find("Controller").GetComponent("GameGUI");
		
		FindVehicleDistance(carDirection);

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
			mTransform.Translate(Vector3.forward * Time.deltaTime * 58);
			animation.Play("TyresRotation");
			
			distanceCovered = mTransform.position.z - startPoint;
			
			// Update never sets turned itself, so this branch runs on every frame after the
			// threshold.
			if(turned == false && distanceCovered >= GameControl.distanceToCover)
			{
				Quaternion rotation = mTransform.rotation;

				// Every direction case writes the same value: 0 for OneWay and TimeTrial, 180 for
				// TwoWay. These are raw quaternion components, not Euler degrees; any other
				// RaceType leaves the rotation unchanged.
				switch(GameControl.RaceType)
				{
				case "OneWay":
				case "TimeTrial":

					switch(carDirection)
					{
					case CarDirection.Right:
						rotation.y = 0;
						mTransform.rotation = rotation;
						break;

					case CarDirection.Left:
						rotation.y = 0;
						mTransform.rotation = rotation;
						break;

					default:
						rotation.y = 0;
						mTransform.rotation = rotation;
						break;
					}

					break;

				case "TwoWay":

					switch(carDirection)
					{
					case CarDirection.Right:
						rotation.y = 180;
						mTransform.rotation = rotation;
						break;

					case CarDirection.Left:
						rotation.y = 180;
						mTransform.rotation = rotation;
						break;
						
					default:
						rotation.y = 180;
						mTransform.rotation = rotation;
						break;
					}

					break;
				}
			}
		}
		
		int DistDiff = (int) (PlayerCar.transform.position.z - mTransform.position.z);
		
		if(DistDiff >= GameControl.destroyAfterDistance)
		{
			Reset();
			
			mTransform.gameObject.SetActive(false);
		}
	}

	
	/// <summary>
	/// Reactivates the truck if needed, clears turned and the indicators, stores the new direction
	/// and position, and remeasures the gap; startPoint is not refreshed.
	/// </summary>
	public virtual void setPosition( CarDirection direction, CarPosition position)
	{
		if(mTransform.gameObject.activeSelf == false)
		{
			mTransform.gameObject.SetActive(true);
		}
		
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
	
	private Transform TmRightIndicator, TmLeftIndicator;
	
	private float LastNotedTime;
	private bool Indicators;
	
	private GameGUI GUIScript;
	
	private bool SpeedAdded;

	private float rotationValue = 0.5f;

	/// <summary>
	/// From the Left position the target is the centre x, otherwise the right x. Each call applies
	/// the previous yaw, then sets the next: 100 percent gives 0, 50 gives 5 degrees, and 1 or less
	/// sets turned.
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
	/// Right from Left is measured to the centre and Right from Center to the right x; Left from
	/// Right to the centre and Left from Center to the left x. Other combinations leave the stored
	/// total unchanged.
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
	
	/// <summary>
	/// Restores only the rotation; position and flags are left for setPosition.
	/// </summary>
	public virtual void Reset()
	{
		mTransform.rotation = Quaternion.identity;
	}
}
