/*
 * Spins its object about Z every frame. A saw turns 3 degrees per frame at all times, and any
 * other object turns 20 degrees per frame only while the car moves outside the editor modes. A saw
 * also spawns a short-lived effect at whatever touches it.
 */
using UnityEngine;

public class retate : MonoBehaviour
{
    /// <summary>
    /// Accumulated angle in degrees. The negative steps turn the object clockwise.
    /// </summary>
    float z;
    public GameObject pr;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (this.tag != "saw")
        {
            if (PlayerPrefs.GetString("LevelMode") != "levelEdi" && PlayerPrefs.GetString("LevelMode") != "Mlvl_Load" && ropeshoote.instance.movecar)
            {
                z -= 20;
            }
        }
        else
        {
            z -= 3;
        }
        this.transform.rotation = Quaternion.Euler(0, 0, z);
    }
    void OnCollisionEnter2D(Collision2D cl)
    {
        if (this.tag == "saw")
        {
            Vector3 pos = new Vector3(cl.gameObject.transform.position.x, cl.gameObject.transform.position.y, -9);
            GameObject parts = Instantiate(pr, pos, Quaternion.identity);
            // The effect object is removed after 0.2 seconds.
            Destroy(parts, 0.2f);

        }
    }
}
