/*
 * Captures a GameObject's tag, name, position, scale and z rotation in plain fields. This lets
 * SaveSystem write a level's objects to a file and read them back.
 */
using UnityEngine;

[System.Serializable]
public class ObjectData
{
    public string tagObj = string.Empty;
    public string NameObj = string.Empty;
    public float[] position;
    public float[] scal;
    public float retation;
    public ObjectData(GameObject obje)
    {

        tagObj = obje.tag;
        NameObj =obje.name;

        position = new float[3];
        position[0] = obje.transform.position.x;
        position[1] = obje.transform.position.y;
        position[2] = obje.transform.position.z;

        scal = new float[3];
        scal[0] = obje.transform.localScale.x;
        scal[1] = obje.transform.localScale.y;
        scal[2] = obje.transform.localScale.z;


        // Only the z angle is kept, so rotation around x and y is lost on saving.
        retation = obje.transform.rotation.eulerAngles.z;
    }
}
