/*
 * Fires the linked weapon on every frame Fire1 is held, and logs each shot.
 */
using UnityEngine;

public class TestGun : MonoBehaviour {
	public GameObject projectile;
	public float fireRate = 0.5f;
	public GenericProjectileWeapon gun;

	public void Update () {
		if (Input.GetButton("Fire1")) {
            print("pow");
            gun.Fire();

		}

	}
}
