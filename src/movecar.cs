/*
 * Once ropeshoote.movecar is set, pushes the car one unit right per frame and, unless jumpcar is
 * set, carries the player along 5 units above it.
 */
using UnityEngine;

public class movecar : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        if (PlayerPrefs.GetString("LevelMode") != "levelEdi" && PlayerPrefs.GetString("LevelMode") != "Mlvl_Load" && ropeshoote.instance.movecar)
        {
            Vector3 pos = this.transform.position;
            pos.x++;
            this.transform.position = pos;
            if (!ropeshoote.instance.jumpcar)
            {
                Vector3 pos1 = new Vector3(this.transform.position.x, this.transform.position.y+5, this.transform.position.z);
                ropeshoote.instance.player.transform.position = pos1;
            }
        }
    }
}
