/*
 * Breaks a wall apart when ropeshoote reports a wall explosion whose name matches this object's
 * name, outside the editor modes. The wall's own renderer and box collider are turned off, and
 * every child is activated and renamed "partwall".
 */
using UnityEngine;

public class destraction : MonoBehaviour
{
    void Update()
    {
        if (PlayerPrefs.GetString("LevelMode") != "levelEdi" && PlayerPrefs.GetString("LevelMode") != "Mlvl_Load")
        {
            if (ropeshoote.instance.explosewall)
            {
                if (ropeshoote.instance.wallname == name)
                {
                    destract();
                    // Clearing the flag after a match lets only one wall react to each explosion.
                    ropeshoote.instance.explosewall = false;
                }

            }
        }
    }
    void destract()
    {
        gameObject.GetComponent<Renderer>().enabled = false;
        gameObject.GetComponent<BoxCollider2D>().enabled = false;
        foreach (Transform tr in transform)
        {
            tr.gameObject.SetActive(true);
            tr.gameObject.name = "partwall";
        }
    }
}
