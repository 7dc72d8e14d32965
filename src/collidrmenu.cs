/*
 * Spawns the blood prefab at this object's position once, on the first collision with anything not
 * tagged as a body part (leg1, leg2, arm1, arm2, head).
 */
using UnityEngine;

public class collidrmenu : MonoBehaviour
{
    public GameObject blood;
    bool donecolider;
    void OnCollisionEnter2D(Collision2D cl)
    {
        if (cl.gameObject.tag != "leg1" && cl.gameObject.tag != "leg2" && cl.gameObject.tag != "arm1" && cl.gameObject.tag != "head" && cl.gameObject.tag != "arm2" && !donecolider)
        {
            Instantiate(blood, transform.position, Quaternion.identity);
            donecolider = true;
        }
    }
}
