using System;
using UnityEngine;

/// <summary>
/// Fires one bullet per Z key press while magazines and bullets remain.
/// </summary>
[Serializable]
public class bulletFire : MonoBehaviour
{
  public Rigidbody bullet;
  public float power = 1500f;
  public float damage = 100f;
  public float reloadtime = 4f;
  public int magcount = 10;
  /// <summary>
  /// Bullets in a full magazine.
  /// </summary>
  public int magbulletcount = 21;
  public int bulletcount;
  private bool reloading;

  public virtual void Start()
  {
    this.bulletcount = this.magbulletcount;
  }

  public virtual void Update()
  {
    // No firing once magcount reaches 0; the shot that empties the last magazine prints once.
    if (this.magcount > 0)
    {
      this.fireWeapon();
      if (this.magcount == 0)
      {
        print("Out of magazines .. go find some more");
      }
    }
  }

  public virtual void fireWeapon()
  {
    if (Input.GetKeyDown(KeyCode.Z) && (this.bulletcount > 0) && !this.reloading)
    {
      Rigidbody shot = Instantiate(this.bullet, base.transform.position, base.transform.rotation) as Rigidbody;
      // Local forward turned into world space so the push follows the gun's facing.
      Vector3 direction = base.transform.TransformDirection(Vector3.forward);
      shot.AddForce(direction * this.power);
      // The shot that empties the magazine uses it up; while magazines remain, the next one is
      // loaded after reloadtime seconds.
      this.bulletcount--;
      if ((this.bulletcount == 0) && (--this.magcount > 0))
      {
        this.reloading = true;
        this.Invoke("Reload", this.reloadtime);
      }
    }
  }

  public virtual void Reload()
  {
    this.bulletcount = this.magbulletcount;
    this.reloading = false;
  }
}
