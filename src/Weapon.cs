/*
 * Fires projectiles from shotPoint at random moments, with a cooldown between shots. Each shot
 * spawns a muzzle effect and a projectile rotated like the weapon, destroyed after one and two
 * seconds.
 */
using UnityEngine;

public class Weapon : MonoBehaviour
{
    public float offset;

    public GameObject projectile;
    public GameObject shotEffect;
    public Transform shotPoint;

    private float timeBtwShots;
    public float startTimeBtwShots;

    // Update is called once per frame
    void Update()
    {

        if (timeBtwShots <= 0)
        {

            // With int arguments Range returns 0 to 24, so once the cooldown ends each frame has a
            // 1 in 25 chance to fire.
            int roll = Random.Range(0, 25);
            if (roll == 1)
            {
                GameObject shot = Instantiate(shotEffect, shotPoint.position, Quaternion.identity);
              GameObject pr=  Instantiate(projectile, shotPoint.position, transform.rotation);
                Destroy(shot, 1f);
                Destroy(pr, 2f);

                // The cooldown restarts only after a shot; while it is zero or below, a roll
                // happens every frame.
                timeBtwShots = startTimeBtwShots;
            }

        }
        else
        {
            timeBtwShots -= Time.deltaTime;

        }





    }
}
