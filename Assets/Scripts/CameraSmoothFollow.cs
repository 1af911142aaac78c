using UnityEngine;
using System;

/// <summary>
/// Keeps the camera distance behind and height above the player's car, looking at it. GameGUI's
/// camera button switches height and distance between near (8, 20) and far (18, 30).
/// </summary>
[Serializable]
public class CameraSmoothFollow : MonoBehaviour
{
  public float height = 8f;
  public float distance = 20f;
  private Transform target;

  public virtual void Start()
  {
    this.target = GameObject.Find(GameControl.PlayerCar).transform;
  }

  public virtual void LateUpdate()
  {
    if (!this.target)
    {
      return;
    }
    base.transform.position = this.target.position - (this.target.forward * this.distance) + (Vector3.up * this.height);
    base.transform.rotation = Quaternion.LookRotation(this.target.position - base.transform.position, Vector3.up);
  }
}
