using System;
using UnityEngine;

[Serializable]
public class Car1AIScript : MonoBehaviour
{
	//-------Global vars: Start--------------------
	Transform mTransform;
	float startPoint;
	float distanceCovered;
	bool turned;
	bool activated;
	public CarDirection carDirection = CarDirection.Right;
	public CarPosition carPosition = CarPosition.Left;	
	//RaycastHit to hit the player
	RaycastHit hit;
	GameObject PlayerCar;
	bool RightTurn;
	bool LeftTurn;
	float TrackRightPos;
	float TrackLeftPos;
	float TrackCenterPos;
	float TotalDistanceRight;
	float TotalDistanceLeft;
	int TyreRotationSpeed = 10;
	//value to rotate the car while changing lanes.
	float rotationValue = 0.5f;
	bool SpeedAdded;
	//For indicator
	Transform TmRightIndicator;
	Transform TmLeftIndicator;
	float LastNotedTime;
	bool Indicators;	
	//GameGUI script
	GameGUI GUIScript;
	//called when collides with Bullets
	public AudioClip coinsSound;
	public GameObject explosion_Prefab;
	bool Exploded;	
	//Enemy health
	public float enemyHealth = 50;
	public float enemyHealthPercnt = 750;
	float healthBarCalc;
	float totalHealthBarWidth;
	public Texture2D enemyHealthBarEmpty;
	public Texture2D enemyHealthBarFull;
	Vector3 enemyCar1Position;
	public GameObject RocketLauncherPrefab;
	public Transform rocketLauncherPosition;
	public Vector3 screenPos;
	bool rocketFired;	
	//-------Global vars: End--------------------

	//-------Base Functions: Start--------------------
	public virtual void Awake ()//Use this for initialization
	{
		//transform
		mTransform = transform;	
		//Truck Positions
		TrackRightPos = GameControl.TruckPosRight;
		TrackLeftPos = GameControl.TruckPosLeft;
		TrackCenterPos = GameControl.TruckPosCenter;
		//Get the Indicator transform
		TmRightIndicator = mTransform.Find("IndicatorRight");
		TmLeftIndicator = mTransform.Find("IndicatorLeft");
		//Set the Indicator default value
		TmRightIndicator.renderer.enabled = false;
		TmLeftIndicator.renderer.enabled = false;
		
	}

	public virtual void Start ()
	{//Use this for initialization
		//Start Point
		startPoint = mTransform.position.z;
		//player car
		PlayerCar = GameObject.Find(GameControl.PlayerCar);
		//So that the proper indicator will work;
		LastNotedTime = Time.time;
		
		//GameGUI initialize
		GUIScript = (GameGUI)GameObject.Find("Controller").GetComponent("GameGUI");
		enemyHealthBarEmpty = Resources.Load("Health-bar2") as Texture2D;
		enemyHealthBarFull = Resources.Load("Health-bar-e") as Texture2D;

		FindVehicleDistance(carDirection);	
		Exploded = false;
		// 50/750 gives about 0.067, so the full bar spans some 6.7% of screen width.
		totalHealthBarWidth = enemyHealth / enemyHealthPercnt;
		healthBarCalc = totalHealthBarWidth;
	}

	public virtual void Update () //Update is called once per frame
	{
		//Indiactor work
		float difference = Time.time - LastNotedTime;
		difference = Mathf.Round(difference*10)/10;
		// Elapsed time is rounded to tenths, so the first frame from 0.45 s after the last toggle
		// flips the indicators, about twice a second, even after a slow frame.
		if(difference >= 0.5f)
		{
			//update
			LastNotedTime = Time.time;
			//If indiactor is on switch it off
			if(Indicators)
			{
				// Static blinks both indicators. Right or Left lights only its own side, and only
				// once turned is set.
				if(carDirection == CarDirection.Static)
				{
					TmRightIndicator.renderer.enabled = false;
					TmLeftIndicator.renderer.enabled = false;
				}
				else if(carDirection == CarDirection.Right)
					TmRightIndicator.renderer.enabled = false;
				else if(carDirection == CarDirection.Left)
					TmLeftIndicator.renderer.enabled = false;
				
				Indicators = false;
			}
			else
			{
				if(carDirection == CarDirection.Static)
				{
					TmRightIndicator.renderer.enabled = true;
					TmLeftIndicator.renderer.enabled = true;
				}
				else if(turned && carDirection == CarDirection.Right)
					TmRightIndicator.renderer.enabled = true;
				else if(turned && carDirection == CarDirection.Left)
					TmLeftIndicator.renderer.enabled = true;
				
				Indicators = true;
			}
		}
		//Indiactor work done
		
		//Track position
		if(carDirection != CarDirection.Static)
		{
			//To see the car moving
			//Translate else the car will go as fast the track moves behind
			mTransform.Translate(Vector3.forward * Time.deltaTime * 60);
			
			//tiretexture animation
			
			mTransform.animation.Play("TyresRotation");
			//Distance covered
			distanceCovered = (mTransform.position.z - startPoint) ;
			
			//Straighten the car once it has turned
			if(turned)
			{
				Quaternion tmpRot = mTransform.rotation;
				tmpRot.y = 0;
				mTransform.rotation = tmpRot;
			}
		}
		//track work done
		
		//Right turn
		if(RightTurn)
			NavigateToRight();
		
		//Left turn
		if(LeftTurn)
			NavigateToLeft();
		
		//Deactivate once far enough behind the player
		int distance = (int)(PlayerCar.transform.position.z - mTransform.position.z);
		// Distance is truncated to whole units. Reset and deactivation keep the object for reuse,
		// and setPosition reactivates it.
		if(distance >= GameControl.destroyAfterDistance)
		{	//back to start,reset
			Reset();
			//Car is disabled/destroyed
			mTransform.gameObject.SetActive(false);			
		}	
		
		//enemy1 position
		enemyCar1Position = gameObject.transform.position;
		screenPos = Camera.mainCamera.WorldToScreenPoint(enemyCar1Position);
	}

	//-------Base Functions: End--------------------

	//-------Coustom Functions: Start--------------------
	public virtual void setPosition (CarDirection direction, CarPosition position)
	{
		//Reactivate a disabled car
		if(!mTransform.gameObject.activeSelf)
		{
			// A reused car gets full health and can explode and score again. rocketFired is never
			// cleared, so each car fires at most one rocket.
			mTransform.gameObject.SetActive(true);
			Exploded = false;
			enemyHealth = 50;
			healthBarCalc = totalHealthBarWidth;
		}
		turned = false;
		SpeedAdded = false;
		LastNotedTime = Time.time;
		Indicators = false;
		TmRightIndicator.renderer.enabled = false;
		TmLeftIndicator.renderer.enabled = false;
		carDirection = direction;
		carPosition = position;
		// Must follow the carPosition assignment, since the lane span depends on it.
		FindVehicleDistance(direction);
	}	

	/// <summary>
	/// Any trigger entry fires the rocket, not only the player's.
	/// </summary>
	public virtual void OnTriggerEnter (Collider other)
	{
		//when its there to shoot the bet it calls FireRocket
		if(!rocketFired)
		{
			FireRocket();
			rocketFired = true;
		}
	}	
	
	public virtual void NavigateToRight ()
	{
		float cornerPos = mTransform.position.x;
		float distance;
		
		if(carPosition == CarPosition.Left)
			distance = Mathf.Abs(TrackCenterPos - cornerPos);
		else
			distance = Mathf.Abs(TrackRightPos - cornerPos);

		// Share of the lane change still left, in percent. Example: span 4 with 1 left gives 25,
		// so next frame's angle is 2.5. The angle peaks at 5 halfway, and the turn ends at 1
		// percent or less.
		int distancePercent = (int)Mathf.Abs((distance*100)/TotalDistanceRight);
		//Right turn
		Quaternion rotation = mTransform.rotation;
		Vector3 angles = rotation.eulerAngles;
		// Applies the angle computed on the previous frame. The first turn starts from 0.5.
		angles.y = rotationValue;
		rotation.eulerAngles = angles;
		mTransform.rotation = rotation;
		if(distancePercent > 1)
		{
			if(distancePercent > 50)
				rotationValue = (100-distancePercent)*0.1f;
			else if(distancePercent <= 50)
				rotationValue = (distancePercent)*0.1f;
		}
		else
		{	
			turned = true;
		}
	}
	
	public virtual void NavigateToLeft ()
	{
		float cornerPos = mTransform.position.x;
		float distance;
		
		if(carPosition == CarPosition.Right)
			distance = Mathf.Abs(TrackCenterPos - cornerPos);
		else
			distance = Mathf.Abs(TrackLeftPos - cornerPos);
		
		// Mirrors NavigateToRight with the angle negated.
		int distancePercent = (int)Mathf.Abs((distance*100)/TotalDistanceLeft);
		//Left turn
		Quaternion rotation = mTransform.rotation;
		Vector3 angles = rotation.eulerAngles;
		angles.y = -rotationValue;
		rotation.eulerAngles = angles;
		mTransform.rotation = rotation;
		if(distancePercent > 1)
		{
			if(distancePercent > 50)
				rotationValue = (100-distancePercent)*0.1f;
			else if(distancePercent <= 50)
				rotationValue = (distancePercent)*0.1f;
		}
		else
		{	
			turned = true;
		}
	}
	
	/// <summary>
	/// Records the full x span of the coming lane change from the current position: Left to Center
	/// or Center to Right, and the mirror for Left. Other lane and direction pairs keep the old
	/// span.
	/// </summary>
	public virtual void FindVehicleDistance (CarDirection direction)
	{
		if(direction == CarDirection.Right)
		{
			if(carPosition == CarPosition.Left)
				TotalDistanceRight = Mathf.Abs(TrackCenterPos - mTransform.position.x);
			else if(carPosition == CarPosition.Center)
				TotalDistanceRight = Mathf.Abs(TrackRightPos - mTransform.position.x);
				
		}
		else if(direction == CarDirection.Left)
		{
			if(carPosition == CarPosition.Right)
				TotalDistanceLeft = Mathf.Abs(TrackCenterPos - mTransform.position.x);
			else if(this.carPosition == CarPosition.Center)
				TotalDistanceLeft = Mathf.Abs(TrackLeftPos - mTransform.position.x);
		}
	}
	
	public virtual void Reset () //Back to the start point
	{		
		//Rotate object back to it's original position
		mTransform.rotation = Quaternion.identity;
	}

	public virtual void OnCollisionEnter (Collision collision)
	{
		// Every contact point counts as a hit, so one collision with several contacts costs
		// several health points.
		foreach (ContactPoint contact in collision.contacts)
		{
			if(contact.otherCollider.tag.Equals("Bullet"))
			{
				// Health falls by one per bullet contact and the car only dies on a contact at
				// zero, so 50 health takes 51 contacts.
				if(enemyHealth == 0)
				{
					contact.otherCollider.gameObject.SetActive(false);
					
					//if the target has been hit only then show up the blast
					if(!Exploded)
					{
						// Exploded stops later contacts from adding a second explosion, kill or
						// score.
						Exploded = true;
						Instantiate(explosion_Prefab, contact.point, gameObject.transform.rotation);
						//counting the destroyed cars to serve the purpose of level complete
						GameControl.GetInstance().adddestroyedCars();
						
						//add score to 
						GameControl.GetInstance().AddScore(458);
					}		
					//the game object will be deactivated
					gameObject.SetActive(false);
				}else{
					float previousHealth = enemyHealth;
					enemyHealth = previousHealth - 1;
					
					// Uses health before the hit. The first hit gives 50/750, about 0.067 of
					// screen width.
					healthBarCalc = previousHealth/enemyHealthPercnt;	
				}
			}
			
			if(contact.otherCollider.tag.Equals("RocketLauncherRPG"))
			{
				contact.otherCollider.gameObject.SetActive(false);
				//if the target has been hit only then show up the blast
				if(!Exploded)
				{
					Exploded = true;
					Instantiate(explosion_Prefab, contact.point, gameObject.transform.rotation);
					
					//counting the destroyed cars to serve the purpose of level complete
					GameControl.GetInstance().adddestroyedCars();
					
					//add score to 
					GameControl.GetInstance().AddScore(100);
				}		
				//the game object will be deactivated
				gameObject.SetActive(false);
			}
			
		}
	}
	
	public virtual void OnGUI ()
	{
		// Screen y counts from the bottom and GUI y from the top, hence the flip. The second bar,
		// the health left, is drawn over the first and starts as wide.
		GUI.DrawTexture(new Rect(screenPos.x, Screen.height - screenPos.y, Screen.width*totalHealthBarWidth, Screen.height*0.01f), enemyHealthBarFull);
		GUI.DrawTexture(new Rect(screenPos.x, Screen.height - screenPos.y, Screen.width*healthBarCalc, Screen.height*0.01f), enemyHealthBarEmpty);
		
	}
	
	public virtual void FireRocket ()
	{
		// Aims from the car at the player, with world up as the up hint.
		Quaternion direction = Quaternion.LookRotation(PlayerCar.transform.position -mTransform.position, Vector3.up);
		
		Instantiate(RocketLauncherPrefab, rocketLauncherPosition.position, direction);		
	}
	
	//-------Coustom Functions: End--------------------
}
