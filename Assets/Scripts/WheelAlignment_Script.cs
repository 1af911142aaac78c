/*
 * Keeps a wheel mesh in line with its WheelCollider each frame. It places the mesh on the ground
 * found by a downward ray, or at full suspension travel, turns it by steer angle and accumulated
 * spin, and spawns SlipPrefab where sideways slip is high.
 */
using UnityEngine;


[System.Serializable]
public class WheelAlignment_Script : MonoBehaviour 
{
	public WheelCollider CorrespondingCollider;

	public GameObject SlipPrefab;
	
	private float RotationValue;
	
    public virtual void Update()
	{
		RaycastHit hit;
		hit = new RaycastHit();
		
		Vector3 ColliderCenterPoint = CorrespondingCollider.transform.TransformPoint( CorrespondingCollider.center );
		
		// The ray spans suspension travel plus radius, so a hit means the tyre is touching; the
		// wheel centre then sits one radius above the hit point.
		if (Physics.Raycast( ColliderCenterPoint, -CorrespondingCollider.transform.up, out hit, CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius ) )
		{
			transform.position = hit.point + (CorrespondingCollider.transform.up * CorrespondingCollider.radius);
		}
		else
		{
			transform.position = ColliderCenterPoint - (CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance);
		}
		transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler(RotationValue, CorrespondingCollider.steerAngle, 0);
		
		// 360/60 is exactly 6 in integer division, turning rpm into degrees per second: 100 rpm
		// over a 0.02 s frame adds 12 degrees.
		RotationValue += CorrespondingCollider.rpm * (360 / 60) * Time.deltaTime;


		WheelHit CorrespondingGroundHit;
		CorrespondingGroundHit = new WheelHit();
		CorrespondingCollider.GetGroundHit(out CorrespondingGroundHit);
		
		// A prefab is spawned on every frame the slip magnitude stays above 2.
		if(Mathf.Abs(CorrespondingGroundHit.sidewaysSlip) > 2f && SlipPrefab)
		{
			Instantiate(SlipPrefab, CorrespondingGroundHit.point, Quaternion.identity);
		}
	}
}
