/*
 * Drives a level's play loop: it spawns the chosen character, counts down, then each frame picks
 * the nearest anchor ahead of the player, marks it when in reach, and on a press attaches a
 * SpringJoint2D to it that is drawn as a line and loosened on release. The static instance is set
 * first in Start.
 * A win or a loss ends in panelWinLose, which updates level progress, counts losses for ads and
 * adds coins from the distance tracked by Getdistance. Flags such as dead, wining and headdetroyed
 * are only read here, so they must be set from outside.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class ropeshoote : MonoBehaviour
{
    /// <summary>
    /// Assigned first in Start.
    /// </summary>
    public static ropeshoote instance { get; set; }
    /// <summary>
    /// The spawned character clone from Caracteremanage; its children become objectpart.
    /// </summary>
    [HideInInspector]
    public GameObject player;
    /// <summary>
    /// The clone's arm2 child, which holds the joint for every anchor tag except Spingpoint.
    /// </summary>
    [HideInInspector]
    GameObject ropearm;
    /// <summary>
    /// The clone's ball child: shown with its trail during the countdown and after a Spingpoint
    /// launch, hidden while the body parts hang.
    /// </summary>
    [HideInInspector]
    public GameObject ball;
    public float smothspeed = 1;
    public GameObject imgholder;

    public Image imgfill;

    /// <summary>
    /// The one active joint; fire removes the previous joint before storing a new one, and
    /// LateUpdate draws it while it is non-null.
    /// </summary>
    [HideInInspector]
    public SpringJoint2D rope;
    int ropframecount = 0;

    public int maxropframe;

    public LineRenderer lnR;
    /// <summary>
    /// World position of the chosen target, written by distance and used as the joint's connected
    /// anchor.
    /// </summary>
    [HideInInspector]
    public Vector3 newpos;
    /// <summary>
    /// Nearest anchor ahead of the player, recomputed every frame and cleared after a successful
    /// fire.
    /// </summary>
    GameObject objtarget;

    [HideInInspector]
    public bool headdetroyed;
        
    /// <summary>
    /// Object the drawn line starts from: the player for Spingpoint targets, otherwise the arm.
    /// </summary>
    GameObject roppos;
    [HideInInspector]
    public bool stopfire;
    [HideInInspector]
    public bool slowdown;
    [HideInInspector]
    public bool stopzominin;
    [HideInInspector]
    public string throwing = "ZomIn";

    /// <summary>
    /// Time scale set by doslowdown; Update ramps it back to 1 over slowdownlenght seconds of
    /// unscaled time.
    /// </summary>
    float slowdownfactor = 0.05f;
    float slowdownlenght = 1;

    /// <summary>
    /// Tag of the last target fired at, read on release by addforce to pick the release behaviour.
    /// </summary>
    string objecttag = string.Empty;
    [HideInInspector]
    public List<GameObject> objectpart;

    public List<GameObject> ListPlayer;
    public List<Sprite> playersprite;

    public GameObject timetext;
    /// <summary>
    /// Countdown value; TimerStart lowers it every 0.8 s, and 0 means play has started, which also
    /// gates the release sounds.
    /// </summary>
    [HideInInspector]
    public float Timerst = 5;
    [HideInInspector]
    public bool dontflowtarget;
    [HideInInspector]
    public bool movecar;
    [HideInInspector]
    public bool jumpcar;
    [HideInInspector]
    public bool explosewall;
    [HideInInspector]
    public bool wining;
    [HideInInspector]
    public bool dead;
    [HideInInspector]
    public string wallname;
    [HideInInspector]
    public bool waitfornextcollider;

    public GameObject panelwin;
    public GameObject  TapTocon ;
    public GameObject pnlholdebutton;
    /// <summary>
    /// Tutorial state: true once the player has pressed during the hold prompt.
    /// </summary>
    bool holddon;
    public GameObject lvl;
    public bool pausedon;
    /// <summary>
    /// Set on any release while time runs, which stops waitscond from pausing the tutorial again.
    /// </summary>
    bool stopcnt;
    public GameObject cercal;

    public Transform startpos;

    /// <summary>
    /// Player x minus the level's start marker, refreshed by Getdistance and turned into coins by
    /// panelWinLose.
    /// </summary>
    float distancecrossed = 0;
    /// <summary>
    /// Keeps detectlose from opening the lose panel more than once.
    /// </summary>
    bool panelshowed = false;

    public GameObject prblod;
    public GameObject prdeth;
    public GameObject prwin;
    public GameObject blast;
    public GameObject fadin;
    public GameObject sky;
    public Texture winSp;
    /// <summary>
    /// Set once the win sequence starts, so the slowdown block in Update runs it only once.
    /// </summary>
    bool freeze;
    public SpriteRenderer Carsprite;
    private void Start()
    {
        
        instance = this;
        /////////////////////////////////////////create player///////////////////////////////////////////////////
        Caracteremanage();
        ///////////////////////////////////////////////////////////////////////////////////////////////////////
        Desabledhangin();
        ball.SetActive(true);
        ball.GetComponent<TrailRenderer>().enabled = true;
        // The countdown ends by restoring the hanging form and, outside the tutorial, enabling
        // fire.
        StartCoroutine(TimerStart());

        // Firing stays off until the countdown reaches zero.
        stopfire = true;

        /////////////////////////////////////////////////////////////////// detection level Name    

        if (PlayerPrefs.GetString("LevelMode") != "levelEdi" && PlayerPrefs.GetString("LevelMode") != "Mlvl_Load")
        {
            // Only the editor modes levelEdi and Mlvl_Load skip the label and countdown text; a
            // loaded level shows its saved name, and level 0 is labelled Tutorial.
            if (PlayerPrefs.GetString("LevelMode") == "lvl_Load")
            {
                lvl.GetComponent<Text>().text = PlayerPrefs.GetString("LVLname");
                lvl.SetActive(true);

            }
            else
            {
                if (PlayerPrefs.GetInt("Level") == 0)
                {
                    lvl.GetComponent<Text>().text = "Tutorial";
                    lvl.SetActive(true);
                }
                else
                {
                    lvl.GetComponent<Text>().text = "Level" + PlayerPrefs.GetInt("Level");
                    lvl.SetActive(true);
                }
            }
                timetext.SetActive(true);
        }
        else
        {
            lvl.SetActive(false);
        }
        
        
            
      

        ///////////////////////////////////////////////////////////////////////////////////

    }

    private void Update()
    {
        // These per-frame steps run before input, so fire uses the target picked this frame.
        detectlose();
        distance();
        Getdistance();
        if (Input.GetMouseButtonDown(0))
        {
            // Presses on UI elements are ignored so buttons don't fire the rope.
            if (!EventSystem.current.IsPointerOverGameObject())
            {
                if (!stopfire)
                {
                    fire();
                }
                /////////////////////////////holder first level/////////
                if (Time.timeScale == 0 && PlayerPrefs.GetInt("Level") ==0 && holddon == false && PlayerPrefs.GetString("LevelMode")== "stage")
                {
                    // Tutorial press while paused at the hold prompt: resume, and half a second
                    // later pause again to show the release prompt if a rope is attached.
                    holddon = true;
                    pnlholdebutton.SetActive(false);

                    StartCoroutine(waitscond(true, 0.5f));
                    Time.timeScale = 1;
                }
                /////////////////////////
            }

        }
        
       

        else if (Input.GetMouseButtonUp(0))
        {
            if (!EventSystem.current.IsPointerOverGameObject())
            {
                // Releasing loosens the current joint; see addforce.
                if (rope != null)
                {
                    addforce();
                }

                // A release while paused only resumes the tutorial after the hold step; a release
                // during play sets stopcnt so no later tutorial pause happens.
                if (Time.timeScale == 0 )
                {
                    if (PlayerPrefs.GetInt("Level") == 0 && holddon == true && PlayerPrefs.GetString("LevelMode") == "stage")
                    {
                        Time.timeScale = 1;
                        pnlholdebutton.SetActive(false);
                    }
                }
                else
                {
                    stopcnt= true;
                }

                
            }
        }

        // Ramp back from the slowdown: with slowdownlenght 1 at 60 frames per second each frame
        // adds about 0.0167, so from 0.05 it takes about 57 frames (0.95 s) to reach 1.
        if(slowdown && !freeze)
        {
            Time.timeScale += (1f / slowdownlenght) * Time.unscaledDeltaTime;
            Time.timeScale = Mathf.Clamp(Time.timeScale, 0f, 1f);
            if (Time.timeScale == 1)
            {
                 
                slowdown = false;
                Time.fixedDeltaTime = 0.02f;
                // A lost head keeps firing disabled and drops any joint.
                if (!headdetroyed)
                {
                    stopfire = false;
                }
                else
                    
                {
                    if (rope != null)
                    {
                        Destroy(rope);
                    }
                }

                // On a win the body and its jointed parts are frozen in place; children tagged
                // acseoire are left alone and particale children are removed.
                if (wining)
                {
                    player.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;

                    foreach (Transform ct in player.transform)
                    {
                        if(ct.gameObject.tag != "acseoire")
                        {
                            if (ct.tag != "particale")
                            {
                                ct.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
                            }
                            else
                                Destroy(ct.gameObject);
                        }
                        
                    }

                    // The win effect sits 2 units in front of the camera and is parented to it so
                    // it follows the view.
                    Vector3 posef = Camera.main.transform.position;
                    posef.z += 2;
                    GameObject wineffect = Instantiate(prwin, posef, Quaternion.identity);
                    wineffect.transform.SetParent(Camera.main.transform);
                    StartCoroutine(waitpanel());
                    // freeze stops this block from running again while slowdown stays true, so the
                    // win sequence starts only once.
                    freeze = true;
                    slowdown = true;
                }

            }
        }

    }

    private void LateUpdate()
    {
        // Drawn after the frame's movement, from the rope's start object to the world point it is
        // anchored to.
        if (rope != null)
        {
            lnR.enabled = true;
            lnR.SetVertexCount(2);

            lnR.SetPosition(0, roppos.transform.position);
            lnR.SetPosition(1, rope.connectedAnchor);
        }
        else
        {
            lnR.enabled = false;

        }
    }
    

    void FixedUpdate()
    {
        if (rope != null)
        {
            ropframecount += 1;
            if (ropframecount > maxropframe)
            {
                DestroyImmediate(rope);
                ropframecount = 0;
            }
        }

    }

    /// <summary>
    /// Attaches a spring joint to the current target if it is within 35 units horizontally and the
    /// player is no more than 10 units above it; distance uses the same limits to decide whether
    /// the marker is shown.
    /// </summary>
    void fire()
    {
        if (objtarget != null)
        {
            float distX = objtarget.transform.position.x - player.transform.position.x;

            if (Mathf.Abs(distX) <= 35)
            {
                if (player.transform.position.y - objtarget.transform.position.y <= 10)
                {

                
                objecttag = objtarget.tag;

                // Leaving the car: the player is shown, jumpcar is raised and the car sprite
                // cleared.
                if (movecar)
                {
                    player.SetActive(true);
                    jumpcar = true;
                    Carsprite.sprite = null;
                }

                audiomanage.instance.PlaySound("Swing");
                SpringJoint2D newrope;
                    // Spingpoint joints hang from the player body itself; other anchors hang from
                    // the arm.
                    if (objtarget.tag == "Spingpoint")
                    {
                        newrope = player.AddComponent<SpringJoint2D>();
                        roppos = player;
                    }
                        
                    else
                    {
                        newrope = ropearm.AddComponent<SpringJoint2D>();
                        roppos = ropearm;
                    }


                // A fixed 1.5 unit rest length rather than the current distance, so the spring
                // pulls the swinger toward the anchor.
                newrope.enableCollision = false;

                newrope.autoConfigureDistance = false;
                newrope.connectedAnchor = newpos;

                newrope.enabled = true;
                newrope.distance = 1.5f;

                // Only one joint exists at a time; the old one is removed at once so it can't act
                // alongside the new one.
                DestroyImmediate(rope);

                rope = newrope;

                ropframecount = 0;
                if (throwing == "zomUp")
                {
                    throwing = "ZomIn";
                }

                    // A Spingpoint switches to the ball form and gives a push of 100 along the
                    // player's negative right axis.
                    if (objtarget.tag == "Spingpoint")
                    {
                        Desabledhangin();
                        ball.SetActive(true);
                        ball.GetComponent<TrailRenderer>().enabled = true;
                        Rigidbody2D rt = player.GetComponent<Rigidbody2D>();
                        rt.AddForce(-player.transform.right * 100f); 
                    }

                // Cleared so another fire needs distance to pick a target again.
                objtarget = null;
                }

            }
        }
    }

    /// <summary>
    /// Picks the nearest anchor ahead of the player from dtectionPlayer.instance.obj and places the
    /// marker cercal on it. Example: with the player at x 10 and anchors at x 5, 20 and 30, x 5 is
    /// behind and skipped, distances 10 and 20 are kept, and the anchor at x 20 wins; ties go to
    /// the first in the list.
    /// </summary>
    void distance()
    {
        if (player != null)
        {
            objtarget = null;

            List<GameObject> anchors = dtectionPlayer.instance.obj;
            List<float> distances = new List<float>();
            foreach (GameObject obj in anchors)
            {
                if (obj.transform.position.x > player.transform.position.x)
                {
                    float distX = obj.transform.position.x - player.transform.position.x;
                    distances.Add(distX);
                }
                   
            }


            // Only anchors ahead can match, since every kept distance is positive.
            foreach (GameObject obj in anchors)
            {
                float distX = obj.transform.position.x - player.transform.position.x;
                if (distances.Count >0 &&  distX == distances.Min())
                {
                    newpos = obj.transform.position;
                    objtarget = obj;
                    break;
                }
            }

            // The marker is scaled to a third of the anchor and shown only when no rope is
            // attached and the anchor is in firing reach; otherwise it is parked off screen.
            if(objtarget != null)
            {
                if (rope == null)
                {
                    if (objtarget.transform.position.x - player.transform.position.x <= 35)
                    {
                        if (player.transform.position.y - objtarget.transform.position.y <= 10)
                        {
                            cercal.transform.position = objtarget.transform.position;
                            cercal.transform.localScale = objtarget.transform.localScale / 3;
                        }
                        else
                            cercal.transform.position = new Vector3(-100, 100, 0);
                    }
                    else
                        cercal.transform.position = new Vector3(-100, 100, 0);
                }
                else
                    cercal.transform.position = new Vector3(-100, 100, 0);
            }
            else
            cercal.transform.position = new Vector3(-100, -100, 0);
        }

    }

    /// <summary>
    /// Switches to ball form: hides every child of the character, the ball included, and the body
    /// renderer, and locks the body upright.
    /// </summary>
    public void Desabledhangin()
    {
        foreach(GameObject obj in objectpart)
        {
            obj.SetActive(false);
        }
        player.GetComponent<Renderer>().enabled = false;
        player.transform.rotation = Quaternion.Euler(0, 0, 0);
        player.GetComponent<Rigidbody2D>().freezeRotation = true;
    }
    /// <summary>
    /// Back to hanging form with parts shown and rotation free; the ball is not touched, so callers
    /// hide it themselves.
    /// </summary>
    public void enabledhangin()
    {
        foreach (GameObject obj in objectpart)
        {
            obj.SetActive(true);
        }
        player.GetComponent<Renderer>().enabled = true;
        player.GetComponent<Rigidbody2D>().freezeRotation = false;
    }

    /// <summary>
    /// After f seconds of scaled time, returns from ball form to hanging form and allows firing
    /// again.
    /// </summary>
    public IEnumerator waitsc(float f)
    {
        yield return new WaitForSeconds(f);
        enabledhangin();
        ball.SetActive(false);
        stopfire = false;
        ball.GetComponent<TrailRenderer>().enabled = false;
    }

    /// <summary>
    /// Called on release. Neither branch removes the joint directly; a breakForce of 5 lets physics
    /// break it once its reaction force exceeds 5. Other tags get no release handling.
    /// </summary>
    void addforce()
    {
        Rigidbody2D rt = player.GetComponent<Rigidbody2D>();

        if (objecttag == "Spingpoint")
        {
            // Sounds play only while alive and after the countdown.
            if(!dead && Timerst ==0)
                audiomanage.instance.PlaySound("longthrow");

            rope.breakForce = 5;
            smothspeed = 1;
            // Firing stays off for the one second until waitsc restores the hanging form.
            StartCoroutine(waitsc(1f));
            stopfire = true;
        }
         
        else if(objecttag == "hangerpoint")
        {
            if (!dead && Timerst == 0)
                audiomanage.instance.PlaySound("leaveweb");
            rope.breakForce = 5;
            // Drag 5 for half a second damps the swing, then dragback returns it to 0.
            rt.drag = 5;
            StartCoroutine(dragback(rt));
        }
    }


    /// <summary>
    /// Drops time to 0.05 and shrinks the physics step to match (0.05 × 0.2 = 0.01 s); Update then
    /// ramps time back over entrack seconds and then restores the 0.02 s step; firing stays
    /// blocked until then.
    /// </summary>
    public void doslowdown(float entrack , bool keepzom)
    {
        Time.timeScale = slowdownfactor;
        Time.fixedDeltaTime = Time.timeScale * 0.2f;
        slowdown = true;
        slowdownlenght = entrack;
        stopzominin = true;
        stopfire = true;
    }

    /// <summary>
    /// Counts Timerst down once every 0.8 s of scaled time by restarting itself: from 5 the text
    /// shows 4, 3, 2, 1, 0, so play starts about 4 s in.
    /// </summary>
    public IEnumerator TimerStart()
    {
        yield return new WaitForSeconds(0.8f);
        Timerst--;
        timetext.GetComponent<Text>().text = Timerst.ToString();
        if (Timerst > 0) {
            StartCoroutine(TimerStart());
        }
        else if (Timerst == 0)
        {
            // At zero the countdown UI hides, time runs, the character leaves ball form and the
            // progress bar appears.
            timetext.SetActive(false);
            Time.timeScale = 1;
            enabledhangin();
            ball.SetActive(false);
            imgholder.SetActive(true);
            ball.GetComponent<TrailRenderer>().enabled = false;
            lvl.SetActive(false);


            ////////////////////////////hold on first level/////////
            if (PlayerPrefs.GetInt("Level") == 0 && PlayerPrefs.GetString("LevelMode") == "stage")
            {
                // In the tutorial stage firing is left to waitscond, which pauses after 0.3 s and
                // shows the hold prompt.
                StartCoroutine(waitscond(false,0.3f));

            }
            else
            {
                stopfire = false; 
            }
            /////////////////////////


        }
    }

    /// <summary>
    /// Fills and shows the end panel; any statut other than win counts as a loss, and both cases
    /// award coins.
    /// </summary>
    public void panelWinLose(string statut)
    {
        RawImage img = panelwin.GetComponent<RawImage>();
        Text title = panelwin.transform.Find("title").GetComponent<Text>();
        Text msg = panelwin.transform.Find("Msg").GetComponent<Text>();
        GameObject retry = panelwin.transform.Find("retry").gameObject;
        GameObject next = panelwin.transform.Find("next").gameObject;
        Text amount = panelwin.transform.Find("Amount").GetComponent<Text>();


        if (statut == "win")
        {
            img.texture = winSp;
            title.text = "Winner";
            title.color = new Color32(249, 198, 29 ,255);
            msg.text = "you defeat level good job";
            
          
            // Loaded levels have no next level, so only retry is offered; otherwise Level advances
            // and Levelinlock is raised to it if lower, keeping the highest unlocked level.
            if (PlayerPrefs.GetString("LevelMode") == "lvl_Load")
            {
                next.SetActive(false);
                retry.SetActive(true);
            }
            else
            {
                next.SetActive(true);
                retry.SetActive(false);
                int nextlevel = PlayerPrefs.GetInt("Level") + 1;
                PlayerPrefs.SetInt("Level", nextlevel);
                if (PlayerPrefs.GetInt("Levelinlock") < nextlevel)
                {
                    PlayerPrefs.SetInt("Levelinlock", nextlevel);
                }
            }
        }
        else
        {
            // Losses are counted: the fourth shows the interstitial through audiomanage and the
            // eighth shows a Unity ad and resets the count, so the cycle repeats every 8 losses.
            PlayerPrefs.SetInt("adscont", PlayerPrefs.GetInt("adscont") +1);

            if (PlayerPrefs.GetInt("adscont") == 4)
            {
                 audiomanage.instance.showinter();
                Debug.Log("admobads");
            }
            else if (PlayerPrefs.GetInt("adscont") == 8)
            {
                Advertisement.Show();
                PlayerPrefs.SetInt("adscont", 0);
                Debug.Log("unityads");
            }

                

           sky.GetComponent<SpriteRenderer>().color = new Color32(255,230,232,255);
            StartCoroutine(waitforpartical());
            title.text = "failed";
            title.color = new Color32(201, 16, 66, 255);
            msg.text = "you broke him";
            next.SetActive(false);
            retry.SetActive(true);
            
        }
        // Coins are the distance divided by 4, rounded with halves to even: 50 units crossed gives
        // 12.5, which becomes 12.
        int coins = Mathf.RoundToInt(distancecrossed / 4);
        int balance = PlayerPrefs.GetInt("AmoutPlayer")+coins;
        PlayerPrefs.SetInt("AmoutPlayer", balance);
        amount.text = "+" + coins.ToString();

        panelwin.SetActive(true);
        panelshowed = true;
    }

    /// <summary>
    /// Clears waitfornextcollider after half a second of scaled time.
    /// </summary>
    public IEnumerator waitnextxollid()
    {
        yield return new WaitForSeconds(0.5f);
        waitfornextcollider = false;
    }


    /// <summary>
    /// Runs every frame; once dead and not winning it locks horizontal movement and opens the lose
    /// panel, and panelshowed keeps that to once.
    /// </summary>
    void detectlose()
    {
        if (dead && wining == false && panelshowed == false)
        {
            player.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionX;
            panelWinLose("Lose");
        }
    }


    /// <summary>
    /// Sets the prompt text only for the two known prompts; any other text leaves it unchanged.
    /// </summary>
    public void panelhold(string txt)
    {
        Text txthold = pnlholdebutton.transform.Find("hold").GetComponent<Text>();

        if (txt == "<hold>")
        {
            txthold.text = txt;
        }
        else if(txt == "<realse>")
        {
            txthold.text = txt;
        }
    }

    /// <summary>
    /// Tutorial pause after scnd seconds, skipped if the player already released during play. With
    /// holdond false it shows the hold prompt and allows firing while paused; with holdond true it
    /// shows the release prompt only if a rope is attached. This checks only level 0; callers check
    /// the stage mode.
    /// </summary>
    public IEnumerator waitscond(bool holdond,float scnd)
    {
        yield return new WaitForSeconds(scnd);
        if (stopcnt== false  && PlayerPrefs.GetInt("Level") ==0)
        {
            Time.timeScale = 0;
            if (holdond == false)
            {
                panelhold("<hold>");
                stopfire = false;
                pnlholdebutton.SetActive(true);
            }
            else if(rope != null)
            {
                panelhold("<realse>");
                holddon = true;
                pnlholdebutton.SetActive(true);
            }

            
        }
    }

    /// <summary>
    /// Progress comes from the level's start and end markers, found by name each frame: stage uses
    /// begining and Endtrack, lvl_Load uses first and last.
    /// </summary>
    private void Getdistance()
    {
        if (player != null)
        {
            float start = 0;
            float end = 0;

            if (PlayerPrefs.GetString("LevelMode") == "stage")
            {
                start = GameObject.Find("begining").transform.position.x;
                end = GameObject.Find("Endtrack").transform.position.x;
            }
            else if (PlayerPrefs.GetString("LevelMode") == "lvl_Load")
            {
                start = GameObject.Find("first").transform.position.x;
                end = GameObject.Find("last").transform.position.x;
            }
            float pos = player.transform.position.x;
            float total = end - start;
            float remaining = end - pos;
            // Only 88% of the bar tracks the remaining distance, so it starts at 0.12: with start
            // 0, end 100 and the player at 50, remainingpart is 50 × 0.88 / 100 = 0.44 and the fill
            // is 0.56.
            float remainingpart = remaining * 0.88f / total;

            imgfill.fillAmount = 1 - remainingpart;
           distancecrossed = pos - start;
        }
    }
    /// <summary>
    /// Spawns the first prefab whose name matches the saved CaName at startpos and records its arm2
    /// and ball children.
    /// </summary>
    void Caracteremanage()
    {
        foreach (GameObject chr in ListPlayer)
        {
            if (chr.name == PlayerPrefs.GetString("CaName"))
            {
                GameObject cr = Instantiate(chr, startpos.position, Quaternion.identity);
                player = cr;
                ropearm = cr.transform.Find("arm2").gameObject;
                ball = cr.transform.Find("ball").gameObject;
                break;
            }
        }

        // Every direct child, ball and arm included, becomes a body part toggled by the hang
        // methods.
        foreach (Transform gb in player.transform)
            objectpart.Add(gb.gameObject);

    }

    /// <summary>
    /// Death effect 2 units above the player, one second after a loss.
    /// </summary>
    IEnumerator waitforpartical()
    {
        yield return new WaitForSeconds(1f);

        Vector3 pospar = player.transform.position;
        pospar.y += 2;
        Instantiate(prdeth, pospar, Quaternion.identity);
    }
    /// <summary>
    /// One second after the win freeze, a blast effect is attached in front of the camera and the
    /// win panel opens.
    /// </summary>
    IEnumerator waitpanel()
    {
        yield return new WaitForSeconds(1f);

        Vector3 pospar = Camera.main.transform.position;
        pospar.z +=2;
        GameObject win = Instantiate(blast, pospar, Quaternion.identity);
        win.transform.SetParent(Camera.main.transform);

        panelWinLose("win");
    }
    /// <summary>
    /// Restores zero drag half a second after a hangerpoint release.
    /// </summary>
    private IEnumerator dragback(Rigidbody2D rt)
    {
        yield return new WaitForSeconds(0.5f);
        rt.drag = 0;
    }
} 
