/*
 * Plays the shared "bouncing" sound through audiomanage whenever this 2D body starts touching any
 * collider.
 */
using UnityEngine;

public class ballcollidersound : MonoBehaviour
{
    void OnCollisionEnter2D(Collision2D cl)
    {
        audiomanage.instance.PlaySound("bouncing");
    }
}
