/*
 * Saves and restores a custom level built under the EmptiLevel object. Saving turns each child
 * into an ObjectData and hands the list to SaveSystem; loading clears EmptiLevel, then for each
 * record clones the first LisObj prefab with the same tag and restores its position, scale, z
 * rotation, tag and name. Saving and clearing share one confirm dialog, and btyes picks the action
 * by its title text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class savingloadmangment : MonoBehaviour
{
    public List<GameObject> LisObj;
    public GameObject panelRetate;
    public GameObject panelsize;
    public GameObject panelHW;
    public GameObject notification;

    public GameObject fadin;

    List<ObjectData> allObjectLevel = new List<ObjectData>();

    private void SaveData()
    {
        allObjectLevel.Clear();
        foreach (Transform child in GameObject.Find("EmptiLevel").transform)
        {
            allObjectLevel.Add(new ObjectData(child.gameObject));
        }
        SaveSystem.SaveLevel(allObjectLevel);
        fadin.GetComponent<Animator>().SetTrigger("fadin");
    }

    void clearall()
    {
        foreach (Transform child in GameObject.Find("EmptiLevel").transform)
        {
            // The begin and end markers survive a clear; everything else under EmptiLevel is
            // removed.
            if (child.gameObject.tag != "begin" && child.gameObject.tag != "Endtrack")

                Destroy(child.gameObject);
        }
        panelHW.SetActive(false);
        panelsize.SetActive(false);
        panelRetate.SetActive(false);
        notification.SetActive(false);
    }
    public void cancel()
    {
        notification.SetActive(false);
    }
    public void btyes(Text title)
    {
        // The dialog's title decides the action; any other title does nothing.
        if(title.text == "Save Level" )
        {
            SaveData();
        }
        else if(title.text == "Warning")
        {
            clearall();
        }
    }

    public void loadData()
    {
        clearEmptylevel();

        List<ObjectData> objectDatalist = SaveSystem.LoadLevel();

        // Records whose tag matches no prefab in LisObj are skipped.
        foreach (ObjectData dat in objectDatalist)
        {
            foreach (GameObject prefab in LisObj) {
                if (dat.tagObj == prefab.tag)
                {
                    RecreateObject(prefab, dat);
                    break;
                }
            } 
           
        }
    }

    private void RecreateObject(GameObject prefab, ObjectData dat)
    {
        Vector3 position;
        position.x = dat.position[0];
        position.y = dat.position[1];
        position.z = dat.position[2];

        Vector3 scale;
        scale.x = dat.scal[0];
        scale.y = dat.scal[1];
        scale.z = dat.scal[2];

        Vector3 rotation = new Vector3(0, 0, dat.retation);

        GameObject clone = Instantiate(prefab, position, Quaternion.Euler(rotation));
        clone.transform.localScale = scale;
        clone.tag = dat.tagObj;
        clone.name = dat.NameObj;
        clone.transform.SetParent(GameObject.Find("EmptiLevel").transform);
        // Dwall clones are always activated after placement.
        if(clone.tag == "Dwall")
        {
            clone.SetActive(true);
        }
       
    }

    /// <summary>
    /// Unlike clearall, this also removes the begin and end markers, because saving stores every
    /// child and loading recreates them. Destroy takes effect at the end of the frame, so the old
    /// children still exist while the new clones are added.
    /// </summary>
    void clearEmptylevel()
    {
        foreach (Transform child in GameObject.Find("EmptiLevel").transform)
        {
            Destroy(child.gameObject);
        }
    }

}
