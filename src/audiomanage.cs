/*
 * Keeps one persistent object that plays named sounds, runs the ad and consent flow, and drives
 * the pause and privacy menus. The first instance becomes the static instance, survives scene
 * loads, starts Unity Ads and the Facebook SDK, and caches the persistent ".data" files that
 * loadlevels lists. If a consent answer is already stored under "P.ADS", ads are requested and the
 * Menu scene loads after 1.5 seconds. Otherwise the privacy panel opens, and ButtonYes or
 * Buttonnon stores the answer and continues. Every ad request reads "P.ADS" to choose between
 * personalised and non-personalised ads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using System.IO;
using System;
using System.Collections;
using GoogleMobileAds.Api;
using Facebook.Unity;

public class audiomanage : MonoBehaviour
{
    public Sound[] ListSound;
    public bool showPrivacy;
    public GameObject Menureturn, priv, back;
    [HideInInspector]
    public FileInfo[] fl;
    public bool Clikbt;
    public static audiomanage instance { get; set; }

    public string baner, inter;
    InterstitialAd interad;
    BannerView bannerV;

    private void Awake()
    {
        // Only the first instance sets up services and becomes the instance; a later copy skips
        // this block but still builds its audio sources below.
        if (instance == null)
        {
            instance = this;
            Advertisement.Initialize("UNITY_ADS_GAME_ID");
            fbinistialisation();
            DontDestroyOnLoad(gameObject);
            DirectoryInfo info = new DirectoryInfo(Application.persistentDataPath);
            // The pattern "*.data*" matches any name containing ".data" followed by anything, and
            // the result is cached for the saved-level list.
            fl = info.GetFiles("*.data*");
            // Any non-empty stored answer, "yes" or "no", counts as already decided, so the
            // privacy panel is skipped.
            if (PlayerPrefs.GetString("P.ADS") != string.Empty)
            {
                
                requestbanner();
                requestinter();
                unityGdprsetigng();
                StartCoroutine(loadsene());
                
            }
            else
            {
                StartCoroutine(privacy());
            }
            fbinistialisation();
        }
        // Each Sound gets its own AudioSource on this object, copying clip, volume, pitch and
        // loop, so PlaySound and StopSound act on that source directly.
        foreach (Sound sound in ListSound)
        {
            sound.source = gameObject.AddComponent<AudioSource>();
            sound.source.clip = sound.clip;
            sound.source.volume = sound.volume;
            sound.source.pitch = sound.pitsh;
            sound.source.loop = sound.loop;
        }
    }
    public void PlaySound(string name)
    {
        // Nothing plays while the "sound" preference is "mute"; an unknown name is silently
        // ignored.
        if (PlayerPrefs.GetString("sound") != "mute")
        {
            Sound sound = Array.Find(ListSound, s => s.name == name);
            if (sound == null)
            {
                return;
            }
            sound.source.Play();
        }
    }
    public void StopSound(string name)
    {
        if (PlayerPrefs.GetString("sound") != "mute")
        {
            Sound sound = Array.Find(ListSound, s => s.name == name);
            if (sound == null)
            {
                return;
            }
            sound.source.Stop();
        }
    }
    public Sound getsound(string name)
    {
        // Returns null when no sound has that name, so callers must check the result.
        Sound sound = Array.Find(ListSound, s => s.name == name);
        return sound;
    }
    private void Update()
    {
        // GetKey is true on every frame the key is held, so the pause menu stays shown and time
        // stays frozen while Escape is down.
        if (Input.GetKey(KeyCode.Escape))
        {
            Menureturn.SetActive(true);
            back.SetActive(true);
            Time.timeScale = 0;
        }

        // showPrivacy is a one-shot flag: setting it opens the privacy panel on the next frame,
        // and the flag is cleared at once.
        if (showPrivacy)
        {
            Menureturn.SetActive(true);
            priv.SetActive(true);
            showPrivacy = false;
        }
    }
    public void Quigame()
    {
        // In the Menu scene this quits the application; in any other scene it unpauses and fires
        // the "fadin" trigger on the object named "fad".
        if (SceneManager.GetActiveScene().name == "Menu")
        {
            Application.Quit();
        }
        else
        {
            Menureturn.SetActive(false);
            back.SetActive(false);
            Time.timeScale = 1;
            GameObject.Find("fad").GetComponent<Animator>().SetTrigger("fadin");
        }
    }
    public void CancelGame()
    {
        Menureturn.SetActive(false);
        back.SetActive(false);
        Time.timeScale = 1;
    }
    IEnumerator loadsene()
    {
        yield return new WaitForSeconds(1.5f);
        SceneManager.LoadScene("Menu");
    }
    private void unityGdprsetigng()
    {
        MetaData gdprmetadata = new MetaData("gdpr");
        // Unity Ads receives gdpr consent "true" only when the stored answer is exactly "yes"; any
        // other value sends "false".
        gdprmetadata.Set("consent", PlayerPrefs.GetString("P.ADS") == "yes" ? "true" : "false");
        Advertisement.SetMetaData(gdprmetadata);
    }
    public void ButtonYes()
    {

        // ButtonYes and Buttonnon differ only in the stored value; both reload the banner and
        // interstitial under the new setting and leave the splash scene if it is still showing.
        PlayerPrefs.SetString("P.ADS", "yes");
        unityGdprsetigng();
        requestbanner();
        requestinter();
        Menureturn.SetActive(false);
        priv.SetActive(false);
        if (SceneManager.GetActiveScene().name == "splach")
        {
            StartCoroutine(loadsene());
        }
    }
    public void Buttonnon()
    {
        PlayerPrefs.SetString("P.ADS", "no");
        unityGdprsetigng();
        requestbanner();
        requestinter();
        Menureturn.SetActive(false);
        priv.SetActive(false);
        if (SceneManager.GetActiveScene().name == "splach")
        {
            StartCoroutine(loadsene());
        }
    }
    IEnumerator privacy()
    {
        yield return new WaitForSeconds(.5f);
        Menureturn.SetActive(true);
        priv.SetActive(true);
    }
    public void requestinter()
    {
        // Each call replaces the interstitial with a new one, and showinter calls it after every
        // show so the next ad is already loading.
        interad = new InterstitialAd(inter);

        if (PlayerPrefs.GetString("P.ADS") == "yes")
        {
            AdRequest request = new AdRequest.Builder().Build();
            interad.LoadAd(request);
        }
        else
        {
            // Without a "yes" answer the request carries the "npa" extra set to "1", which asks
            // AdMob for non-personalised ads.
            AdRequest request = new AdRequest.Builder()
            .AddExtra("npa", "1").Build();
            interad.LoadAd(request);
        }
    }
    public void requestbanner()
    {
        AdSize size = new AdSize(350, 50);
        // The old banner is destroyed first, so repeated calls leave a single 350x50 banner at the
        // bottom of the screen.
        bannerV?.Destroy();
        bannerV = new BannerView(baner, size, AdPosition.Bottom);
        if (PlayerPrefs.GetString("P.ADS") == "yes")
        {
            AdRequest request = new AdRequest.Builder().Build();
            bannerV.LoadAd(request);
        }
        else
        {
            AdRequest request = new AdRequest.Builder()
           .AddExtra("npa", "1").Build();
            bannerV.LoadAd(request);
        }
        bannerV.Show();
    }
    public void showinter()
    {
        // Nothing is shown if the ad has not finished loading.
        if (interad.IsLoaded())
        {
            interad.Show();
            requestinter();
        }
    }
    public void hidebanner()
    {
        bannerV.Hide();
    }
    public void showbanner()
    {
        bannerV.Show();
    }
    void fbinistialisation()
    {
        if (!FB.IsInitialized)
        {

            // The first callback logs app activation once init succeeds; the second sets timeScale
            // to 0 while the SDK hides the game and back to 1 when it is shown again.
            FB.Init(() =>
            {
                if (FB.IsInitialized)
                {
                    FB.ActivateApp();
                }
                else
                {
                    Debug.LogError("could not initialize");
                }
            },
                    isGameShown =>
                    {
                        if (!isGameShown)
                        {
                            Time.timeScale = 0;
                        }
                        else
                        {
                            Time.timeScale = 1;
                        }
                    });
        }
        else
        {
            FB.ActivateApp();

        }
    }

}
