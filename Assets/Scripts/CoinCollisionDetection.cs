using UnityEngine;
using System;

/// <summary>
/// Coin pickup: adds 10 coins once the player comes within gap units on x and z, once per Reset.
/// </summary>
[Serializable]
public class CoinCollisionDetection : MonoBehaviour
{
  private Transform target;
  private int gap = 5;
  [NonSerialized]
  public static bool Collected;

  public virtual void Start()
  {
    this.target = GameObject.Find(GameControl.PlayerCar).transform;
  }

  public static void Reset()
  {
    CoinCollisionDetection.Collected = false;
  }

  public virtual void Update()
  {
    if ((Mathf.Abs(this.target.position.x - base.transform.position.x) <= this.gap) && (Mathf.Abs(this.target.position.z - base.transform.position.z) <= this.gap) && !CoinCollisionDetection.Collected)
    {
      CoinCollisionDetection.Collected = true;
      GameControl.coins += 10;
    }
  }
}
