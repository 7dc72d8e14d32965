/*
 * The level editor's jobs: creating a level from the menu, editing it, saving or clearing it, and
 * playing or editing it again from its file.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EditorTests : Session
{
    /// <summary>
    /// Names of EmptiLevel's direct children in child order, read through Transform's enumerator
    /// over a copy of its list; the editor tests expect the markers first and last ahead of the
    /// numbered pieces the palette adds.
    /// </summary>
    static string[] Level => Find("EmptiLevel").transform.Cast<Transform>().Select(t => t.name).ToArray();

    [Fact]
    public void NewLevelNeedsAFreeNameThenOpensTheEditor()
    {
        // Saving castle beforehand gives the name check a name already taken: OK with no name
        // shows "type a name", with castle it shows "Ready exict", and only the free name bridge
        // goes through.
        ToMenu();
        Save("castle");
        Run("click create", "click OK");
        Assert.Equal("type a name", Get<Text>("notification").text);
        Run("type nameL castle", "click OK");
        Assert.Equal("Ready exict", Get<Text>("notification").text);
        Assert.True(Get<Text>("notification").enabled);
        // Picking the 100 size both labels it 100M and stores 100 under sizeterain right away,
        // before OK stores the name and the levelEdi mode.
        Run("type nameL bridge", "click 100");
        Assert.Equal("100M", Get<Text>("sizeter").text);
        Assert.Equal(100, PlayerPrefs.GetFloat("sizeterain"));
        Run("click OK");
        Assert.Equal("bridge", PlayerPrefs.GetString("LVLname"));
        Assert.Equal("levelEdi", PlayerPrefs.GetString("LevelMode"));
        // The scene change lands after about 30 frames (a stage choice in MenuTests is still on
        // Menu after 29 and on s1 after 31), so 31 are run; s1 then opens in editor form, with the
        // play objects and the following camera off.
        Run("frames 31");
        Assert.Equal("s1", Engine.sceneName);
        Assert.True(Active("PanelEditor") && Active("EmptiLevel") && Get<cameraOnmodeLevelEditor>("Camera").enabled);
        Assert.False(Active("shooter") || Active("labels") || Active("detectionObject") || Active("PauseBt") || Get<cameraFolowing>("Camera").enabled);
        // The last marker is placed at the chosen size, x = 100.
        Assert.Equal(100, At("last").x);
        Run("frames 1");
        Assert.Equal(35, Camera.main.orthographicSize);
        // With the right control held the camera reaches about 150 in 30 frames; 300 more at that
        // pace would give 1650, so 1500 is where it stops, and 400 frames to the left, which would
        // pass below 0, leave it at 0.
        Run("send Camera OnPdownR", "frames 30");
        Assert.Equal(150, At("Camera").x, 1);
        Run("frames 300");
        Assert.Equal(1500, At("Camera").x);
        Run("send Camera OnPUpR", "send Camera OnPdownl", "frames 400");
        Assert.Equal(0, At("Camera").x);
    }

    [Fact]
    public void PaletteTapDragSlidersAndDelete()
    {
        ToEditor("bridge");
        // A palette tap adds the piece as child 3, tagged with its kind, at (0, 20, -1); a saw
        // opens the size panel, while a block opens the rotation and width-height panels instead.
        Run("click palette/saw");
        Assert.Equal("saw", Find("EmptiLevel/3").tag);
        Assert.Equal(new Vector3(0, 20, -1), At("EmptiLevel/3"));
        Assert.True(Active("panelsize"));
        Run("click palette/block", "move EmptiLevel/4 20 20");
        Assert.True(Active("panelRetate") && Active("panelHW"));
        Assert.False(Active("panelsize"));
        // Pressing at the screen's centre (960, 540 on the 1920 by 1080 screen) picks the saw
        // again, and dragging to 1000, 600 drops it at the world point under that pixel with z
        // kept at -1.
        Run("press 960 540", "frames 1", "press 1000 600", "frames 1", "release 1000 600", "frames 1");
        Assert.True(Active("panelsize"));
        Vector3 dropped = Camera.main.ScreenToWorldPoint(new Vector3(1000, 600));
        Assert.Equal(new Vector3(dropped.x, dropped.y, -1), At("EmptiLevel/3"));
        // size 2 scales x and y alike and leaves z at 0.
        Run("send PanelEditor size 2");
        Assert.Equal(new Vector3(2, 2, 0), Find("EmptiLevel/3").transform.localScale);
        // After the block is picked at 1268, 540, rotating does nothing until Retatevaluchange
        // true is sent: the block stays at 0, then 30 turns it to 30 degrees, and height and width
        // set y and x of the scale separately.
        Run("press 1268 540", "frames 1", "release 1268 540", "frames 1", "send PanelEditor retateobject 30");
        Assert.True(Active("panelHW"));
        Assert.Equal(0, Find("EmptiLevel/4").transform.rotation.eulerAngles.z);
        Run("send PanelEditor Retatevaluchange true", "send PanelEditor retateobject 30", "send PanelEditor sizeheight 3", "send PanelEditor sizewidth 2");
        Assert.Equal(30, Find("EmptiLevel/4").transform.rotation.eulerAngles.z, 3);
        Assert.Equal(new Vector3(2, 3, 0), Find("EmptiLevel/4").transform.localScale);
        // Deleting the saw and adding another names the new one 5, not 3, so a number once taken
        // is not reused and the list reads first, last, 4, 5.
        Run("press 1000 600", "frames 1", "release 1000 600", "frames 1", "click delete", "frames 1", "click palette/saw");
        Assert.Equal(new[] { "first", "last", "4", "5" }, Level);
        Assert.False(Active("panelHW") || Active("panelRetate"));
        // Clear first asks under the title Warning, and cancel only closes the dialog; save asks
        // under Save Level, and home reaches Menu after the fade.
        Run("click clear");
        Assert.Equal("Warning", Get<Text>("notification/title").text);
        Run("click notification/cancel");
        Assert.False(Active("notification"));
        Run("click save");
        Assert.Equal("Save Level", Get<Text>("notification/title").text);
        Run("click home", "frames 31");
        Assert.Equal("Menu", Engine.sceneName);
    }

    [Fact]
    public void ClearKeepsTheMarkersAndSaveWritesEveryObject()
    {
        ToEditor("bridge");
        Run("click palette/saw", "click palette/wepan", "click clear");
        // Yes acts on the dialog's title: renamed Exit, it clears nothing and all four children
        // stay, while a real clear's yes leaves just the two markers and closes the dialog.
        Get<Text>("notification/title").text = "Exit";
        Run("click notification/yes", "frames 1");
        Assert.Equal(4, Level.Length);
        Run("click clear", "click notification/yes", "frames 1");
        Assert.Equal(new[] { "first", "last" }, Level);
        Assert.False(Active("notification"));
        // Save takes two yes clicks; the file shows up as bridge.data, loading it gives the
        // markers back as begin and Endtrack ahead of the added hangerpoint, and the menu follows.
        Run("click palette/hangerpoint", "click save", "click notification/yes", "click notification/yes");
        Assert.Contains(audiomanage.instance.fl, f => f.Name == "bridge.data");
        Assert.Equal(new[] { "begin", "Endtrack", "hangerpoint" }, SaveSystem.LoadLevel().Select(o => o.tagObj));
        Run("frames 31");
        Assert.Equal("Menu", Engine.sceneName);
    }

    [Fact]
    public void SavedLevelComesBackToPlayAndToEdit()
    {
        ToEditor("bridge");
        // The block is rotated to 30, widened to 2 and moved to (40, 10) before saving, so the
        // play and edit runs below can check that each value came through the file.
        Run("click palette/block", "send PanelEditor Retatevaluchange true", "send PanelEditor retateobject 30", "send PanelEditor sizewidth 2",
            "move EmptiLevel/3 40 10", "click save", "click notification/yes", "frames 31");
        Run("click saved", "frames 1", "click btplay", "click pl1/select", "frames 31");
        // Playing a saved level sets lvl_Load and rebuilds the block with its tag, its position at
        // z -1, scale (2, 1, 0) and rotation, and it labels the markers Begin and End next to the
        // level name.
        Assert.Equal("lvl_Load", PlayerPrefs.GetString("LevelMode"));
        Transform block = Find("EmptiLevel/3").transform;
        Assert.Equal("block", block.tag);
        Assert.Equal(new Vector3(40, 10, -1), block.position);
        Assert.Equal(new Vector3(2, 1, 0), block.localScale);
        Assert.Equal(30, block.rotation.eulerAngles.z, 3);
        Assert.Equal("Begin", Get<Text>("txbegin").text);
        Assert.Equal("End", Get<Text>("txtend").text);
        Assert.Equal("bridge", Get<Text>("lvl").text);
        Run("frames 241", "move pl1(Clone) 25 5", "frames 1");
        // With the player moved to x 25, the bar reads 1 - 25 × 0.88 / 50 = 1 - 0.44 = 0.56,
        // checked to four places.
        Assert.Equal(1 - 25 * 0.88f / 50, Get<Image>("fill").fillAmount, 4);
        // Touching the last marker shows Winner within 80 frames; a saved level offers retry but
        // not next.
        Run("trigger pl1(Clone) last", "frames 80");
        Assert.Equal("Winner", Get<Text>("panelwin/title").text);
        Assert.True(Active("retry"));
        Assert.False(Active("next"));
        // Modifier in the saved list reopens the editor with the block where it was saved.
        Run("click Menubt", "frames 31", "click saved", "frames 1", "click btmodifier", "frames 31");
        Assert.True(Active("PanelEditor"));
        Assert.Equal(new Vector3(40, 10, -1), At("EmptiLevel/3"));
    }

    [Fact]
    public void LevelFileHoldingAnotherTypeIsRefused()
    {
        ToMenu();
        // A .data file holding a list of strings, named in LVLname as the level to load, makes
        // LoadLevel throw SerializationException instead of returning.
        using (FileStream fs = File.Create(Path.Combine(Application.persistentDataPath, "odd.data")))
        {
            new BinaryFormatter().Serialize(fs, new List<string> { "saw" });
        }
        PlayerPrefs.SetString("LVLname", "odd");
        Assert.Throws<SerializationException>(() => SaveSystem.LoadLevel());
    }
}
