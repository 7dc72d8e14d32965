/*
 * Moves a bird sideways each frame and turns it around when it bumps into scenery. Touching any
 * body part kills both the bird and the player and shows the lose panel. Movement pauses in the
 * level editor modes and while ropeshoote's Timerst is nonzero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class movebird : MonoBehaviour
{
    /// <summary>
    /// Distance moved per frame. It is not scaled by frame time, so speed depends on frame rate.
    /// </summary>
    float speed = 0.2f;
    bool canturn = true;
    public GameObject pr;
    public GameObject prdeath;
    // Update is called once per frame
    void Update()
    {
        if (PlayerPrefs.GetString("LevelMode") != "levelEdi" && PlayerPrefs.GetString("LevelMode") != "Mlvl_Load" && ropeshoote.instance.Timerst == 0)
        {


            Vector3 pos = this.transform.position;
            // rotation.y is the quaternion component: 0 for the unturned bird, which moves left,
            // and ±1 after a 180 degree turn about Y, which moves right.
            if (this.transform.rotation.y == 0)
            {
                pos.x -= speed;
            }
            if (this.transform.rotation.y == -1 || this.transform.rotation.y == 1)
            {
                pos.x += speed;
            }
            this.transform.position = pos;
        }
    }
    void OnCollisionEnter2D(Collision2D cl)
    {
        if (
            cl.gameObject.tag != "leg1" &&
            cl.gameObject.tag != "leg2" &&
            cl.gameObject.tag != "arm1" &&
            cl.gameObject.tag != "head" &&
            cl.gameObject.tag != "player" &&
            cl.gameObject.tag != "arm2"
            )
        {
            // canturn blocks another flip for 0.5 seconds, so a contact that lasts or repeats does
            // not turn the bird straight back.
            if (canturn)
            {
                if (this.transform.rotation.y == 0)
                {
                    this.transform.rotation = Quaternion.Euler(0, 180, 0);
                }
                else
                {
                    this.transform.rotation = Quaternion.Euler(0, 0, 0);
                }
                canturn = false;
                StartCoroutine(justwait());
            }
        }
        else
        {
            // Effects spawn at depth 0, one at the bird and one at the player, before both objects
            // are destroyed.
            Vector3 pos = new Vector3(this.transform.position.x, this.transform.position.y, 0);
            Instantiate(pr, pos, Quaternion.identity);
            Vector3 pos1 = new Vector3(ropeshoote.instance.player.transform.position.x, ropeshoote.instance.player.transform.position.y, 0);
            Instantiate(prdeath, pos1, Quaternion.identity);
            Destroy(this.gameObject);
            Destroy(ropeshoote.instance.player);


            ropeshoote.instance.panelWinLose("lose");
            ropeshoote.instance.stopfire = true;
            ropeshoote.instance.dead = true;
        }

    }

    IEnumerator justwait()
    {
        yield return new WaitForSeconds(0.5f);
        canturn = true;
    }

}
