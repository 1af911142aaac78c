/*
 * Marks a nitro pickup as collected, and sets GameControl.NosCollected, once the player car lies
 * within 5 units of this object on both x and z, a square test that ignores height. Collected is
 * static and shared by every pickup, so after one triggers, the others stay inert until OnEnable
 * or Reset clears it. DestroyObject hides the object half a second after it starts.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class NitroBoost : MonoBehaviour
{
  private Transform target;
  private int gap = 5;
  [NonSerialized]
  public static bool Collected;
  [NonSerialized]
  public static bool anim;

  public virtual void Start()
  {
    this.target = GameObject.Find(GameControl.PlayerCar).transform;
  }

  public static void Reset()
  {
    NitroBoost.anim = false;
    NitroBoost.Collected = false;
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
            if (!NitroBoost.Collected)
            {
              NitroBoost.Collected = true;
              GameControl.NosCollected = true;
            }
          }
        }
      }
    }
  }

  public virtual void OnEnable()
  {
    NitroBoost.Collected = false;
  }

  public virtual IEnumerator DestroyObject()
  {
    yield return new WaitForSeconds(0.5f);
    base.gameObject.SetActive(false);
  }
}
