/*
 * Handles each physics event of a ragdoll body part and of the player root, and drives the shared
 * game state held in ropeshoote.instance. When a limb touches scenery, its hinge breakForce is
 * lowered so impacts can tear it off, and the value is raised again when contact ends. A joint
 * break spawns effects, detaches the limb and may end the run. Triggers on the player object
 * handle reaching the end of the track or entering a changer zone.
 */
using UnityEngine;

public class lose : MonoBehaviour
{
    public GameObject pr;

    void OnCollisionEnter2D(Collision2D cl)
    {

        // Touching deadZon, begin or partwall counts as death only while the ball is inactive, no
        // rope is attached and the level is not won. This check runs for every tag, including the
        // player root.
        if (!ropeshoote.instance.ball.activeInHierarchy && ropeshoote.instance.rope == null && !ropeshoote.instance.wining)
        {
            if (cl.gameObject.tag == "deadZon" || cl.gameObject.tag == "begin" || cl.gameObject.name=="partwall")
            {
                ropeshoote.instance.stopfire = true;
                ropeshoote.instance.dontflowtarget = true;
                ropeshoote.instance.dead = true;

            }
        }
        // The player root and arm2 skip the joint and car logic below.
        if (this.tag != "player" && this.tag != "arm2")
        {
            if (
                cl.gameObject.tag != "leg1" &&
                cl.gameObject.tag != "leg2" &&
                cl.gameObject.tag != "arm1" &&
                cl.gameObject.tag != "head" &&
                cl.gameObject.tag != "player" &&
                cl.gameObject.tag != "arm2" &&
                cl.gameObject.tag != "car"
                )
            {

                // The flag suppresses further hit sounds while it is set. It is raised here before
                // the coroutine from ropeshoote is started on this component.
                if (!ropeshoote.instance.waitfornextcollider)
                {
                    audiomanage.instance.PlaySound("hit");
                    ropeshoote.instance.waitfornextcollider = true;
                    StartCoroutine(ropeshoote.instance.waitnextxollid());
                }
                // While touching scenery, the joint tears at 500 for the head and at 50 for other
                // limbs, so limbs come off far more easily than the head. OnCollisionExit2D
                // restores 100000 once contact ends.
                if (this.gameObject.tag == "head")
                {
                    this.gameObject.GetComponent<HingeJoint2D>().breakForce = 500.0f;
                }else{
                    this.gameObject.GetComponent<HingeJoint2D>().breakForce = 50.0f;
                }
            }
            // This runs after the block above. A saw passes that filter, so it first gets 50 or
            // 500 and is then overridden to 10.
            if (cl.gameObject.tag == "saw")
            {
                this.gameObject.GetComponent<HingeJoint2D>().breakForce = 10.0f;
            }
            // Landing on the car, unless jumpcar is set, skins it with the sprite whose name
            // matches the stored CaName. If no name matches, the sprite and Carsprite stay
            // unchanged, but the car still starts moving and the player is hidden.
            if (cl.gameObject.tag == "car" && !ropeshoote.instance.jumpcar)
            {
                foreach (Sprite sp in ropeshoote.instance.playersprite)
                {
                    if (PlayerPrefs.GetString("CaName") == sp.name)
                    {
                        cl.gameObject.transform.Find("spriterender").GetComponent<SpriteRenderer>().sprite = sp;
                        ropeshoote.instance.Carsprite=cl.gameObject.transform.Find("spriterender").GetComponent<SpriteRenderer>();
                        break;
                    }
                }
                cl.gameObject.transform.Find("sign").gameObject.SetActive(false);
                ropeshoote.instance.movecar = true;
                ropeshoote.instance.player.SetActive(false);
            }
        }
    }
    void OnCollisionExit2D(Collision2D cl)
    {
        if (this.tag != "player" && this.tag != "arm2")
        {
            // When any non-body contact ends, the car included, a very high threshold is restored,
            // so the low breakForce values last only while touching. The null check covers parts
            // without a hinge joint.
            if (
              cl.gameObject.tag != "leg1" &&
              cl.gameObject.tag != "leg2" &&
              cl.gameObject.tag != "arm1" &&
              cl.gameObject.tag != "head" &&
              cl.gameObject.tag != "player" &&
              cl.gameObject.tag != "arm2" && this.GetComponent<HingeJoint2D>() != null
              )
            {
                this.gameObject.GetComponent<HingeJoint2D>().breakForce = 100000.0f;
            }
        }
    }
    void OnJointBreak2D()
    {
        if (this.tag != "player" && this.tag != "arm2")
        {
            audiomanage.instance.PlaySound("blood");
            // Effects are placed at the part's position at depth -9. The particle object is
            // removed after one second, and the blood is parented to the player so it follows the
            // body.
            Vector3 pos = new Vector3(this.transform.position.x, this.transform.position.y, -9);
            GameObject parts = Instantiate(pr, pos, Quaternion.identity);
            GameObject blood = Instantiate(ropeshoote.instance.prblod, pos, Quaternion.identity);
            blood.transform.SetParent(ropeshoote.instance.player.transform);
            Destroy(parts, 1);
            // Destroying this component stops further events from the severed part. Destroy takes
            // effect after the frame, so the rest of this method still runs. Clearing the parent
            // lets the limb fall on its own.
            Destroy(GetComponent<lose>());
            this.transform.parent = null;
            // Removes only the first entry whose tag matches this part.
            for (var i = 0; i < ropeshoote.instance.objectpart.Count; i++)
            {
                if (ropeshoote.instance.objectpart[i].tag == this.tag)
                {
                    ropeshoote.instance.objectpart.RemoveAt(i);
                    break;
                }
            }

            // Slow motion at factor 1 starts only if none is running and the run has not ended.
            if (!ropeshoote.instance.slowdown && !ropeshoote.instance.dead)
            {
                ropeshoote.instance.doslowdown(1, false);
            }
            // Losing the head ends the run unless the level is already won.
            if (this.tag == "head" && !ropeshoote.instance.wining)
            {
                ropeshoote.instance.headdetroyed = true;
                ropeshoote.instance.dead = true;

            }
        }
    }

    void OnTriggerEnter2D(Collider2D cl)
    {
        // Only the player root reacts to triggers.
        if (tag == "player")
        {
            // Reaching Endtrack wins the level: the ball is hidden, firing stops, slow motion at
            // 0.2 starts if none is running, and any attached rope is weakened to breakForce 5 so
            // it snaps soon.
            if (cl.tag == "Endtrack")
            {
                audiomanage.instance.PlaySound("tada");
                ropeshoote.instance.wining = true;
                ropeshoote.instance.dead = true;
                ropeshoote.instance.enabledhangin();
                ropeshoote.instance.ball.SetActive(false);
                ropeshoote.instance.stopfire = true;
                if (!ropeshoote.instance.slowdown)
                {
                    ropeshoote.instance.doslowdown(0.2f, true);
                }
            ropeshoote.instance.stopfire = true;
            if (ropeshoote.instance.rope != null)
                {
                    ropeshoote.instance.rope.breakForce = 5.0f;

                }


            }
            // A changer zone switches from hanging back to the ball with its trail, stops firing,
            // and starts ropeshoote.waitsc with 2.5 seconds on this component.
            if (cl.tag == "changer")
            {
                ropeshoote.instance.Desabledhangin();
                ropeshoote.instance.ball.SetActive(true);
                ropeshoote.instance.ball.GetComponent<TrailRenderer>().enabled = true;
                ropeshoote.instance.stopfire = true;
                StartCoroutine(ropeshoote.instance.waitsc(2.5f));
            }
        }
    }
}
