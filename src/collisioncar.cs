/*
 * Decides the outcome of a run when the car's trigger touches something during play. Any object
 * other than dead zones, cars, the detection object, the player and body parts counts as a crash.
 * A crash spawns a one-second effect, ejects the player, shows the lose panel and stops the car. A
 * trigger tagged "Endtrack" marks a win instead and stops the car one second later. All results go
 * into ropeshoote's shared flags.
 */
using System.Collections;
using UnityEngine;

public class collisioncar : MonoBehaviour
{
    public GameObject pr, spriteren;
    void OnTriggerEnter2D(Collider2D cl)
    {
        // Trigger hits are ignored while editing ("levelEdi") and while a saved level is open for
        // modification ("Mlvl_Load").
        if (PlayerPrefs.GetString("LevelMode") != "levelEdi" && PlayerPrefs.GetString("LevelMode") != "Mlvl_Load")
        {
            if (!ropeshoote.instance.wining)
            {
                if (ropeshoote.instance.movecar)
                {
                    if (cl.gameObject.tag != "deadZon" && cl.gameObject.tag != "car" && cl.gameObject.name != "detectionObject" && cl.gameObject.tag != "leg1" && cl.gameObject.tag != "leg2" && cl.gameObject.tag != "arm1" && cl.gameObject.tag != "head" && cl.gameObject.tag != "player" && cl.gameObject.tag != "arm2")
                    {
                        if (cl.gameObject.tag != "Endtrack")
                        {
                            Vector3 pos = new Vector3(transform.position.x, transform.position.y, 0f);
                            GameObject ggg = Instantiate(pr, pos, Quaternion.identity);
                            Destroy(ggg, 1);
                            // jumpcar guards the lose sequence, so hitting several objects shows
                            // the lose panel only once.
                            if (!ropeshoote.instance.jumpcar)
                            {
                                spriteren.GetComponent<SpriteRenderer>().sprite = null;
                                ropeshoote.instance.player.SetActive(true);
                                ropeshoote.instance.jumpcar = true;
                                ropeshoote.instance.panelWinLose("lose");
                                ropeshoote.instance.stopfire = true;
                                ropeshoote.instance.dead = true;
                            }
                            ropeshoote.instance.movecar = false;
                        }
                        else if (cl.gameObject.tag == "Endtrack")
                        {
                            ropeshoote.instance.wining = true;
                            ropeshoote.instance.dead = true;
                            ropeshoote.instance.stopfire = true;
                            ropeshoote.instance.panelWinLose("win");
                            StartCoroutine(crosscomplete());

                        }
                        // A crash into a "Dwall" also records the wall's name, which destraction
                        // matches by name to break that wall.
                        if (cl.gameObject.tag == "Dwall")
                        {

                            ropeshoote.instance.explosewall = true;
                            ropeshoote.instance.wallname = cl.gameObject.name;


                        }
                    }
                }
            }
        }
    }
    IEnumerator crosscomplete()
    {
        yield return new WaitForSeconds(1f);
        ropeshoote.instance.movecar = false;
    }
}
