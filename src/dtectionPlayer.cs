/*
 * Collects each distinct object tagged "hangerpoint" or "Spingpoint" that enters this trigger into
 * obj, which is exposed through a static instance set in Start; nothing here removes entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class dtectionPlayer : MonoBehaviour
{
    public static dtectionPlayer instance { get; set; }
    public List<GameObject> obj = new List<GameObject>();
    void Start()
    {
        instance = this;
    }
    void OnTriggerEnter2D(Collider2D cl)
    {
        bool same = false;

        if (cl.gameObject.tag == "hangerpoint" || cl.gameObject.tag == "Spingpoint")
        {
            // A linear scan for duplicates, so the same point entering again is not added twice.
            foreach (GameObject go in obj)
            {
                if (cl.gameObject == go)
                {
                    same = true;
                }
            }

            if (!same)
            {
                obj.Add(cl.gameObject);
            }
        }
    }
}
