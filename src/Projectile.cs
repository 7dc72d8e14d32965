/*
 * Moves a projectile forward along its local up axis each frame and casts a short ray ahead of it.
 * On any solid hit it explodes. If the collider carries one of the stick figure's body-part tags,
 * it also destroys the player and reports a loss through the ropeshoote singleton. The Invoke in
 * Start removes the projectile after lifeTime seconds if nothing was hit.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{

    public float speed;
    public float lifeTime;
    public float distance;
    public int damage;
    public LayerMask whatIsSolid;
    public GameObject destroyEffect;
    public GameObject explor;
    // Start is called before the first frame update
    void Start()
    {
        Invoke("DestroyProjectile", lifeTime);
    }

    // Update is called once per frame
    void Update()
    {
        // The ray reaches distance units ahead, so a hit is detected before the sprite overlaps
        // it, and only layers in whatIsSolid count.
        RaycastHit2D hitInfo = Physics2D.Raycast(transform.position, transform.up, distance, whatIsSolid);

        if (hitInfo.collider != null)
        {
            DestroyProjectile();
            if (hitInfo.collider.CompareTag("player") || hitInfo.collider.CompareTag("leg1") || hitInfo.collider.CompareTag("leg2") || hitInfo.collider.CompareTag("arm1") || hitInfo.collider.CompareTag("head") || hitInfo.collider.CompareTag("arm2"))
            {
              GameObject effect= Instantiate(destroyEffect, hitInfo.collider.transform.position, Quaternion.identity);
                Destroy(effect, 1);
                // Destroys the whole player object even if only an arm or leg was hit, then sets
                // the flags that stop further shooting.
                Destroy(ropeshoote.instance.player);
                ropeshoote.instance.panelWinLose("lose");
                ropeshoote.instance.stopfire = true;
                ropeshoote.instance.dead = true;

            }
        }

        transform.Translate(Vector2.up * speed * Time.deltaTime);

    }

    void DestroyProjectile()
    {
       GameObject explosion= Instantiate(explor, transform.position, Quaternion.identity);
        Destroy(explosion, 0.5f);
        Destroy(gameObject);
    }
}
