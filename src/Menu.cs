/*
 * Drives the main menu. Buttons show and hide panels. The choices that matter for play are written
 * to PlayerPrefs (LevelMode, Level, LVLname, CaName, sizeterain) for the game scene to read once a
 * fade animation is triggered. btLevelcliced records whether the player came from Play or from the
 * saved levels list, so Selectcaractere knows where to go next. Start restores the music state,
 * locks stage buttons beyond the unlocked count and sizes the level and character buttons to the
 * screen. Sound and the exit panel go through the audiomanage singleton.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Facebook.Unity;
using Facebook;
using System;
using System.IO;
using UnityEngine.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

public class Menu : MonoBehaviour
{
   public GameObject PanlLevel;
    public GameObject Panlinfolevel;
    public GameObject startpanel;
    public GameObject savedlevel;
    public GameObject Pncaractere;
    public GameObject plLevelresise;
    public GameObject plcaractereresise;
    public Text sizeter;
    public Text Title;
    public Text Amount;
    public Text Amount2;
    public Text notification;
    public Text nameL;
    public Text levelSavename;
    public GameObject butonRetur;
    public GameObject groupbutn;
    public GameObject bar;
    public Sprite lockimg;
    public GameObject player;
    public GameObject shoter;
    public GameObject fad;
    public Image musicimg;

    /// <summary>
    /// Holds "Level" after Play, "CLevel" after the saved levels list, and stays empty until either
    /// is pressed.
    /// </summary>
    string btLevelcliced = string.Empty;



    /// <summary>
    /// Shows the character panel first; picking a character then opens the stage list through
    /// Selectcaractere.
    /// </summary>
    public void ClikPlay()
    {
        audiomanage.instance.PlaySound("click");
        Pncaractere.SetActive(true);
        PanlLevel.SetActive(false);
        Pncaractere.GetComponent<Animator>().SetTrigger("side");
        Panlinfolevel.SetActive(false);
        
        butonRetur.SetActive(true);
        bar.SetActive(false);
        player.SetActive(false);
        shoter.SetActive(false);
        startpanel.SetActive(false);

        btLevelcliced = "Level";
    }

    public void ClikPrivacy()
    {
        audiomanage.instance.PlaySound("click");
        audiomanage.instance.showPrivacy = true;

    }

    /// <summary>
    /// Stores the "stage" mode and the chosen index, which LevelMangment.loadLevel reads to pick
    /// the prefab from its list.
    /// </summary>
    public void clikLevel(int levelint)
    {
        audiomanage.instance.PlaySound("click");
        fad.GetComponent<Animator>().SetTrigger("fadin");
        PlayerPrefs.SetString("LevelMode","stage");
        PlayerPrefs.SetInt("Level", levelint);
    }

    public void clikcreatelvl()
    {
        audiomanage.instance.PlaySound("click");
        butonRetur.SetActive(true);
        PanlLevel.SetActive(false);
        Panlinfolevel.SetActive(true);
        startpanel.SetActive(false);
        bar.SetActive(false);
    }
    // Start is called before the first frame update
    void Start()
    {
        // An empty or missing value counts as sound on; only the exact string "mute" keeps the
        // music off.
        if (PlayerPrefs.GetString("sound") == "mute")
        {
            musicimg.color =Color.grey;
        }
        else
        {
            musicimg.color = Color.white;
            Sound sound = audiomanage.instance.getsound("background");
            sound.source.volume = 0.5f;
            audiomanage.instance.PlaySound("background");
        }

        

        Amount.text = "+" + PlayerPrefs.GetInt("AmoutPlayer").ToString();
        Amount2.text = "+" + PlayerPrefs.GetInt("AmoutPlayer").ToString();
        startpanel.GetComponent<Animator>().SetTrigger("down");
        // Rewritten to 13 on every menu start, so the first 13 stage buttons are always unlocked
        // by locksystem below.
        PlayerPrefs.SetInt("Levelinlock", 13);
        // Must run after the unlock count is stored, because locksystem reads it back from
        // PlayerPrefs.
        responsive();
        locksystem();

    }



    /// <summary>
    /// Only shows the exit panels held by audiomanage; the application is not closed here.
    /// </summary>
    public void QuitGame()
    {
        audiomanage.instance.Menureturn.SetActive(true);
        audiomanage.instance.back.SetActive(true);
    }

    /// <summary>
    /// For example, 50 shows "50M" and later pushes the editor's end marker 50 units past the begin
    /// marker.
    /// </summary>
    public void sizterain(float siz)
    {

        sizeter.text = siz + "M";
        PlayerPrefs.SetFloat("sizeterain", siz);

    }

    /// <summary>
    /// Rejects an empty name or one that already matches a saved file. Otherwise it stores the name
    /// and the editor mode and starts the fade, leaving the error notice in place of the scene
    /// change.
    /// </summary>
    public void saveinfolevel()
    {
        audiomanage.instance.PlaySound("click");
        if (nameL.text != string.Empty)
        {

            bool exists = false;

            foreach (FileInfo f in audiomanage.instance.fl)
            {

                // Cuts the last five characters, the length of ".data". So "castle.data" is
                // compared as "castle", and the match is case-sensitive.
                if (f.Name.Substring(0, f.Name.Length - 5) == nameL.text)
                {
                    exists = true;

                }

            }

            if (exists == false)
            {
                fad.GetComponent<Animator>().SetTrigger("fadin");
                // The same key later builds the file path in SaveSystem, so the name becomes the
                // file name.
                PlayerPrefs.SetString("LVLname", nameL.text);
                PlayerPrefs.SetString("LevelMode", "levelEdi");


            }
            else
            {
                notification.enabled = true;
                notification.text = "Ready exict";
            }

        }
        else
        {
            notification.enabled = true;
            notification.text = "type a name";
        }





    }


    public void showlevelSaved()
    {
        audiomanage.instance.PlaySound("click");
        btLevelcliced = "CLevel";
        Pncaractere.SetActive(false);
        savedlevel.SetActive(true);
        startpanel.SetActive(false);
        Panlinfolevel.SetActive(false);
        PanlLevel.SetActive(false);
        butonRetur.SetActive(true);
        bar.SetActive(false);
        player.SetActive(false);
        shoter.SetActive(false);
        Title.enabled = false;
    }

    /// <summary>
    /// Only the y coordinate is taken from the argument; x and z stay where the label already is.
    /// </summary>
    public void moveTxt(Vector3 position)
    {
        Vector3 pos = levelSavename.transform.position;
        pos.y = position.y;
        levelSavename.transform.position = pos;

    }
    /// <summary>
    /// Hides the error notice as soon as the name field changes.
    /// </summary>
    public void valueEdit()
    {
        notification.enabled = false;
    }
    public void btretur()
    {
        audiomanage.instance.PlaySound("click");
        Pncaractere.SetActive(false);
        PanlLevel.SetActive(false);
        startpanel.SetActive(true);
        Panlinfolevel.SetActive(false);
        butonRetur.SetActive(false);
        savedlevel.SetActive(false);
        bar.SetActive(true);
        player.SetActive(true);
        shoter.SetActive(true);
        Title.enabled = true;
        startpanel.GetComponent<Animator>().SetTrigger("down");

    }
    /// <summary>
    /// The first loop enables buttons 0 to Levelinlock-1 and the second disables and reskins the
    /// rest. GetChild throws if groupbutn has fewer children than Levelinlock.
    /// </summary>
    void locksystem()
    {
        for (int i = 0; i < PlayerPrefs.GetInt("Levelinlock"); i++)
        {
            groupbutn.transform.GetChild(i).GetComponent<Button>().enabled = true;

        }

        for (int j = PlayerPrefs.GetInt("Levelinlock"); j < groupbutn.transform.childCount; j++)
        {
            groupbutn.transform.GetChild(j).GetComponent<Button>().enabled = false;
            groupbutn.transform.GetChild(j).GetComponent<Button>().image.sprite = lockimg;

        }

    }
    /// <summary>
    /// Uses integer division of the screen height. On a 1080-pixel-high screen every button gets a
    /// minimum of 540 by 540.
    /// </summary>
    void responsive()
    {
        foreach (Transform bt in plLevelresise.transform)
        {
            bt.GetComponent<LayoutElement>().minWidth = Screen.height / 2;
            bt.GetComponent<LayoutElement>().minHeight = Screen.height / 2;

        }
        foreach (Transform bt in plcaractereresise.transform)
        {
            bt.GetComponent<LayoutElement>().minWidth = Screen.height / 2;
            bt.GetComponent<LayoutElement>().minHeight = Screen.height / 2;

        }
    }
    
 /// <summary>
 /// The character name is always saved. What follows depends on which menu path set btLevelcliced,
 /// and an empty value does nothing more.
 /// </summary>
 public void Selectcaractere(string name)
    {
        audiomanage.instance.PlaySound("click");
        PlayerPrefs.SetString("CaName",name);
        if(btLevelcliced=="Level")
        {
            // With no unlocked stages, the player goes straight into stage 0 instead of seeing the
            // stage list.
            if (PlayerPrefs.GetInt("Levelinlock") != 0)
            {
                Pncaractere.SetActive(false);
                butonRetur.SetActive(true);
                PanlLevel.SetActive(true);
                Panlinfolevel.SetActive(false);
                startpanel.SetActive(false);
                bar.SetActive(false);
                savedlevel.SetActive(false);
                Title.enabled = false;
            }
            else
            {
                fad.GetComponent<Animator>().SetTrigger("fadin");
                PlayerPrefs.SetInt("Level", 0);
                PlayerPrefs.SetString("LevelMode","stage");
            }
        }
        else if (btLevelcliced == "CLevel")
        {
            // Saved-level mode starts the fade without writing LevelMode here, so the game scene
            // uses whatever mode is already stored.
            fad.GetComponent<Animator>().SetTrigger("fadin");

        }


    }

    IEnumerator waitanimaionfinish()
    {
        yield return new WaitForSeconds(0.5f);


    }
    public void btnrateus()
    {
        audiomanage.instance.PlaySound("click");
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.spider.stick");
    }
    public void btnprivacy()
    {
        audiomanage.instance.PlaySound("click");
        Application.OpenURL("https://privacy.example/2019/07/Privacy.html");
    }
    public void btsharst()
    {
        audiomanage.instance.PlaySound("click");
        // Opens the Facebook SDK share dialog with the store link, a title, a description and a
        // preview image.
        FB.ShareLink(new System.Uri("https://play.google.com/store/apps/details?id=com.spider.stick"),"Spider Stick","Oh my god this is the most funniest Game ever",
            new System.Uri("https://media.example/share-image.png"));
    }
    public void musicclick()
    {
        audiomanage.instance.PlaySound("click");
        // The "sound" key is the same one Start reads, so the choice persists across launches;
        // unmuting stores an empty string.
        if (PlayerPrefs.GetString("sound") != "mute")
        {
            audiomanage.instance.StopSound("background");
            PlayerPrefs.SetString("sound", "mute");
            musicimg.color = Color.grey;
        }
        else
        {
            PlayerPrefs.SetString("sound", string.Empty);
            audiomanage.instance.PlaySound("background");
            musicimg.color = Color.white;

        }

    }
}
