/*
 * A bullet pushed forward once with a force of 90000 at Start and destroyed on a collision that
 * reports contacts, or after two seconds.
 */
using UnityEngine;

[System.Serializable]

public class Rifle_Bullet_Script : MonoBehaviour 
{
	public GameObject explosion_Prefab;

	private Vector3 Destination;
	
	private bool Exploded;

	public virtual void Start()
	{
        Exploded = false;
		rigidbody.AddRelativeForce(Vector3.forward * 90000);
	
		Invoke("DestroyObject", 2);
	}

	public virtual void BulletPrefab()
	{
		
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		foreach (ContactPoint contact in collision.contacts)
		{
			Destroy(gameObject);
		}
	}

    public virtual void DestroyObject()
    {
		Destroy(gameObject);
	}
}
