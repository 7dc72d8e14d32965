/*
 * Builds the scenes as Unity's scene and prefab files would: the objects, their components, the
 * values of their public fields and the UI events that the Inspector wires. This file holds the
 * shared pieces and the scenes "splach" and "Menu"; PlayScene.cs holds "s1". Art and sound are
 * blank placeholders with a name.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Each name is the one Engine.Load asks for; PlayScene is registered as s1.
    /// </summary>
    public static void Register()
    {
        Engine.Register("splach", Splach);
        Engine.Register("Menu", MenuScene);
        Engine.Register("s1", PlayScene);
    }

    static GameObject Obj(string name, Transform parent = null, string tag = null, bool active = true, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        // A null tag keeps the tag the new object already has.
        go.tag = tag ?? go.tag;
        // Passing false keeps the local values, so the position set next is relative to the
        // parent, or to the world when the parent is null; z is always 0.
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y);
        // Activation is set last, after tag, parent and position.
        go.SetActive(active);
        return go;
    }

    static GameObject Box(string name, Transform parent, string tag, float x, float y, float width = 1, float height = 1)
    {
        GameObject go = Obj(name, parent, tag, true, x, y);
        // The size is in local units; BoxCollider2D scales it by the object's lossy scale when
        // queried.
        go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return go;
    }

    static Text Label(string name, Transform parent, string text = "", bool active = true)
    {
        Text t = Obj(name, parent, null, active).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Button Btn(string name, Transform parent, UnityAction click, bool active = true)
    {
        GameObject go = Obj(name, parent, null, active);
        go.AddComponent<Image>();
        Button b = go.AddComponent<Button>();
        if (click != null)
        {
            // A null action gives a button with no listener, as used for buttonhold and the
            // saved-level item's buttons.
            b.onClick.AddListener(click);
        }
        return b;
    }

    /// <summary>
    /// A new Sprite on each call, so two calls with one name give two distinct objects.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };

    /// <summary>
    /// The effect object is built in the scene being loaded and then handed to Engine.Prefab.
    /// </summary>
    static GameObject Effect(string name, string tag = null) => Engine.Prefab(Obj(name, null, tag));

    // Every scene has a main camera and an EventSystem.
    static GameObject CameraAndEvents(float size)
    {
        GameObject cam = Obj("Camera", null, "MainCamera");
        // The camera stands at z -10, and the given size sets its orthographic half-height: 25 in
        // the play scene, 5 in the others.
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>().orthographicSize = size;
        Obj("EventSystem").AddComponent<EventSystem>();
        return cam;
    }

    // The fade: its "fadin" clip ends with the animation event loadscene.
    static GameObject Fade()
    {
        GameObject fad = Obj("fad");
        // When this Animator gets the trigger fadin, loadscene is sent to this object half a
        // second of scaled time later; the object also holds animationfinish.
        fad.AddComponent<Animator>().SetEvent("fadin", 0.5f, "loadscene");
        fad.AddComponent<animationfinish>();
        return fad;
    }

    // A stick figure: its five parts, tagged as named, each dressed by the caller.
    static GameObject Figure(string name, Transform parent, Action<GameObject> dress)
    {
        GameObject root = Obj(name, parent);
        // Parts are 1 by 1 boxes tagged by their own names, placed relative to the root: head at
        // (0, 2), arms at (-1, 1) and (1, 1), legs at (-0.5, -1.5) and (0.5, -1.5).
        foreach (var (part, x, y) in new[] { ("head", 0f, 2f), ("arm1", -1f, 1f), ("arm2", 1f, 1f), ("leg1", -0.5f, -1.5f), ("leg2", 0.5f, -1.5f) })
        {
            dress(Box(part, root.transform, part, x, y));
        }
        return root;
    }

    public static void Splach()
    {
        GameObject go = Obj("audiomanage");
        audiomanage a = go.AddComponent<audiomanage>();
        // Nine sounds, each with a clip of its own name and volume and pitsh of 1; only background
        // loops.
        a.ListSound = new[] { "background", "click", "bouncing", "hit", "blood", "tada", "Swing", "longthrow", "leaveweb" }
            .Select(n => new Sound { name = n, clip = new AudioClip { name = n }, volume = 1, pitsh = 1, loop = n == "background" }).ToArray();
        a.baner = "banner-unit";
        a.inter = "interstitial-unit";
        // The return, privacy and back panels hang under audiomanage and start inactive.
        a.Menureturn = Obj("Menureturn", go.transform, null, false);
        a.priv = Obj("priv", go.transform, null, false);
        Btn("Yes", a.priv.transform, a.ButtonYes);
        Btn("No", a.priv.transform, a.Buttonnon);
        a.back = Obj("back", go.transform, null, false);
        Btn("quit", a.back.transform, a.Quigame);
        Btn("cancel", a.back.transform, a.CancelGame);
        CameraAndEvents(5);
        Fade();
    }

    public static void MenuScene()
    {
        CameraAndEvents(5);
        GameObject mo = Obj("Menu");
        Menu m = mo.AddComponent<Menu>();
        systemScore shop = mo.AddComponent<systemScore>();
        Transform c = Obj("Canvas").transform;
        m.fad = Fade();
        m.Title = Label("Title", c, "Swing");
        m.bar = Obj("bar", c);
        m.Amount = Label("Amount", m.bar.transform);

        m.startpanel = Obj("startpanel", c);
        m.startpanel.AddComponent<Animator>();
        Transform sp = m.startpanel.transform;
        Btn("play", sp, m.ClikPlay);
        Btn("create", sp, m.clikcreatelvl);
        Btn("saved", sp, m.showlevelSaved);
        Btn("privacy", sp, m.ClikPrivacy);
        Btn("rate", sp, m.btnrateus);
        Btn("policy", sp, m.btnprivacy);
        Btn("share", sp, m.btsharst);
        m.musicimg = Btn("music", sp, m.musicclick).image;
        Btn("quit", sp, m.QuitGame);
        m.butonRetur = Btn("butonRetur", c, m.btretur, false).gameObject;

        m.PanlLevel = Obj("PanlLevel", c, null, false);
        // groupbutn and plLevelresise are one object.
        m.groupbutn = m.plLevelresise = Obj("groupbutn", m.PanlLevel.transform);
        for (int i = 0; i < 15; i++)
        {
            // The copy gives each lambda its own number: capturing i itself would make every
            // button call clikLevel(15), the value i holds after the loop.
            int n = i;
            Btn("level" + n, m.groupbutn.transform, () => m.clikLevel(n)).gameObject.AddComponent<LayoutElement>();
        }
        m.lockimg = Art("lock");

        m.Panlinfolevel = Obj("Panlinfolevel", c, null, false);
        Transform info = m.Panlinfolevel.transform;
        m.levelSavename = Label("levelSavename", info, "Level name");
        m.nameL = Label("nameL", info);
        m.notification = Label("notification", info);
        // Only the Text component is disabled; its object stays active.
        m.notification.enabled = false;
        m.sizeter = Label("sizeter", info);
        Btn("50", info, () => m.sizterain(50));
        Btn("100", info, () => m.sizterain(100));
        Btn("OK", info, m.saveinfolevel);

        m.Pncaractere = Obj("Pncaractere", c, null, false);
        m.Pncaractere.AddComponent<Animator>();
        Transform pn = m.Pncaractere.transform;
        m.Amount2 = Label("Amount2", pn);
        shop.Listcaractre = m.plcaractereresise = Obj("Listcaractre", pn);
        // Prices go in as the text of each buy button's label: pl1 costs 0, pl2 100, pl3 250.
        foreach (var (name, price) in new[] { ("pl1", "0"), ("pl2", "100"), ("pl3", "250") })
        {
            GameObject entry = Obj(name, shop.Listcaractre.transform);
            entry.AddComponent<LayoutElement>();
            Btn("select", entry.transform, () => m.Selectcaractere(name));
            // Clikbuy gets the whole entry, whose children are the select button, the buy button
            // with its price label, and a RawImage named like the character.
            Label("Text", Btn("buy", entry.transform, () => shop.Clikbuy(entry)).transform, price);
            Obj(name, entry.transform).AddComponent<RawImage>().texture = new Texture { name = name };
        }
        shop.panelBuy = Obj("panelBuy", pn, null, false);
        Transform pb = shop.panelBuy.transform;
        Obj("ca", Obj("img", pb).transform).AddComponent<RawImage>();
        Label("Text", Btn("yes", pb, shop.buydone).transform);
        Label("montant", pb);
        Btn("cancel", pb, shop.cancel);
        shop.disabledbt = Art("disabled");
        shop.normalSprite = Art("button");
        // The shop writes to the same amount labels that Menu holds.
        shop.Amount1 = m.Amount;
        shop.Amount2 = m.Amount2;

        m.savedlevel = Obj("savedlevel", c, null, false);
        Transform sl = m.savedlevel.transform;
        GameObject grid = Obj("grid", sl);
        loadlevels ll = grid.AddComponent<loadlevels>();
        ll.panlGrid = grid;
        ll.txt = Label("empty", sl, "no saved level");
        ll.Menudelete = Obj("Menudelete", sl, null, false);
        Btn("yes", ll.Menudelete.transform, ll.deletelevel);
        Btn("no", ll.Menudelete.transform, ll.cancel);
        ll.Pncaractere = m.Pncaractere;
        ll.savedlevel = m.savedlevel;
        ll.fad = m.fad;
        ll.Bt = Obj("Bt");
        ll.Bt.AddComponent<LayoutElement>();
        Label("label", ll.Bt.transform);
        foreach (string tag in new[] { "btplay", "btmodifier", "btdelete" })
        {
            // Btn sets no tag, so each of the item's three buttons is tagged here with its own
            // name.
            Btn(tag, ll.Bt.transform, null).tag = tag;
        }
        // Bt is handed to Engine.Prefab only after its label and buttons are in place.
        Engine.Prefab(ll.Bt);

        // Decoration: a figure hanging on colorline's rope, and a ball.
        GameObject blood = Effect("blood");
        m.player = Figure("figure", null, part =>
        {
            part.AddComponent<Rigidbody2D>();
            part.AddComponent<collidrmenu>().blood = blood;
        });
        m.shoter = Obj("shoter", null, null, true, 1, 9);
        colorline line = m.shoter.AddComponent<colorline>();
        line.lnR = m.shoter.AddComponent<LineRenderer>();
        // The rope ends on the figure's arm2, found by name among the root's children; poshang is
        // that same transform.
        line.posarm = m.player.transform.Find("arm2").gameObject;
        line.poshang = line.posarm.transform;
        line.newpos = m.shoter.transform;
        line.maxropframe = 300;
        // A 1 by 1 box at (4, -3) with a body and ballcollidersound.
        GameObject ball = Box("ball", null, null, 4, -3);
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<ballcollidersound>();
    }
}
