/*
 * The jobs of the play scene "s1" on its stages: the start and countdown, swinging, winning,
 * losing, the hazards, the car, the changer, pause and home, and the tutorial.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests : Session
{
    /// <summary>
    /// Where the marker "cercal" sits whenever no anchor is marked. The tests expect it here at the
    /// start, when the only anchor is out of reach, and after each release.
    /// </summary>
    static readonly Vector3 Parked = new Vector3(-100, 100);

    [Fact]
    public void StageStartsWithItsLabelsAndACountdown()
    {
        // Passing false stops after the 31 loading frames, so the countdown has not started yet.
        ToStage(3, false);
        Assert.NotNull(Find("stage3(Clone)"));
        Assert.Equal("3", Get<Text>("txbegin").text);
        Assert.Equal("4", Get<Text>("txtend").text);
        Assert.Equal("Level3", Get<Text>("lvl").text);
        Assert.True(Active("PauseBt") && Active("Menubt"));
        Assert.False(Active("walldestroy"));
        // During the countdown the player is shown as the ball and firing is blocked, so no rope
        // can be thrown.
        Assert.True(Rope.ball.activeSelf && Rope.stopfire);
        Assert.False(Active("pl1(Clone)/head"));
        // At 60 frames a second (the menu helper runs 91 frames for 1.5 s), 50 frames into the
        // four-second countdown the timer still reads 4.
        Run("frames 50");
        Assert.Equal("4", Get<Text>("timetext").text);
        // After 245 frames in all, about four seconds, the timer is at zero and play begins: the
        // labels and ball hide, firing is allowed and the head shows.
        Run("frames 195");
        Assert.Equal(0, Rope.Timerst);
        Assert.False(Active("timetext") || Active("lvl") || Rope.ball.activeSelf || Rope.stopfire);
        Assert.True(Active("imgholder") && Active("pl1(Clone)/head"));
    }

    /// <summary>
    /// Stage 0 is the tutorial, labelled "Tutorial" with neither button. Stage 11 shows both
    /// buttons and the wall "walldestroy".
    /// </summary>
    [Theory]
    [InlineData(0, "Tutorial", false, false)]
    [InlineData(11, "Level11", true, true)]
    public void TutorialHasNoButtonsAndStageElevenTurnsTheWallOn(int stage, string label, bool buttons, bool wall)
    {
        ToStage(stage, false);
        Assert.Equal(label, Get<Text>("lvl").text);
        // Because of the &&, the false case passes if either button is hidden.
        Assert.Equal(buttons, Active("PauseBt") && Active("Menubt"));
        Assert.Equal(wall, Active("walldestroy"));
    }

    [Fact]
    public void PressRopesTheNearestAnchorAheadAndReleaseLoosensIt()
    {
        ToStage(1);
        // anchor20 is reported twice but counted once, so the list holds two anchors. The marker
        // goes to anchor20 at (20, 15), not to anchor40.
        Run("trigger detectionObject anchor40", "trigger detectionObject anchor20", "trigger detectionObject anchor20", "frames 1");
        Assert.Equal(2, dtectionPlayer.instance.obj.Count);
        Assert.Equal(new Vector3(20, 15), At("cercal"));
        // A press hangs arm2's SpringJoint2D on the marked point and draws the "shooter" line out
        // to it.
        Run("press 900 500", "frames 1");
        SpringJoint2D rope = Get<SpringJoint2D>("pl1(Clone)/arm2");
        Assert.Same(rope, Rope.rope);
        Assert.Equal(new Vector3(20, 15), (Vector3)rope.connectedAnchor);
        Assert.Equal(new Vector3(20, 15), Get<LineRenderer>("shooter").positions[1]);
        Assert.True(Logged("sound Swing"));
        // Releasing does not cut the rope at once. It parks the marker and lowers the joint's
        // break force to 5, and the body's drag rises to 5 for a while.
        Run("release 900 500", "frames 1");
        Assert.Equal(Parked, At("cercal"));
        Assert.Equal(5, rope.breakForce);
        Assert.Equal(5, Get<Rigidbody2D>("pl1(Clone)").drag);
        Assert.True(Logged("sound leaveweb"));
        // With the player at (30, 5), 31 frames later the drag is back to 0.
        Run("move pl1(Clone) 30 5", "frames 31");
        Assert.Equal(0, Get<Rigidbody2D>("pl1(Clone)").drag);
        // Worked value: 1 − 88/130 ≈ 0.3231, checked to four decimals.
        Assert.Equal(1 - 100 * 0.88f / 130, Get<Image>("fill").fillAmount, 4);
        Assert.Equal(40, At("Camera").x, 3);
        // The loosened rope still holds here. It is gone 160 frames later, the line is switched
        // off, and the marker moves on to anchor40.
        Assert.NotNull(Rope.rope);
        Run("frames 160");
        Assert.True(Rope.rope == null);
        Assert.False(Get<LineRenderer>("shooter").enabled);
        Assert.Equal(new Vector3(40, 15), At("cercal"));
    }

    [Fact]
    public void AnchorsOutOfReachAreNeitherMarkedNorRoped()
    {
        ToStage(1);
        // From the start position anchor40 is out of reach. Pressing marks nothing and makes no
        // rope.
        Run("trigger detectionObject anchor40", "press 900 500", "frames 1");
        Assert.Equal(Parked, At("cercal"));
        Assert.Null(Rope.rope);
        // One unit of height is the edge of reach. At (10, 26) anchor40 stays unmarked, and at
        // (10, 25) it is marked at (40, 15).
        Run("release 900 500", "move pl1(Clone) 10 26", "frames 2");
        Assert.Equal(Parked, At("cercal"));
        Run("move pl1(Clone) 10 25", "frames 1");
        Assert.Equal(new Vector3(40, 15), At("cercal"));
    }

    [Fact]
    public void SpringAnchorThrowsTheBallThenHangsASecondAfterRelease()
    {
        ToStage(4);
        // A spring anchor uses the player's own SpringJoint2D instead of arm2, turns the player
        // into the ball and pushes it toward negative x.
        Run("trigger detectionObject spring", "press 900 500", "frames 1");
        Assert.Same(Get<SpringJoint2D>("pl1(Clone)"), Rope.rope);
        Assert.True(Rope.ball.activeSelf);
        Assert.False(Active("pl1(Clone)/head"));
        Assert.True(Get<Rigidbody2D>("pl1(Clone)").velocity.x < 0);
        Run("release 900 500", "frames 1");
        Assert.Equal(5, Rope.rope.breakForce);
        Assert.True(Logged("sound longthrow") && Rope.stopfire);
        // About one second after the release (61 frames), the ball and the firing block end and
        // the head returns.
        Run("frames 61");
        Assert.False(Rope.ball.activeSelf || Rope.stopfire);
        Assert.True(Active("pl1(Clone)/head"));
    }

    [Fact]
    public void ReachingTheEndWinsCoinsAndTheNextStage()
    {
        ToStage(1);
        // Unlocked progress starts at 1, so winning stage 1 should raise it to 2.
        PlayerPrefs.SetInt("Levelinlock", 1);
        // Reaching Endtrack plays a sound and slows time to 0.05 at once.
        Run("move pl1(Clone) 50 5", "trigger pl1(Clone) Endtrack");
        Assert.True(Logged("sound tada"));
        Assert.Equal(0.05f, Time.timeScale);
        // 13 frames later the head is frozen and the win prefab exists. 61 frames after that, the
        // panel shows the reward.
        Run("frames 13");
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, Get<Rigidbody2D>("pl1(Clone)/head").constraints);
        Assert.NotNull(Find("win(Clone)"));
        Run("frames 61");
        Assert.Equal("Winner", Title);
        Assert.True(Active("next"));
        Assert.False(Active("retry"));
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        Assert.Equal(2, PlayerPrefs.GetInt("Levelinlock"));
        // The data folder is fresh for each test, so the 12 coins here are exactly this win's
        // reward.
        Assert.Equal(12, PlayerPrefs.GetInt("AmoutPlayer"));
        Assert.Equal("+12", Get<Text>("panelwin/Amount").text);
        Run("click next", "frames 2");
        Assert.NotNull(Find("stage2(Clone)"));
    }

    [Fact]
    public void ContactsSetBreakForcesAndLosingTheHeadFails()
    {
        ToStage(1);
        // Each contact sets a break force: 50 for an arm on an anchor, 100000 again after the arm
        // leaves, 500 for the head on an anchor and 10 for a leg on the saw.
        Run("collide pl1(Clone)/arm1 anchor20");
        Assert.Equal(50, Get<HingeJoint2D>("pl1(Clone)/arm1").breakForce);
        Assert.True(Logged("sound hit"));
        Run("leave pl1(Clone)/arm1 anchor20", "collide pl1(Clone)/head anchor20", "collide pl1(Clone)/leg1 stage1(Clone)/saw");
        Assert.Equal(100000, Get<HingeJoint2D>("pl1(Clone)/arm1").breakForce);
        Assert.Equal(500, Get<HingeJoint2D>("pl1(Clone)/head").breakForce);
        Assert.Equal(10, Get<HingeJoint2D>("pl1(Clone)/leg1").breakForce);
        // A broken leg is detached to the root, bleeds and slows time, but the game is not lost.
        Run("break pl1(Clone)/leg1");
        Assert.Null(Find("leg1").transform.parent);
        Assert.NotNull(Find("pl1(Clone)/blood(Clone)"));
        Assert.True(Logged("sound blood"));
        Assert.Equal(0.05f, Time.timeScale);
        Assert.False(Active("panelwin"));
        // Only losing the head fails the stage. The loss raises the ad counter "adscont" from 0 to
        // 1.
        Run("move pl1(Clone) 50 5", "frames 1", "break pl1(Clone)/head", "frames 1");
        Assert.Equal("failed", Title);
        Assert.True(Active("retry"));
        Assert.False(Active("next"));
        Assert.Equal(1, PlayerPrefs.GetInt("adscont"));
        Assert.Equal(12, PlayerPrefs.GetInt("AmoutPlayer"));
    }

    /// <summary>
    /// From 3, one more loss makes 4 and shows the interstitial. From 7, the ad comes through Unity
    /// Ads and the counter returns to 0.
    /// </summary>
    [Theory]
    [InlineData(3, "interstitial shown", 4)]
    [InlineData(7, "Unity Ads shows an ad", 0)]
    public void FallingOnTheGroundLosesAndEveryFourthLossShowsAnAd(int losses, string ad, int after)
    {
        ToStage(1);
        PlayerPrefs.SetInt("adscont", losses);
        Run("collide pl1(Clone)/leg2 ground", "frames 1");
        Assert.Equal("failed", Title);
        Assert.True(Logged(ad));
        Assert.Equal(after, PlayerPrefs.GetInt("adscont"));
    }

    [Fact]
    public void TouchingTheGroundOnARopeIsNoDeath()
    {
        ToStage(1);
        // While the player hangs on a rope, a leg on the ground neither sets dead nor opens the
        // panel.
        Run("trigger detectionObject anchor20", "press 900 500", "frames 1", "collide pl1(Clone)/leg2 ground", "frames 1");
        Assert.False(Rope.dead || Active("panelwin"));
    }

    [Fact]
    public void SawSpinsAndSprays()
    {
        ToStage(1, false);
        Transform saw = Find("stage1(Clone)/saw").transform;
        float z = saw.rotation.eulerAngles.z;
        Run("frames 10");
        // The expected value wraps to match eulerAngles. For example, from z = 10 it is 340 after
        // 10 frames.
        Assert.Equal((z + 330) % 360, saw.rotation.eulerAngles.z, 2);
        // The saw touching the player spawns a spray, and it is gone 13 frames later.
        Run("collide stage1(Clone)/saw pl1(Clone)");
        Assert.NotNull(Find("spray(Clone)"));
        Run("frames 13");
        Assert.Null(Find("spray(Clone)"));
    }

    [Fact]
    public void BirdFliesTurnsOnObstaclesAndKillsOnTouch()
    {
        ToStage(2);
        float x = At("bird").x;
        Run("frames 10");
        // The bird moves 2 units toward negative x in 10 frames. After hitting anchor60 it turns,
        // and 10 frames later it is back at its start.
        Assert.Equal(x - 2, At("bird").x, 3);
        Run("collide bird anchor60", "frames 10");
        Assert.Equal(x, At("bird").x, 3);
        // Touching the head removes both the bird and the player and fails the stage.
        Run("collide bird pl1(Clone)/head", "frames 1");
        Assert.Null(Find("bird"));
        Assert.True(Rope.player == null);
        Assert.Equal("failed", Title);
    }

    [Fact]
    public void WeaponFiresAfterItsCooldownAndAProjectileHittingAPartKills()
    {
        ToStage(6);
        // A muzzle flash lives one second: wait for a shot fired now.
        for (int i = 0; i < 100 && Find("muzzle(Clone)") != null; i++)
        {
            Run("frames 1");
        }
        for (int i = 0; i < 600 && Find("muzzle(Clone)") == null; i++)
        {
            Run("frames 1");
        }
        GameObject bullet = Find("bullet(Clone)");
        // A hundred frames later that bullet is still the only one, so no second shot has been
        // fired yet.
        Run("frames 100");
        Assert.Single(Engine.Roots, g => g.name == "bullet(Clone)");
        // Placing the player 1.5 units below the bullet makes it hit a body part within one frame.
        Rope.player.transform.position = bullet.transform.position - new Vector3(0, 1.5f);
        Run("frames 1");
        Assert.True(Rope.player == null && Rope.dead);
        Assert.Equal("failed", Title);
    }

    [Fact]
    public void CarCarriesThePlayerUntilAJumpAndBreaksAWall()
    {
        ToStage(3);
        // A leg touching the car loads the player into it. The car shows the pl1 sprite and the
        // player is hidden.
        Run("collide pl1(Clone)/leg1 stage3(Clone)/car");
        Assert.Equal("pl1", Get<SpriteRenderer>("car/spriterender").sprite.name);
        Assert.False(Active("car/sign") || Rope.player.activeSelf);
        float x = At("car").x;
        Run("frames 5");
        // The car moves 1 unit a frame and keeps the hidden player 5 units above itself.
        Assert.Equal(x + 5, At("car").x);
        Assert.Equal(At("car") + new Vector3(0, 5), Rope.player.transform.position);
        // Roping from inside the car jumps out: the player reappears with a rope and the car's
        // sprite is cleared.
        Run("trigger detectionObject anchor20", "press 900 500", "frames 1");
        Assert.True(Rope.player.activeSelf && Rope.jumpcar);
        Assert.NotNull(Rope.rope);
        Assert.Null(Get<SpriteRenderer>("car/spriterender").sprite);
        // The car breaks wall3: its sprite and collider turn off and its pieces in partwall
        // appear, without ending the stage.
        Run("trigger stage3(Clone)/car wall3", "frames 1");
        Assert.False(Get<SpriteRenderer>("wall3").enabled || Get<BoxCollider2D>("wall3").enabled);
        Assert.True(Active("wall3/partwall"));
        Assert.False(Active("panelwin"));
    }

    [Theory]
    [InlineData("stage3(Clone)/block", "failed")]
    [InlineData("Endtrack", "Winner")]
    public void CarRideEndsAtAnObstacleOrTheEnd(string reached, string title)
    {
        ToStage(3);
        // Hitting the block explodes the car and fails the stage. Reaching Endtrack wins, with no
        // explosion.
        Run("collide pl1(Clone)/leg1 stage3(Clone)/car", "frames 1", "trigger stage3(Clone)/car " + reached);
        Assert.Equal(title, Title);
        Assert.Equal(title == "failed", Find("explosion(Clone)") != null);
    }

    [Fact]
    public void ChangerTurnsThePlayerIntoTheBallForTwoAndAHalfSeconds()
    {
        ToStage(5);
        Run("trigger pl1(Clone) changer");
        Assert.True(Rope.ball.activeSelf && Rope.stopfire);
        Assert.False(Active("pl1(Clone)/head"));
        // The ball lasts about 150 frames: it is still there after 148 and gone after 152.
        Run("frames 148");
        Assert.True(Rope.ball.activeSelf);
        Run("frames 4");
        Assert.False(Rope.ball.activeSelf || Rope.stopfire);
        Assert.True(Active("pl1(Clone)/head"));
    }

    [Fact]
    public void PauseStopsTimeUntilPressedAgainAndHomeFadesToTheMenu()
    {
        ToStage(1);
        // The pause button toggles. The first press stops time, shows the Pause label and blocks
        // firing, and the second press undoes all of it.
        Run("click PauseBt");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Pause", Get<Text>("TapTocon").text);
        Assert.True(Active("TapTocon") && Rope.stopfire);
        Run("click PauseBt");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Active("TapTocon") || Rope.stopfire);
        // The home button fades out over 30 frames into "Menu", and the most recent banner entry
        // in the log reads "banner shown".
        Run("click Menubt", "frames 31");
        Assert.Equal("Menu", Engine.sceneName);
        Assert.Equal("banner shown", Engine.log.FindLast(l => l.StartsWith("banner")));
    }

    [Fact]
    public void TutorialStopsTimeForAHoldThenForARelease()
    {
        ToStage(0);
        // In the tutorial, 18 frames after an anchor is marked, time stops until a press. 31
        // frames after the press it stops again until the release.
        Run("trigger detectionObject anchor20", "frames 18");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("<hold>", Get<Text>("hold").text);
        Assert.True(Active("pnlholdebutton"));
        Run("press 900 500", "frames 1");
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(Rope.rope);
        Assert.False(Active("pnlholdebutton"));
        Run("frames 31");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("<realse>", Get<Text>("hold").text);
        Run("release 900 500", "frames 1");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Active("pnlholdebutton"));
    }
}
