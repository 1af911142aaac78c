using UnityEngine;

/// <summary>
/// Eases the camera behind and above the player's car and keeps it looking at the car. GameGUI's
/// camera button switches height and distance between near (8, 20) and far (18, 30).
/// </summary>
public class CameraSmoothFollow : MonoBehaviour
{
  public float height = 8f;
  public float distance = 20f;
  public float damping = 3f;
  private Transform target;

  public void Start()
  {
    target = GameObject.Find(GameControl.PlayerCar).transform;
  }

  public void LateUpdate()
  {
    if (!target)
    {
      return;
    }
    Vector3 wanted = target.position - (target.forward * distance) + (Vector3.up * height);
    transform.position = Vector3.Lerp(transform.position, wanted, damping * Time.deltaTime);
    transform.rotation = Quaternion.LookRotation(target.position - transform.position, Vector3.up);
  }
}
