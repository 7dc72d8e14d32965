/*
 * Builds the play scene "s1": the camera, the anchor detector, the rope shooter and the level
 * manager with the HUD, the editor panel, EmptiLevel with its markers, and the prefabs: three
 * characters, fifteen stages (one for each stage button of the menu) and one prefab for each tag
 * that a saved level can hold. The values (rope frames, speeds, cooldowns, sizes) are plain ones
 * that let the scripts play.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // The layer of the characters' parts, which projectiles hit.
    const int PartsLayer = 8;

    /// <summary>
    /// The shooter, the level manager, the level editor and the HUD get their shared panels, labels
    /// and effect prefabs through plain field assignments, so one object often sits in fields of
    /// several scripts.
    /// </summary>
    public static void PlayScene()
    {
        // Start runs in this order: the level first, then the shooter, then the camera that
        // follows the shooter's player.
        LevelMangment l = Obj("LevelMangment").AddComponent<LevelMangment>();
        GameObject shooter = Obj("shooter");
        ropeshoote r = shooter.AddComponent<ropeshoote>();
        GameObject cam = CameraAndEvents(25);
        cameraFolowing follow = cam.AddComponent<cameraFolowing>();
        follow.offest = new Vector3(0, 0, -10);
        cam.AddComponent<cameraOnmodeLevelEditor>().speed = 300;
        // The editor camera script is added disabled, so at load only cameraFolowing is enabled
        // among the camera's scripts.
        cam.GetComponent<cameraOnmodeLevelEditor>().enabled = false;
        // The detector is an 80 by 60 box at the origin, handed to the follow camera as
        // detectobjet.
        GameObject detector = Box("detectionObject", null, null, 0, 0, 80, 60);
        detector.AddComponent<dtectionPlayer>();
        follow.detectobjet = detector.transform;
        GameObject fad = Fade();
        GameObject sky = Obj("sky");
        sky.AddComponent<SpriteRenderer>();

        // Ten effect prefabs keyed by name; each is built once and that same prefab goes to the
        // shooter, the characters and the stages, and only blood carries a tag, "particale".
        Dictionary<string, GameObject> fx = new[] { "hit", "blood", "death", "win", "blast", "spray", "explosion", "feathers", "muzzle", "spark" }
            .ToDictionary(n => n, n => Effect(n, n == "blood" ? "particale" : null));
        r.lnR = shooter.AddComponent<LineRenderer>();
        // The rope here may last 150 frames; the menu's decorative rope uses 300.
        r.maxropframe = 150;
        r.startpos = Obj("startpos", null, null, true, 0, 5).transform;
        r.cercal = Obj("cercal", null, null, true, -100, 100);
        // Art makes a new Sprite on each call, so playersprite holds sprites that share names, but
        // not objects, with those on the character prefabs; both lists run pl1, pl2, pl3 in the
        // same order.
        r.ListPlayer = new[] { "pl1", "pl2", "pl3" }.Select(n => Character(n, fx["hit"])).ToList();
        r.playersprite = new[] { "pl1", "pl2", "pl3" }.Select(Art).ToList();
        r.prblod = fx["blood"];
        r.prdeth = fx["death"];
        r.prwin = fx["win"];
        r.blast = fx["blast"];
        r.fadin = fad;
        r.sky = sky;
        r.winSp = new Texture { name = "win" };

        Transform hud = Obj("Canvas").transform;
        // The timer label starts with the text "5"; TapTocon, the hold panel, the fill holder and
        // the win panel start inactive.
        r.timetext = Label("timetext", hud, "5").gameObject;
        r.lvl = Label("lvl", hud).gameObject;
        r.TapTocon = Label("TapTocon", hud, "", false).gameObject;
        r.pnlholdebutton = Obj("pnlholdebutton", hud, null, false);
        Label("hold", r.pnlholdebutton.transform);
        Btn("buttonhold", r.pnlholdebutton.transform, null);
        r.imgholder = Obj("imgholder", hud, null, false);
        r.imgfill = Obj("fill", r.imgholder.transform).AddComponent<Image>();
        r.panelwin = Obj("panelwin", hud, null, false);
        r.panelwin.AddComponent<RawImage>();
        foreach (string t in new[] { "title", "Msg", "Amount" })
        {
            Label(t, r.panelwin.transform);
        }
        // The win panel's retry and next buttons call LevelMangment, not the shooter that holds
        // the panel.
        Btn("retry", r.panelwin.transform, l.Retry);
        Btn("next", r.panelwin.transform, l.NextLevel);
        l.PauseBt = Btn("PauseBt", hud, l.pause, false).gameObject;
        l.Menubt = Btn("Menubt", hud, l.home, false).gameObject;
        l.Text = Obj("labels", hud);
        l.txbegin = Label("txbegin", l.Text.transform);
        l.txtend = Label("txtend", l.Text.transform);

        // EmptiLevel holds only the begin marker at x 0 and the Endtrack marker at x 100.
        l.emptylevel = Obj("EmptiLevel");
        l.begin = Box("first", l.emptylevel.transform, "begin", 0, 0, 4, 1).transform;
        l.end = Box("last", l.emptylevel.transform, "Endtrack", 100, 0, 4, 60).transform;
        // walldestroy starts inactive and holds one destructible wall at x 150.
        l.walldestroy = Obj("walldestroy", null, null, false);
        Wall("wall11", l.walldestroy.transform, 150, 0);
        // One prefab per stage, indexes 0 to 14.
        l.ListLevel = Enumerable.Range(0, 15).Select(n => Stage(n, fx)).ToList();
        l.MainCam = cam;
        l.shooter = shooter;
        l.objetdetector = detector;

        // The level editor: savingloadmangment on levelEdi, gestionbutton on PanelEditor.
        GameObject levelEdi = Obj("levelEdi");
        l.levelEdi = levelEdi;
        savingloadmangment s = levelEdi.AddComponent<savingloadmangment>();
        // One prefab for each tag a saved level can hold, each built at the origin with no parent
        // before Engine.Prefab takes it.
        s.LisObj = new List<GameObject>
        {
            Engine.Prefab(Box("begin", null, "begin", 0, 0, 4, 1)),
            Engine.Prefab(Box("Endtrack", null, "Endtrack", 0, 0, 4, 60)),
            Engine.Prefab(Box("hangerpoint", null, "hangerpoint", 0, 0, 1.5f, 1.5f)),
            Engine.Prefab(Box("Spingpoint", null, "Spingpoint", 0, 0, 1.5f, 1.5f)),
            Engine.Prefab(Saw(null, 0, 0, fx)),
            Engine.Prefab(Box("block", null, "block", 0, 0, 4, 4)),
            Engine.Prefab(Gun(null, 0, 0, fx)),
            Engine.Prefab(Wall("Dwall", null, 0, 0)),
            Engine.Prefab(Car(null, 0, 0, fx)),
        };
        s.fadin = fad;
        l.PanelEditor = Obj("PanelEditor", hud, null, false);
        Transform pe = l.PanelEditor.transform;
        gestionbutton g = l.PanelEditor.AddComponent<gestionbutton>();
        g.cam = cam;
        // The chained assignments give gestionbutton and savingloadmangment the very same panel
        // objects.
        g.panelRetate = s.panelRetate = Obj("panelRetate", pe, null, false);
        g.slretate = Obj("retate", g.panelRetate.transform).AddComponent<Slider>();
        g.panelsize = s.panelsize = Obj("panelsize", pe, null, false);
        g.slsize = Obj("size", g.panelsize.transform).AddComponent<Slider>();
        g.panelHW = s.panelHW = Obj("panelHW", pe, null, false);
        g.slheight = Obj("height", g.panelHW.transform).AddComponent<Slider>();
        g.slwidth = Obj("width", g.panelHW.transform).AddComponent<Slider>();
        g.notification = s.notification = Obj("notification", pe, null, false);
        Text title = Label("title", g.notification.transform);
        Label("Msg", g.notification.transform);
        Btn("cancel", g.notification.transform, s.cancel);
        // The yes button hands the notification's title Text to btyes.
        Btn("yes", g.notification.transform, () => s.btyes(title));
        Transform palette = Obj("palette", pe).transform;
        // Seven buttons, each named by its prefab's tag: hangerpoint, Spingpoint, saw, block,
        // wepan, Dwall and car; begin and Endtrack are left out.
        foreach (GameObject prefab in s.LisObj.Where(p => p.tag != "begin" && p.tag != "Endtrack"))
        {
            // The foreach variable is fresh on each pass, so each button's lambda keeps its own
            // prefab.
            Btn(prefab.tag, palette, () => g.Onclick(prefab));
        }
        Btn("delete", pe, g.deleteobject);
        Btn("clear", pe, g.clearEmptylevel);
        Btn("save", pe, g.savelevel);
        Btn("home", pe, g.Home);
    }

    /// <summary>
    /// A root tagged player on the parts layer with a body, sprite, 1 by 2 box and lose, over five
    /// parts on that layer, each with a body, a hinge joint and lose; every lose gets the same hit
    /// effect.
    /// </summary>
    static GameObject Character(string name, GameObject hit)
    {
        GameObject pl = Figure(name, null, part =>
        {
            part.layer = PartsLayer;
            part.AddComponent<Rigidbody2D>();
            part.AddComponent<HingeJoint2D>();
            part.AddComponent<lose>().pr = hit;
        });
        pl.tag = "player";
        pl.layer = PartsLayer;
        pl.AddComponent<Rigidbody2D>();
        pl.AddComponent<SpriteRenderer>().sprite = Art(name);
        pl.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
        pl.AddComponent<lose>().pr = hit;
        // A child tagged acseoire carries the trail.
        Obj("ball", pl.transform, "acseoire").AddComponent<TrailRenderer>();
        return Engine.Prefab(pl);
    }

    // Stage n runs from "begining" at x 0 to "Endtrack", with anchors every 20 units above a
    // deadly ground. Stage 0 is the tutorial; each other stage holds one hazard or gadget in turn.
    static GameObject Stage(int n, Dictionary<string, GameObject> fx)
    {
        Transform st = Obj("stage" + n).transform;
        // Stages grow by 10 units: stage 0 is 120 long, stage 14 is 260.
        float length = 120 + 10 * n;
        Box("begining", st, "begin", 0, 0, 4, 1);
        Box("Endtrack", st, "Endtrack", length, 0, 4, 60);
        // The deadly ground is centred under the track, 25 below it, and is 60 wider than the
        // track, so it reaches 30 beyond each end.
        Box("ground", st, "deadZon", length / 2, -25, length + 60, 2);
        // Anchors stand at 20, 40 and so on, below length: stage 0 gets five, at 20 to 100; stage
        // 1, 130 long, gets six, at 20 to 120.
        for (int x = 20; x < length; x += 20)
        {
            Box("anchor" + x, st, "hangerpoint", x, 15, 1.5f, 1.5f);
        }
        // Stage 0 maps to -1, which no case takes, so the tutorial has no hazard; stages 1 to 7
        // take cases 0 to 6 and stages 8 to 14 repeat them, as stage 8 gives (8 - 1) % 7 = 0, a
        // saw.
        switch (n == 0 ? -1 : (n - 1) % 7)
        {
            case 0:
                Saw(st, 50, 0, fx);
                break;
            case 1:
                movebird bird = Box("bird", st, null, 70, 5, 2, 1).AddComponent<movebird>();
                bird.pr = fx["feathers"];
                bird.prdeath = fx["death"];
                break;
            case 2:
                // Stages 3 and 10: a car low at y -20 near the start, then a wall and a block
                // further along.
                Car(st, 10, -20, fx);
                Wall("wall" + n, st, 60, -10);
                Box("block", st, "block", 90, -20, 4, 4);
                break;
            case 3:
                Box("spring", st, "Spingpoint", 30, 20, 1.5f, 1.5f);
                break;
            case 4:
                Box("changer", st, "changer", 50, 5, 4, 20);
                break;
            case 5:
                // Turned half a turn, the gun's up axis, along which it fires, points down at the
                // track from above the anchors.
                Gun(st, 60, 25, fx).transform.rotation = Quaternion.Euler(0, 0, 180);
                break;
            case 6:
                Wall("wall" + n, st, 60, 0);
                break;
        }
        return Engine.Prefab(st.gameObject);
    }

    static GameObject Saw(Transform parent, float x, float y, Dictionary<string, GameObject> fx)
    {
        GameObject saw = Box("saw", parent, "saw", x, y, 3, 3);
        saw.AddComponent<SpriteRenderer>();
        saw.AddComponent<retate>().pr = fx["spray"];
        return saw;
    }

    // A gun pointing along its up axis, firing projectiles that hit the characters' parts.
    static GameObject Gun(Transform parent, float x, float y, Dictionary<string, GameObject> fx)
    {
        GameObject gun = Box("wepan", parent, "wepan", x, y, 1, 2);
        // The bullet is made as its own root object, not under the gun, and becomes the projectile
        // prefab below.
        Projectile shot = Obj("bullet").AddComponent<Projectile>();
        shot.speed = 40;
        shot.lifeTime = 2;
        shot.distance = 1;
        shot.damage = 1;
        // A mask of 1 << 8 = 256 lets the projectiles hit only objects on the parts layer.
        shot.whatIsSolid = 1 << PartsLayer;
        shot.destroyEffect = fx["blood"];
        shot.explor = fx["spark"];
        Weapon w = gun.AddComponent<Weapon>();
        w.projectile = Engine.Prefab(shot.gameObject);
        w.shotEffect = fx["muzzle"];
        // The shot point is 1.5 up the gun's local axis, just past the top of its 2-tall box.
        w.shotPoint = Obj("shotPoint", gun.transform, null, true, 0, 1.5f).transform;
        w.startTimeBtwShots = 2;
        return gun;
    }

    // A destructible wall: its parts wait inactive until destraction shows them.
    static GameObject Wall(string name, Transform parent, float x, float y)
    {
        GameObject wall = Box(name, parent, "Dwall", x, y, 2, 20);
        wall.AddComponent<SpriteRenderer>();
        wall.AddComponent<destraction>();
        for (int i = 0; i < 3; i++)
        {
            // Three 2 by 6 parts at y -6, 0 and 6 cover y -9 to 9 within the wall's 20-tall box,
            // and start inactive.
            Box("part" + i, wall.transform, null, 0, 6 * i - 6, 2, 6).SetActive(false);
        }
        return wall;
    }

    static GameObject Car(Transform parent, float x, float y, Dictionary<string, GameObject> fx)
    {
        // An 8 by 3 box with a body; the explosion effect goes to collisioncar, and the two
        // wheels, 3 to each side and 1.5 below the centre, get retate with no effect set.
        GameObject car = Box("car", parent, "car", x, y, 8, 3);
        car.AddComponent<Rigidbody2D>();
        car.AddComponent<movecar>();
        collisioncar crash = car.AddComponent<collisioncar>();
        crash.pr = fx["explosion"];
        crash.spriteren = Obj("spriterender", car.transform, null, true, 0, 1);
        crash.spriteren.AddComponent<SpriteRenderer>();
        Obj("sign", car.transform, null, true, 0, 3);
        Obj("wheel1", car.transform, null, true, -3, -1.5f).AddComponent<retate>();
        Obj("wheel2", car.transform, null, true, 3, -1.5f).AddComponent<retate>();
        return car;
    }
}
