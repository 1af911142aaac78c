/*
 * Drives one AI car forward along z at a fixed speed, blinks its indicator, and once the car has
 * covered GameControl.distanceToCover it steers toward a fixed x target with a yaw that grows and
 * then shrinks. setPosition, also run from Start, reactivates the object, clears the turn state
 * and measures the lateral gap that the Navigate methods divide by. When the player car gets
 * GameControl.destroyAfterDistance ahead in z, Update resets the rotation and deactivates the
 * object until setPosition is called again.
 */
using UnityEngine;

[System.Serializable]
public class CarAIScript : MonoBehaviour
{
	public CarDirection carPosition = CarDirection.Right;
	
	private Transform mTransform;		// transform of the car object
	
	/// <summary>
	/// Taken only in Start, so after setPosition brings the car back, distanceCovered is still
	/// measured from this first z.
	/// </summary>
	private float startPoint;			// starting z position of the car
	private float distanceCovered;
	
	private bool turned;
	private bool activated;




	private RaycastHit hit;

	private GameObject PlayerCar;

	private float TrackRightPos;
	private float TrackLeftPos;

	private float TotalDistanceRight;
	private float TotalDistanceLeft;

	private int TyreRotationSpeed = 10;

	public AudioClip coinsSound;

	public virtual void Awake()
	{
		mTransform = transform;

		// Fixed x targets for the right and left moves; a car starting at x 241 gets a
		// TotalDistanceRight of 17.
		TrackRightPos = 258;
		TrackLeftPos = 241;

		// Awake uses both children straight away, so the object needs children named
		// IndicatorRight and IndicatorLeft.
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

		setPosition(carPosition);
	}

	public virtual void Update()
	{
		float NoticeDiff = Time.time - LastNotedTime;
		// Rounds the elapsed time to tenths, so the test against 0.5 first holds from 0.45 s: 0.46 s
		// rounds to 0.5.
		NoticeDiff = Mathf.Round(NoticeDiff * 10)/10;

		// Every half second the phase flips: the off phase darkens the lamp for the current
		// direction (both when Static), and the on phase lights it only while the car has not yet
		// turned.
		if(NoticeDiff >= 0.5f)
		{
			LastNotedTime = Time.time;

			if(Indicators)
			{
				if(carPosition == CarDirection.Static)
				{
					TmRightIndicator.renderer.enabled = false;
					TmLeftIndicator.renderer.enabled = false;					
				}
				else if(carPosition == CarDirection.Right){
					TmRightIndicator.renderer.enabled = false;
				}
				else if(carPosition == CarDirection.Left){
					TmLeftIndicator.renderer.enabled = false;
				}
					
				Indicators = false;
			}
			else 
			{
				if(carPosition == CarDirection.Static)
				{
					TmRightIndicator.renderer.enabled = true;
					TmLeftIndicator.renderer.enabled = true;
				}
				else if(turned == false && carPosition == CarDirection.Right){
					TmRightIndicator.renderer.enabled = true;
				}
				else if(turned == false && carPosition == CarDirection.Left){
					TmLeftIndicator.renderer.enabled = true;
				}
					
				Indicators = true;
			}
		}

		if(carPosition != CarDirection.Static)
		{
			// Moves 58 units per second along the car's own forward axis, so once yawed the car
			// also drifts in x.
			mTransform.Translate(Vector3.forward * Time.deltaTime * 58);
			animation.Play("TyresRotation");
			
			foreach(AnimationState state in animation) 
			{
				state.speed = 1;
			}
			
			distanceCovered = mTransform.position.z - startPoint;

			// The move starts once the car is distanceToCover past its start z, and stops once
			// turned is set; on every other frame the y component of the rotation quaternion is
			// zeroed.
			if(turned == false && distanceCovered >= GameControl.distanceToCover)
			{
				switch(carPosition){
					case CarDirection.Right:
						NavigateToRight();
						break;
						
					case CarDirection.Left:
						NavigateToLeft();
						break;
				}
			}
			else{
				Quaternion rotation = mTransform.rotation;
				rotation.y = 0;
				mTransform.rotation = rotation;
			}
		}
		
		// The cast truncates toward zero; a positive value means the player is ahead in z.
		int DistDiff = (int) (PlayerCar.transform.position.z - mTransform.position.z);

		if(DistDiff >= GameControl.destroyAfterDistance)
		{
			Reset();
			
			mTransform.gameObject.SetActive(false);
		}
	}

	private float rotationValue = 0.5f;
		
	private bool SpeedAdded;

	/// <summary>
	/// Reactivates the car if needed and clears turn and indicator state, then stores the absolute
	/// x gap to each target, which the Navigate methods treat as 100 percent.
	/// </summary>
	public virtual void setPosition(CarDirection position)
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
		
		carPosition = position;

		TotalDistanceRight = Mathf.Abs(TrackRightPos - mTransform.position.x);
		TotalDistanceLeft = Mathf.Abs(TrackLeftPos - mTransform.position.x);	}
	
	private Transform TmRightIndicator, TmLeftIndicator;
	
	private float LastNotedTime;
	private bool Indicators;

	private GameGUI GUIScript;

	/// <summary>
	/// Each call first applies the yaw computed on the previous call, then derives the next yaw
	/// from the share of the x gap left: 100 percent gives 0, 50 gives the 5 degree peak, 10 gives
	/// 1 degree. At 1 percent or less turned is set and Update stops calling it. setPosition does
	/// not reset rotationValue, so the next move starts from the last value.
	/// </summary>
	public virtual void NavigateToRight()
	{

		float ThisX = mTransform.position.x;

		float dx = TrackRightPos - ThisX;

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
	/// Mirrors NavigateToRight with a negative yaw and TrackLeftPos as the target.
	/// </summary>
	public virtual void NavigateToLeft()
	{
		float ThisX = mTransform.position.x;
		
		float dx = Mathf.Abs(TrackLeftPos - ThisX);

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
	/// Restores only the rotation; position and flags are left for setPosition.
	/// </summary>
	public virtual void Reset()
	{
		mTransform.rotation = Quaternion.identity;
	}
}
