/*
 * Adds one rocket through GameControl when the player car comes within 5 units of this object on x
 * and z, ignoring height, and the first time also moves the RocketPyramid object away with
 * LeanTween. Collected, anim and the pyramid reference are static and shared by every pickup.
 * Collected blocks further pickups until OnEnable or Reset clears it, and anim blocks further
 * moves until Reset.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class RocketCollectionDetection : MonoBehaviour
{
  private Transform target;
  private int gap = 5;
  [NonSerialized]
  public static bool Collected;
  [NonSerialized]
  private static GameObject RocketPyramid;
  public float distance = 2f;
  public float angle = 45f;
  [NonSerialized]
  public static bool anim;

  public virtual void Start()
  {
    this.target = GameObject.Find(GameControl.PlayerCar).transform;
    // Every instance looks up the same name, so all of them share one pyramid.
    RocketCollectionDetection.RocketPyramid = GameObject.Find("RocketPyramid");
  }

  public static void Reset()
  {
    RocketCollectionDetection.anim = false;
    RocketCollectionDetection.Collected = false;
  }

  public virtual void Update()
  {
    if (this.target.position.x <= (base.transform.position.x + this.gap))
    {
      if (this.target.position.x >= (base.transform.position.x - this.gap))
      {
        if (this.target.position.z <= (base.transform.position.z + this.gap))
        {
          if (this.target.position.z >= (base.transform.position.z - this.gap))
          {
            if (!RocketCollectionDetection.Collected)
            {
              RocketCollectionDetection.Collected = true;
              GameControl.GetInstance().AddRockets(1);
              if (!RocketCollectionDetection.anim)
              {
                // Moves the pyramid from where it is now by 35 on x, 50 on y and 100 on z over one
                // second.
                LeanTween.move(RocketCollectionDetection.RocketPyramid, new Vector3(RocketCollectionDetection.RocketPyramid.transform.position.x + 35f, RocketCollectionDetection.RocketPyramid.transform.position.y + 50f, RocketCollectionDetection.RocketPyramid.transform.position.z + 100f), 1f);
                RocketCollectionDetection.anim = true;
                print("Rockets are : ________________" + GameControl.rocketsCollected);
              }
            }
          }
        }
      }
    }
  }

  public virtual void OnEnable()
  {
    RocketCollectionDetection.Collected = false;
  }

  public virtual IEnumerator DestroyObject()
  {
    yield return new WaitForSeconds(0.5f);
    base.gameObject.SetActive(false);
  }

}
