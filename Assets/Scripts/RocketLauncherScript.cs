/*
 * A rocket given one forward force of RocketSpeed at Start; a collision with contacts spawns
 * explosion_Prefab at a contact point and destroys the rocket.
 */
using UnityEngine;

[System.Serializable]
public class RocketLauncherScript : MonoBehaviour 
{
	public int RocketSpeed = 100;
	
	public GameObject explosion_Prefab;

	private Vector3 Destination;
	
	private bool Exploded;

	private bool explosion_Prefab_Instantiate;
	
	public virtual void Start()
	{
		Exploded = false;
		rigidbody.AddRelativeForce(Vector3.forward * RocketSpeed);
		explosion_Prefab_Instantiate = true;
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		foreach (ContactPoint contact in collision.contacts)
		{
			Exploded = true;

			// The flag stops a collision with several contact points from spawning more than one
			// explosion.
			if(explosion_Prefab_Instantiate == true)
			{
				Instantiate(explosion_Prefab, contact.point, transform.rotation);

				explosion_Prefab_Instantiate = false;
			}
			
			Destroy(gameObject);
		}
	}

    public virtual void DestroyObject()
    {
		Destroy(gameObject);
	}
}
