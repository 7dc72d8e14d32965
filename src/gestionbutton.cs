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
    float cnt;
    public void Onclick(GameObject gobj)
    {

        Vector3 pos = cam.transform.position;
        pos.z = -1;
        cnt = GameObject.Find("EmptiLevel").transform.childCount + 1;
        while (GameObject.Find("EmptiLevel").transform.Find(cnt.ToString()) != null) cnt++;
        GameObject go = Instantiate(gobj, pos, Quaternion.identity);
        go.name = cnt.ToString();
        nameofobject = go.name;
        infoObject(go);
        go.transform.SetParent(GameObject.Find("EmptiLevel").transform);
        targobject = go;
        if (go.tag == "Dwall")
        {
            go.SetActive(true);
        }
        if (go.tag == "car")
        {
            go.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        }

    }
    public void retateobject(float Rt)
    {
        if (changevalu)
        {
            GameObject go = GameObject.Find(nameofobject);
            go.transform.rotation = Quaternion.Euler(0, 0, Rt);
        }

    }

    public void Retatevaluchange(bool Rt)
    {
        changevalu = Rt;
    }

    public void size(float Sz)
    {
        GameObject go = GameObject.Find(nameofobject);
        go.transform.localScale = new Vector3(Sz, Sz, 0);
    }
    public void sizeheight(float Sh)
    {
        GameObject go = GameObject.Find(nameofobject);
        go.transform.localScale = new Vector3(go.transform.localScale.x, Sh, 0);
    }
    public void sizewidth(float Sw)
    {
        GameObject go = GameObject.Find(nameofobject);
        go.transform.localScale = new Vector3(Sw, go.transform.localScale.y, 0);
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
        if (Input.GetMouseButton(0))
        {
            if (!EventSystem.current.IsPointerOverGameObject())
            {
                detectobjectclick();
                if (targobject != null)
                {
                    Vector3 Mousepos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    Mousepos.z = -1f;
                    targobject.transform.position = Mousepos;
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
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
        if (col != null && col.tag != "deadZon" && col.tag != "Noclick" && col.tag != "Endtrack" && col.tag != "begin")
        {
            targobject = col.gameObject;
            nameofobject = targobject.name;
            infoObject(targobject);
        }
    }

    void infoObject(GameObject gsaw)
    {
        if (gsaw.tag == "wepan" || gsaw.tag == "block")
        {
            panelRetate.SetActive(true);
            panelHW.SetActive(true);
            panelsize.SetActive(false);
            changevalu = false;
            slretate.value = Mathf.Abs(gsaw.transform.rotation.eulerAngles.z);
            slheight.value = gsaw.transform.localScale.y;
            slwidth.value = gsaw.transform.localScale.x;

        }
        else if (gsaw.tag == "Dwall")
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
            slsize.value = gsaw.transform.localScale.x;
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
