/*
 * Scrolls the level-editor camera sideways while the left or right UI button is held, at speed
 * units per second, keeping x within 0 to 1500 at height 20 and size 35.
 */
using UnityEngine;

public class cameraOnmodeLevelEditor : MonoBehaviour
{
    public float speed;
    Vector3 pos = new Vector3(0, 20, -10);
    float xpos;
    bool starMoveR, starMoveL;
    void Start()
    {
        GetComponent<Camera>().orthographicSize = 35;
    }
    public void OnPdownl()
    {
        starMoveL = true;
    }
    public void OnPdownR()
    {
        starMoveR = true;
    }
    public void OnPUpl()
    {
        starMoveL = false;
    }
    public void OnPUpR()
    {
        starMoveR = false;
    }
    void Update()
    {
        if (xpos >= 0 && xpos <= 1500)
        {
            if (starMoveR)
            {
                xpos += Time.deltaTime * speed;
            }
            else if (starMoveL)
            {
                xpos -= Time.deltaTime * speed;
            }
            // Clamping after each move keeps xpos inside the range checked above, so movement
            // continues on later frames.
            if (xpos < 0) xpos = 0;
            else if (xpos > 1500) xpos = 1500;
            pos.x = xpos;
            transform.position = pos;
        }
    }
}
