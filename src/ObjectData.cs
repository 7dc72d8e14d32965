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
    public ObjectData(GameObject obj)
    {

        tagObj = obj.tag;
        NameObj =obj.name;

        position = new float[3];
        position[0] = obj.transform.position.x;
        position[1] = obj.transform.position.y;
        position[2] = obj.transform.position.z;

        scal = new float[3];
        scal[0] = obj.transform.localScale.x;
        scal[1] = obj.transform.localScale.y;
        scal[2] = obj.transform.localScale.z;


        // Only the z angle is kept, so rotation around x and y is lost on saving.
        retation = obj.transform.rotation.eulerAngles.z;
    }
}
