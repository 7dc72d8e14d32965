/*
 * Drives the level editor: placing prefabs, dragging them with the pointer, and editing the
 * selected object through sliders. Onclick places a copy at the camera under "EmptiLevel" with a
 * unique numeric name. Pointer presses select and move whichever collider lies under the pointer.
 * The selection is remembered only by name, so each slider handler looks it up again with
 * GameObject.Find. infoObject picks the slider panel by tag, and the save and clear buttons only
 * fill in and show a confirmation panel.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class gestionbutton : MonoBehaviour
{
    GameObject targobject;
    public GameObject cam, panelRetate, panelsize, panelHW, notification;
    public Slider slsize, slretate, slheight, slwidth;
    bool drag = true, changevalu;
    string nameofobject = string.Empty;
    float count;
    public void Onclick(GameObject gobj)
    {

        Vector3 pos = cam.transform.position;
        pos.z = -1;
        // Naming starts at the child count plus one and counts upward until no child has that
        // name; with children "1", "2" and "4", it starts at 4, finds it taken, and uses "5".
        count = GameObject.Find("EmptiLevel").transform.childCount + 1;
        while (GameObject.Find("EmptiLevel").transform.Find(count.ToString()) != null) count++;
        GameObject go = Instantiate(gobj, pos, Quaternion.identity);
        go.name = count.ToString();
        nameofobject = go.name;
        infoObject(go);
        go.transform.SetParent(GameObject.Find("EmptiLevel").transform);
        targobject = go;
        if (go.tag == "Dwall")
        {
            go.SetActive(true);
        }
        // A placed car has its rotation frozen, so physics cannot turn it while it sits in the
        // editor.
        if (go.tag == "car")
        {
            go.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        }

    }
    public void retateobject(float angle)
    {
        // infoObject sets changevalu to false before assigning slretate.value, so loading the
        // slider does not rotate the object unless Retatevaluchange turns it back on.
        if (changevalu)
        {
            GameObject go = GameObject.Find(nameofobject);
            go.transform.rotation = Quaternion.Euler(0, 0, angle);
        }

    }

    public void Retatevaluchange(bool changing)
    {
        changevalu = changing;
    }

    public void size(float scale)
    {
        GameObject go = GameObject.Find(nameofobject);
        // These scale handlers always set z scale to 0; the uniform handler gives x and y the same
        // value.
        go.transform.localScale = new Vector3(scale, scale, 0);
    }
    public void sizeheight(float height)
    {
        GameObject go = GameObject.Find(nameofobject);
        go.transform.localScale = new Vector3(go.transform.localScale.x, height, 0);
    }
    public void sizewidth(float width)
    {
        GameObject go = GameObject.Find(nameofobject);
        go.transform.localScale = new Vector3(width, go.transform.localScale.y, 0);
    }
    public void deleteobject()
    {
        GameObject go = GameObject.Find(nameofobject);
        Destroy(go);
        panelHW.SetActive(false);
        panelsize.SetActive(false);
        panelRetate.SetActive(false);
    }
    void Update()
    {
        // While the button is held outside UI, each frame reselects the collider under the pointer
        // and moves the selection there at z -1.
        if (Input.GetMouseButton(0))
        {
            if (!EventSystem.current.IsPointerOverGameObject())
            {
                detectobjectclick();
                if (targobject != null)
                {
                    Vector3 mousepos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    mousepos.z = -1f;
                    targobject.transform.position = mousepos;
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // On release, the dragged object's name is kept for the sliders and the drag reference
            // is dropped.
            if (!EventSystem.current.IsPointerOverGameObject())
            {
                if (targobject != null)
                {
                    drag = true;
                    nameofobject = targobject.name;
                    targobject = null;
                }
            }



        }
    }

    void detectobjectclick()
    {
        Collider2D col = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        // Dead zones, "Noclick", the end track and "begin" objects cannot be selected or dragged.
        if (col != null && col.tag != "deadZon" && col.tag != "Noclick" && col.tag != "Endtrack" && col.tag != "begin")
        {
            targobject = col.gameObject;
            nameofobject = targobject.name;
            infoObject(targobject);
        }
    }

    void infoObject(GameObject obj)
    {
        if (obj.tag == "wepan" || obj.tag == "block")
        {
            panelRetate.SetActive(true);
            panelHW.SetActive(true);
            panelsize.SetActive(false);
            changevalu = false;
            // Unity reports Euler z in the 0 to 360 range.
            slretate.value = Mathf.Abs(obj.transform.rotation.eulerAngles.z);
            slheight.value = obj.transform.localScale.y;
            slwidth.value = obj.transform.localScale.x;

        }
        else if (obj.tag == "Dwall")
        {
            panelHW.SetActive(false);
            panelsize.SetActive(false);
            panelRetate.SetActive(false);
        }
        else
        {
            panelRetate.SetActive(false);
            panelHW.SetActive(false);
            panelsize.SetActive(true);
            slsize.value = obj.transform.localScale.x;
        }
    }
    public void clearEmptylevel()
    {
        audiomanage.instance.PlaySound("click");
        shownotification("clear");
    }
    public void savelevel()
    {
        audiomanage.instance.PlaySound("click");
        shownotification("Save");
    }
    public void Home()
    {
        audiomanage.instance.PlaySound("click");
        StopAllCoroutines();
        GameObject.Find("fad").GetComponent<Animator>().SetTrigger("fadin");
    }

    void shownotification(string statut)
    {
        Text title = notification.transform.Find("title").GetComponent<Text>();
        Text msg = notification.transform.Find("Msg").GetComponent<Text>();
        GameObject cancel = notification.transform.Find("cancel").gameObject;
        GameObject yes = notification.transform.Find("yes").gameObject;
        // statut selects the texts; an unrecognised value shows the panel with whatever texts it
        // already had.
        if (statut == "Save")
        {
            title.text = "Save Level";
            msg.text = "Save and exit";
        }
        else if (statut == "clear")
        {
            title.text = "Warning";
            msg.text = "are you shor want delete all object";
        }
        else if (statut == "Exit")
        {
            title.text = "Exit";
            msg.text = "are you short you want Exit";
        }
        notification.SetActive(true);
    }
}
