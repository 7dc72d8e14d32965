/*
 * Builds the saved-level list from the files that audiomanage cached, one button per file, with
 * play, modify and delete children wired by tag. Play and modify store the level name and mode in
 * PlayerPrefs for the next scene. Delete first opens a confirmation, and deletelevel then removes
 * the file, rescans the folder and rebuilds the list.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
public class loadlevels : MonoBehaviour
{
    public GameObject Bt;
    public Text txt;
    public GameObject panlGrid, Menudelete, Pncaractere, savedlevel;
    string Namelvl;
    public GameObject fad;
    void Start()
    {
        loadleveenregistrer();
    }
    private void loadleveenregistrer()
    {
        FileInfo[] info = audiomanage.instance.fl;
        foreach (FileInfo fl in info)
        {
            GameObject boutton = Instantiate(Bt, Bt.transform);
            boutton.transform.SetParent(transform);
            // Buttons are square at half the screen height; a 1080-pixel-high screen gives 540 per
            // side.
            boutton.GetComponent<LayoutElement>().minWidth = Screen.height / 2;
            boutton.GetComponent<LayoutElement>().minHeight = Screen.height / 2;
            // Drops the last five characters, so "castle.data" becomes "castle".
            string nameFi = fl.Name.Substring(0, fl.Name.Length - 5);
            boutton.GetComponentInChildren<Text>().text = nameFi;
            foreach (Transform child in boutton.transform)
            {
                if (child.gameObject.tag == "btplay")
                {
                    // nameFi and fl are fresh for each foreach iteration, so every listener
                    // captures its own file.
                    child.GetComponent<Button>().onClick.AddListener(() => getlevel(nameFi));
                }
                else if (child.gameObject.tag == "btmodifier")
                {
                    child.GetComponent<Button>().onClick.AddListener(() => mofilevel(nameFi));
                }
                else if (child.gameObject.tag == "btdelete")
                {
                    child.GetComponent<Button>().onClick.AddListener(() => deleteLevelMethode(fl.Name));
                }
            }
        }
        // The empty-list message shows only when no saved files were found.
        if (audiomanage.instance.fl.Length == 0) txt.enabled = true;
        else txt.enabled = false;
    }
    void cleargrid()
    {
        foreach (Transform child in panlGrid.transform)
        {
            Destroy(child.gameObject);
        }
    }
    public void getlevel(string name)
    {
        PlayerPrefs.SetString("LVLname", name);
        // "lvl_Load" marks playing a saved level; mofilevel uses "Mlvl_Load", which collisioncar
        // and destraction treat as editing.
        PlayerPrefs.SetString("LevelMode", "lvl_Load");
        Pncaractere.SetActive(true);
        savedlevel.SetActive(false);
    }
    public void mofilevel(string name)
    {
        fad.GetComponent<Animator>().SetTrigger("fadin");
        PlayerPrefs.SetString("LVLname", name);
        PlayerPrefs.SetString("LevelMode", "Mlvl_Load");
    }
    public void deletelevel()
    {
        foreach (FileInfo file in audiomanage.instance.fl)
        {
            // Compares the full file name, extension included, as stored by deleteLevelMethode.
            if (file.Name == Namelvl)
            {
                file.Delete();
            }
        }
        cleargrid();
        Menudelete.SetActive(false);
        DirectoryInfo info = new DirectoryInfo(Application.persistentDataPath);
        // The cached list in audiomanage is refreshed so the rebuilt buttons and later readers see
        // only files that still exist.
        audiomanage.instance.fl = info.GetFiles("*.data*");
        loadleveenregistrer();
    }
    public void cancel()
    {
        Menudelete.SetActive(false);
    }
    public void deleteLevelMethode(string name)
    {
        Namelvl = name;
        Menudelete.SetActive(true);
    }
    private void gridstep(float cellgrid, GameObject panelgrid)
    {

        float x1 = panelgrid.GetComponent<RectTransform>().rect.x;
        float y1 = panelgrid.GetComponent<RectTransform>().rect.y;
        float width = panelgrid.GetComponent<RectTransform>().rect.width;

        // Cells are counted three per row; above 4 rows the height is 150 per row plus 200 (15
        // cells give 5 rows and 950), at 3 or fewer it is 500, and in between it is left
        // unchanged.
        float rest = cellgrid / 3;
        RectTransform rectp = panelgrid.GetComponent<RectTransform>();
        if (rest > 4)
        {
            rectp.sizeDelta = new Vector2(width, (rest * 150f) + 200);
        }
        else if (rest <= 3)
        {
            rectp.sizeDelta = new Vector2(width, 500);
        }
    }

}
