/*
 * Sets up the play scene from the LevelMode string that the menu stored in PlayerPrefs. The four
 * modes are the level editor, a saved custom level, a saved level reopened for editing, and a
 * numbered stage prefab. Start lowers the background music and calls loadLevel once. The public
 * methods are button handlers that reload the scene, start the home fade or toggle pause through
 * shared flags on the ropeshoote singleton. Reloading the scene reruns Start, so each retry
 * rebuilds the level from whatever PlayerPrefs hold.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class LevelMangment : MonoBehaviour
{
    //lvls
    public List<GameObject> ListLevel;
    public GameObject PanelEditor;
    public GameObject MainCam;
    public GameObject shooter;
    public GameObject Text;
    public GameObject objetdetector;
    public GameObject levelEdi;
    public GameObject emptylevel;
    public Transform begin;
    public Transform end;
    public GameObject walldestroy ;
    public GameObject PauseBt;
    public GameObject Menubt;
    public Text txbegin;
    public Text txtend;




    // Start is called before the first frame update
    void Start()
    {
        // Lowered rather than stopped, so the music keeps playing quietly during play; the menu's
        // Start sets it back to 0.5.
        Sound sound = audiomanage.instance.getsound("background");
        sound.source.volume = 0.01f;
        loadLevel(PlayerPrefs.GetString("LevelMode"));



    }


    /// <summary>
    /// Any string other than the three named modes, including the menu's "stage", falls to the last
    /// branch and loads a stage prefab.
    /// </summary>
    private void loadLevel(string lvl)
    {
        if (lvl == "levelEdi")
        {
            PanelEditor.SetActive(true);
            // The follow camera and the editor camera are swapped so only one drives MainCam while
            // editing.
            MainCam.GetComponent<cameraFolowing>().enabled = false;
            MainCam.GetComponent<cameraOnmodeLevelEditor>().enabled = true;
            shooter.SetActive(false);
            Text.SetActive(false);
            objetdetector.SetActive(false);
            // The end marker is placed sizeterain units to the right of begin, keeping its own y
            // and z. For example, begin.x 2 and a 50 M terrain give end.x 52.
            end.position = new Vector3((begin.position.x) + PlayerPrefs.GetFloat("sizeterain"), end.position.y, end.position.z);
            emptylevel.SetActive(true);
            PauseBt.SetActive(false);
            Menubt.SetActive(false);
        }
        else if (lvl == "lvl_Load")
        {
            // Loads the file named by the LVLname key; the same call is used again when a saved
            // level is reopened for editing.
            levelEdi.GetComponent<savingloadmangment>().loadData();
            PanelEditor.SetActive(false);            
            PauseBt.SetActive(true);
            Menubt.SetActive(true);
            txtend.text = "End";
            txbegin.text = "Begin";

        }
        else if (lvl == "Mlvl_Load")
        {
            PauseBt.SetActive(false);
            Menubt.SetActive(false);
            levelEdi.GetComponent<savingloadmangment>().loadData();
            PanelEditor.SetActive(true);
            MainCam.GetComponent<cameraFolowing>().enabled = false;
            MainCam.GetComponent<cameraOnmodeLevelEditor>().enabled = true;
            shooter.SetActive(false);
            Text.SetActive(false);
            objetdetector.SetActive(false);
            end.position = new Vector3((begin.position.x) + PlayerPrefs.GetFloat("sizeterain"), end.position.y, end.position.z);
            emptylevel.SetActive(true);

        }
        else
        {
            int n = PlayerPrefs.GetInt("Level");
            // n comes straight from PlayerPrefs and must be a valid index into ListLevel. The
            // prefab is spawned at its own stored position.
            Instantiate(ListLevel[n], ListLevel[n].transform.position, Quaternion.identity);
            PanelEditor.SetActive(false);
            emptylevel.SetActive(false);

            // Stage index 11 is the only one that turns on walldestroy.
            if (n == 11)
            {
                walldestroy.SetActive(true);

            }
            // Stage 0 keeps the pause and menu buttons hidden.
            if(n !=0)
            {
                PauseBt.SetActive(true) ;
                Menubt.SetActive(true);
            }



            txbegin.text = n.ToString();
            // The label shows the next stage number. Level 3 gives "3" at the begin marker and "4"
            // at the end marker.
            int next = n + 1;
            txtend.text = next.ToString();
        }
    }

    public void Retry()
    {
        audiomanage.instance.PlaySound("click");
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Reloads the same scene, so the stage shown is whichever Level value is stored at that
    /// moment.
    /// </summary>
    public void NextLevel()
    {
        audiomanage.instance.PlaySound("click");
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void home()
    {
        audiomanage.instance.PlaySound("click");
        StopAllCoroutines();
        // Only starts the fade animation; this method loads no scene itself.
        ropeshoote.instance.fadin.GetComponent<Animator>().SetTrigger("fadin");
       

    }
    public void pause()
    {
        audiomanage.instance.PlaySound("click");
        // Pauses only when not already paused and time is running; any other call resumes, so a
        // single button toggles both ways.
        if (ropeshoote.instance.pausedon == false && Time.timeScale != 0)
        {
            // A time scale of zero freezes physics and deltaTime-based motion, and stopfire also
            // blocks shooting input.
            Time.timeScale = 0;
            ropeshoote.instance.stopfire = true;
            ropeshoote.instance.TapTocon.GetComponent<Text>().text = "Pause";
            ropeshoote.instance.TapTocon.SetActive(true);
            ropeshoote.instance.pausedon = true;
        }
        else
        {
            Time.timeScale = 1;
            ropeshoote.instance.stopfire = false;
            ropeshoote.instance.pausedon = false;
            ropeshoote.instance.TapTocon.SetActive(false);
        }
    }

}
