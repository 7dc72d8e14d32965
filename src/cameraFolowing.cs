/*
 * Follows the player from ropeshoote with a smoothed 2D camera, zooming out while the player is
 * off-screen or high and zooming back in once it comes down. It shares state with ropeshoote
 * through the throwing mode ("zomUp" or "ZomIn") and the stopzominin and slowdown flags.
 * LateUpdate handles normal following and zooming, while Update takes over during slowdown by
 * snapping onto the player and zooming in.
 */
using UnityEngine;

public class cameraFolowing : MonoBehaviour
{
    Transform target;
    public Vector3 offest;
    public Transform detectobjet, dedzon;
    Vector3 pos;
    /// <summary>
    /// Horizontal lead added to the player's x; it is set to 0 while a zoom step runs and restored
    /// to 10 afterwards.
    /// </summary>
    float folownormal = 10;
    void Start()
    {
        target = ropeshoote.instance.player.transform;
    }

    void LateUpdate()
    {
        if (target != null)
        {
            Vector3 screenpos = GetComponent<Camera>().WorldToViewportPoint(target.position);
            // Viewport x and y run from 0 to 1 across the screen, and z > 0 means in front of the
            // camera; anything else counts as off-screen.
            bool onscreen = screenpos.z > 0 && screenpos.x > 0 && screenpos.x < 1 && screenpos.y > 0 && screenpos.y < 1;
            // Leaving the view switches to zoom-out mode unless a zoom step is already in
            // progress.
            if (!onscreen && !ropeshoote.instance.stopzominin)
            {
                ropeshoote.instance.throwing = "zomUp";
            }
            if (!ropeshoote.instance.slowdown)
            {
                pos = new Vector3(transform.position.x, transform.position.y);

                if (ropeshoote.instance.throwing == "zomUp")
                {
                    // A zoom-out step grows the orthographic size by 0.5 per frame up to 35; from
                    // 25 that takes 20 frames, after which stopzominin is cleared and the lead is
                    // restored.
                    if (GetComponent<Camera>().orthographicSize <= 35 && ropeshoote.instance.stopzominin)
                    {
                        folownormal = 0;

                        if (target.position.y > 10)
                        {
                            pos.y = target.position.y;

                        }
                        GetComponent<Camera>().orthographicSize += .5f;
                        if (GetComponent<Camera>().orthographicSize >= 35)
                        {
                            ropeshoote.instance.stopzominin = false;
                            folownormal = 10;

                        }
                    }
                }
                else if (GetComponent<Camera>().orthographicSize <= 25 && ropeshoote.instance.stopzominin)
                {
                    folownormal = 0;
                    GetComponent<Camera>().orthographicSize += .5f;
                    if (GetComponent<Camera>().orthographicSize >= 25)
                    {
                        ropeshoote.instance.stopzominin = false;
                        pos.y = 0;
                        folownormal = 10;
                    }
                }
                // Once the step ends, the camera tracks the player's height while it is above 10,
                // and below that switches to zoom-in mode, recentred at y 0.
                if (ropeshoote.instance.throwing == "zomUp" && ropeshoote.instance.stopzominin == false)
                {
                    if (target.position.y > 10)
                    {
                        pos.y = target.position.y;
                    }
                    else
                    {
                        ropeshoote.instance.throwing = "ZomIn";
                    }
                }
                else if (ropeshoote.instance.throwing == "ZomIn")
                {
                    pos.y = 0;
                }
                // Zoom-out keeps widening while the size is above 24 and at most 35; zoom-in
                // shrinks it by 0.5 per frame, so from 25 it ends at 24.5.
                if (ropeshoote.instance.throwing == "zomUp" && GetComponent<Camera>().orthographicSize <= 35 && GetComponent<Camera>().orthographicSize > 24)
                {
                    GetComponent<Camera>().orthographicSize += .5f;
                }
                else if (ropeshoote.instance.throwing == "ZomIn" && GetComponent<Camera>().orthographicSize >= 25)
                {
                    GetComponent<Camera>().orthographicSize -= .5f;
                }
                // While a rope exists the camera stays level at y 0 whatever the mode.
                if (ropeshoote.instance.rope != null)
                {
                    pos.y = 0;
                }
                pos.x = target.position.x + folownormal;
                Vector3 desirpos = pos + offest;
                // smothspeed is the Lerp fraction per frame; for example, 0.1 closes 10% of the
                // remaining distance each frame.
                Vector3 smoth = Vector3.Lerp(transform.position, desirpos, ropeshoote.instance.smothspeed);
                transform.position = smoth;
            }
        }
    }
    void Update()
    {
        if (target != null)
        {
            // During slowdown the camera sits on the player at z -10, and the size shrinks by 1
            // per frame until it drops below 5.
            if (ropeshoote.instance.slowdown)
            {
                Vector3 pos = new Vector3(target.position.x, target.position.y, -10);
                transform.position = pos;
                if (GetComponent<Camera>().orthographicSize >= 5)
                {
                    GetComponent<Camera>().orthographicSize -= 1;
                }
            }
        }
    }
}
