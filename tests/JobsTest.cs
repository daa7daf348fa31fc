/*
 * xUnit tests that play the game by feeding text input lines (key down/up, axis values, waits,
 * method calls, remote spawns and moves) through the static Play helpers, then assert on scene
 * objects, components, captured console output and the GUI.drawn log. Each test starts with Boot
 * or Join, which reset the console capture and boot the scenes before any later Lines, Find or Get
 * call. Stand places MyPlayer directly, which keeps positions and aim predictable. Because Play's
 * output writer and the booted scenes are shared static state, the assembly turns off parallel
 * test runs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;
using static Play;

/// <summary>One test a job, played through the start's input lines.</summary>
public class JobsTest
{
    /// <summary>
    /// Counts how many times a clip with this name went through the AudioSource's played log,
    /// skipping null entries; for example, a log of land, null, land gives 2 for "land".
    /// </summary>
    static int Played(string path, string clip) { return Get<AudioSource>(path).played.Count(c => c != null && c.name == clip); }

    /// <summary>
    /// The splash lasts exactly 300 wait steps: after 299 the scene is still Splash and one more
    /// step reaches Menu. The second Boot starts a fresh run, so quitting is checked on a new game.
    /// </summary>
    [Fact]
    public void SplashAndMenus()
    {
        Boot("wait 299");
        Assert.Equal("Splash", EngineLoop.sceneName);
        Lines("wait 1");
        Assert.Equal("Menu", EngineLoop.sceneName);
        Lines("wait 2");
        Assert.True(Get<Menu>("Canvas/MainMenu").IsOpen);
        // Opening the options menu should close the main menu and make it non-interactable, while
        // the options menu takes raycasts.
        Lines("call Canvas ShowMenu Canvas/OptionsMenu", "wait 2");
        Assert.False(Get<Menu>("Canvas/MainMenu").IsOpen);
        Assert.False(Get<CanvasGroup>("Canvas/MainMenu").interactable);
        Assert.True(Get<CanvasGroup>("Canvas/OptionsMenu").blocksRaycasts);
        // 42.6 lies inside the slider's default 0 to 100 range, so it is kept as is, and the
        // handle label is expected to show it rounded to "43".
        Lines("slide Canvas/OptionsMenu/Slider 42.6", "wait 1");
        Assert.Equal("43", Get<Text>("Canvas/OptionsMenu/Slider/Handle/Text").text);
        Lines("call Canvas ChangeToScene 2", "wait 1");
        Assert.Equal("Arena", EngineLoop.sceneName);
        Boot("wait 301", "call Canvas Quit_Game");
        Assert.True(EngineLoop.quit);
    }

    /// <summary>
    /// Connection progress is read from labels recorded in GUI.drawn, and the network callbacks
    /// from the captured console text.
    /// </summary>
    [Fact]
    public void Connecting()
    {
        Boot("wait 300", "call Canvas ChangeToScene 2", "wait 2");
        Assert.Contains("label Connecting", GUI.drawn);
        Lines("wait 3");
        Assert.Contains("label Joined", GUI.drawn);
        // Carriage returns are removed so the expected newline-separated callback order matches
        // whatever line ending Console.WriteLine used.
        Assert.Contains("OnJoinedLobby\nOnPhotonRandomJoinFailed\nOnJoinedRoom", Out.ToString().Replace("\r", ""));
    }

    /// <summary>
    /// After joining, MyPlayer should stand at Spawn1 with the Player tag, with its controller,
    /// gun, stats panel and camera on, and Alice entered with 0 points; the name entry canvas and
    /// standby camera should be hidden.
    /// </summary>
    [Fact]
    public void Joining()
    {
        GameObject me = Join();
        Assert.Equal(Find("Spawn1").transform.position, me.transform.position);
        Assert.Equal("Player", me.tag);
        Assert.True(Pc.enabled && Gun.enabled && Find("MyPlayer/StatsPanel").activeSelf && Find("MyPlayer/MainCam").activeSelf);
        Assert.Equal("Alice", Get<Text>("MyPlayer/NameCanvas/Panel/PlayerNameTag").text);
        Assert.Equal(0, Get<PlayerBase>("_SCRIPTS").Scores["Alice"]);
        Assert.False(Find("Name_Canvas").activeSelf);
        Assert.False(Find("StandbyCamera").activeSelf);
    }

    /// <summary>
    /// Stand puts MyPlayer at x 10 facing north, so forward movement shows up as a change in z
    /// alone.
    /// </summary>
    [Fact]
    public void Moving()
    {
        GameObject me = Join();
        Stand(10, 0, 0);
        Lines("axis Vertical 1", "wait 30", "axis Vertical 0", "wait 1");
        Assert.InRange(me.transform.position.z, 7.4f, 7.6f);
        Lines("down Run", "axis Vertical 1", "wait 20");
        // Holding Run is expected to raise vermovementSpeed to 25. The stamina read after
        // releasing it becomes the baseline for the wall jump checks.
        Assert.Equal(25, Pc.vermovementSpeed);
        Lines("up Run", "wait 20");
        float tired = Pc.Stamina;
        Assert.True(tired < 100);
        Lines("down Jump", "wait 1", "up Jump", "wait 10");
        Assert.True(Pc.jump && me.transform.position.y > 1.5f);
        // A second jump while airborne counts as a wall jump: one walljump clip plays and stamina
        // drops by 5, compared to one decimal place.
        Lines("down Jump", "wait 1", "up Jump");
        Assert.Equal(1, Played("MyPlayer", "walljump"));
        Assert.Equal(tired - 5, Pc.Stamina, 1);
        Lines("axis Vertical 0", "wait 90");
        Assert.True(me.GetComponent<CharacterController>().isGrounded && !Pc.jump);
        Assert.Equal(1, Played("MyPlayer", "land"));
        Assert.True(Pc.Stamina > tired - 5);
        float z = me.transform.position.z;
        // A backward Run tap triggers a dash, which should cover 3 to 4.5 units in -z and start
        // the cooldown.
        Lines("axis Vertical -1", "down Run", "wait 1", "up Run", "axis Vertical 0", "wait 12");
        Assert.True(Pc.dashCooldown);
        Assert.InRange(z - me.transform.position.z, 3, 4.5f);
        // Another dash attempted during that cooldown should not start.
        Lines("axis Vertical -1", "down Run", "wait 1", "up Run", "axis Vertical 0", "wait 1");
        Assert.False(Pc.dash);
        Lines("axis Mouse_Y 100", "wait 3", "axis Mouse_Y 0");
        // A large Mouse_Y input should stop at a camera pitch of exactly -80 degrees.
        Assert.Equal(Quaternion.Euler(-80, 0, 0), Find("MyPlayer/MainCam").transform.localRotation);
        // Escape shows the quit panel, frees the cursor and disables the CharacterController while
        // held; releasing it turns the controller back on.
        Lines("down Escape", "wait 2");
        Assert.True(Find("MyPlayer/StatsPanel/Quit").activeSelf);
        Assert.False(Screen.lockCursor);
        Assert.False(me.GetComponent<CharacterController>().enabled);
        Lines("up Escape", "wait 1");
        Assert.True(me.GetComponent<CharacterController>().enabled);
    }

    /// <summary>
    /// 100 minus 30 leaves 70 health; the hit also turns on the glitch effect and sets the vignette
    /// intensity to 5 for a short time.
    /// </summary>
    [Fact]
    public void DamageDeathAndRespawn()
    {
        Join("call MyPlayer TakeDamage 30", "wait 1");
        Assert.Equal(70, Pc.Health);
        Assert.True(Get<GlitchEffect>("MyPlayer/UICAM").enabled);
        Assert.Equal(5, Get<VignetteAndChromaticAberration>("MyPlayer/UICAM").intensity);
        Lines("wait 10");
        Assert.False(Get<GlitchEffect>("MyPlayer/UICAM").enabled);
        // 50 more damage leaves 20 health, which is expected to loop the healthlow clip two or
        // three times over 130 steps.
        Lines("call MyPlayer TakeDamage 50", "wait 130");
        Assert.InRange(Played("MyPlayer", "healthlow"), 2, 3);
        Stand(0, -30, 0);
        // The last 20 damage brings health to 0. After that, Find throws because MyPlayer is gone,
        // a death flash and the standby camera appear, and about 121 steps later the player is
        // back with 100 health.
        Lines("down Fire1", "wait 1", "up Fire1", "call MyPlayer TakeDamage 20", "wait 1");
        Assert.Throws<System.InvalidOperationException>(() => Find("MyPlayer"));
        Assert.NotNull(Find("Death_Flash(Clone)"));
        Assert.True(Find("StandbyCamera").activeSelf);
        Lines("wait 121");
        Assert.Equal(100, Pc.Health);
        Assert.DoesNotContain(EngineLoop.Roots(), r => r.name == "Explosion Hit(Clone)");
        Assert.DoesNotContain("Exception", Out.ToString());
        Assert.False(Find("StandbyCamera").activeSelf);
    }

    /// <summary>
    /// Facing south at z 16.5, the third-person camera should settle about 3 units behind the
    /// player, at z 19.5 to 19.55.
    /// </summary>
    [Fact]
    public void Cameras()
    {
        Join("wait 30");
        Stand(3, 16.5f, 180);
        Lines("wait 180");
        Assert.InRange(Find("MyPlayer/MainCam/Cam3rd/Camera3rd").transform.position.z, 19.5f, 19.55f);
        // Each POV press switches view mode. Holding Fire2 should turn on the scoped camera in
        // first person and the zoom camera in third person, and releasing it should restore the
        // normal camera.
        Lines("down POV", "wait 1", "up POV", "down Fire2", "wait 1");
        Assert.True(Get<Camera>("MyPlayer/ScopedCam").enabled);
        Assert.False(Get<Camera>("MyPlayer/FPSCam").enabled);
        Lines("up Fire2", "wait 1");
        Assert.True(Get<Camera>("MyPlayer/FPSCam").enabled && !Get<Camera>("MyPlayer/ScopedCam").enabled);
        Lines("down POV", "wait 1", "up POV", "down Fire2", "wait 1");
        Assert.True(Get<Camera>("MyPlayer/MainCam/Camera3rdzoom").enabled && !Get<Camera>("MyPlayer/MainCam/Cam3rd/Camera3rd").enabled);
        // Holding Z is expected to move both third-person rigs to the exact x offsets below and
        // leave Camera3rd as Camera.main.
        Lines("up Fire2", "down Z", "wait 1");
        Assert.Equal(-0.398f, Find("MyPlayer/MainCam/Camera3rdzoom").transform.localPosition.x);
        Assert.Equal(-0.48f, Find("MyPlayer/MainCam/Cam3rd").transform.localPosition.x);
        Assert.Equal(Get<Camera>("MyPlayer/MainCam/Cam3rd/Camera3rd"), Camera.main);
    }

    [Fact]
    public void Weapons()
    {
        Join();
        Stand(10, 0, 0);
        // Each tuple gives a number key to press, how many WepSwitch presses follow, the root
        // object the shot should create, and the N in the weaponNequip field that must be true.
        var shots = new[] { ("1", 0, "Bullet(Clone)", 1), ("2", 0, "Smallbullet(Clone)", 2), ("2", 1, "EnforcerBullet(Clone)", 5),
            ("1", 1, "Slugs(Clone)", 6), ("3", 0, "Hook(Clone)", 3), ("4", 0, "JumpNade(Clone)", 4), ("4", 1, "Grenade(Clone)", 7) };
        foreach (var (key, switches, projectile, weapon) in shots)
        {
            Lines("down " + key, "wait 1", "up " + key);
            for (int i = 0; i < switches; i++) Lines("down WepSwitch", "wait 1", "up WepSwitch");
            Lines("wait 100");
            // GetField only finds public fields, so if no weaponNequip field exists it returns
            // null and GetValue throws.
            Assert.True((bool)typeof(Shooting).GetField("weapon" + weapon + "equip").GetValue(Gun));
            int before = Gun.bullets;
            Fire();
            Assert.Equal(before - 1, Gun.bullets);
            Assert.True(EngineLoop.Roots().Any(r => r.name == projectile), projectile);
        }
        // Scrolling down is expected to go back to slot 1 with weapon 6 equipped, whose magazine
        // then refills one round per reload step: 7, then 8.
        Lines("axis Mouse_ScrollWheel -1", "wait 1", "axis Mouse_ScrollWheel 0", "wait 100");
        Assert.True(Gun.WeaponNumber == 1 && Gun.weapon6equip);
        Fire();
        Lines("wait 100", "down Reload", "wait 1", "up Reload");
        Assert.Equal(7, Gun.weapon6bullets);
        Lines("wait 50");
        Assert.Equal(8, Gun.weapon6bullets);
        // Switching to weapon 1 and reloading fills it to 30 and blocks firing until the reload
        // ends within 120 steps.
        Lines("down WepSwitch", "wait 1", "up WepSwitch", "wait 60", "down Reload", "wait 1", "up Reload");
        Assert.Equal(30, Gun.weapon1bullets);
        Assert.False(Gun.Canfire);
        Lines("wait 120");
        Assert.True(Gun.Canfire);
        // Aiming with Fire2 in the POV view hides the crosshair until Fire2 is released.
        Lines("down 2", "wait 1", "up 2", "down POV", "wait 1", "up POV", "down Fire2", "wait 1");
        Assert.False(Find("MyPlayer/StatsPanel/Crosshairs").activeSelf);
        Lines("up Fire2", "wait 1");
        Assert.True(Find("MyPlayer/StatsPanel/Crosshairs").activeSelf);
    }

    /// <summary>
    /// The first shot, fired south, should leave exactly one Trail(Clone); the next, fired north,
    /// should take Target1 from 100 to 65 hits and show the hit marker.
    /// </summary>
    [Fact]
    public void Bullets()
    {
        Join();
        Stand(0, 0, 180);
        Fire();
        Lines("wait 80");
        Assert.Single(EngineLoop.Roots(), r => r.name == "Trail(Clone)");
        Stand(0, 0, 0);
        Fire();
        Lines("wait 1");
        Assert.Equal(65, Get<Target>("Target1").Hits);
        Assert.True(Find("MyPlayer/StatsPanel/HitMark").activeSelf);
        Lines("wait 60");
        Assert.False(Find("MyPlayer/StatsPanel/HitMark").activeSelf);
        // From x -9 facing west, a shot at the Hornet turret should leave its core health at 100.
        // The hit marker's alpha starts near 1 and reads exactly 0 after 30 steps, once its fade
        // time has passed.
        Stand(-9, 0, -90);
        Lines("wait 30");
        Fire();
        Lines("wait 2");
        Assert.Equal(100, Get<Turret_Core>("Hornet_Turret/Hornet/Core").Health);
        Assert.InRange(Get<Image>("MyPlayer/StatsPanel/HitMark").alpha, 0.8f, 1);
        Lines("wait 30");
        Assert.Equal(0, Get<Image>("MyPlayer/StatsPanel/HitMark").alpha);
        Stand(0, 0, 0);
        // After one switch, a single shot should take Target1 from 65 to 45 or lower, with no
        // error or exception written to the console.
        Lines("down WepSwitch", "wait 1", "up WepSwitch", "wait 100");
        Fire();
        Lines("wait 5");
        Assert.InRange(Get<Target>("Target1").Hits, 0, 45);
        Assert.DoesNotContain("Error", Out.ToString());
        Assert.DoesNotContain("Exception", Out.ToString());
    }

    [Fact]
    public void Grapple()
    {
        GameObject me = Join();
        Stand(10, 0, 0);
        // While the hook pulls, gravity is off and the rope runs from the hook (point 0) to the
        // hand-mounted cube (point 1). After 40 more steps the player should be at z 18.5 to 19.1
        // with gravity back on.
        Lines("down 3", "wait 1", "up 3", "wait 2");
        Fire();
        Lines("wait 6");
        Assert.False(Pc.gravity);
        GameObject hook = Find("Hook(Clone)");
        LineRenderer rope = Get<LineRenderer>("Hook(Clone)/Line");
        Assert.Equal(hook.transform.position, rope.GetPosition(0));
        Assert.Equal(Find("MyPlayer/Soldier/AnimationPuppet/globalMove01/Joints01/SpineHipsJoint/SpineAbdomenJoint/SpineChestJoint/SpineSternumJoint/r_shoulder/joint2_1/r_uparm/r_elbow/r_botarm/r_wrist/Grapple/Cube").transform.position, rope.GetPosition(1));
        Lines("wait 40");
        Assert.InRange(me.transform.position.z, 18.5f, 19.1f);
        Assert.True(Pc.gravity);
    }

    [Fact]
    public void JumpNade()
    {
        GameObject me = Join();
        Stand(10, 0, 0);
        Lines("down 4", "wait 1", "up 4", "wait 2");
        Fire();
        GameObject nade = Find("JumpNade(Clone)");
        AudioSource sound = nade.GetComponent<AudioSource>();
        // The nade's position at step 50 is the landing point. The player then lands up to 0.6
        // units short of it in z, with gravity back and network streaming on. Single throws unless
        // the nade played exactly one clip, teleport.
        Lines("wait 50");
        Assert.False(Pc.gravity);
        Vector3 landing = nade.transform.position;
        Lines("wait 20");
        Assert.InRange(me.transform.position.z, landing.z - 0.6f, landing.z);
        Assert.True(Pc.gravity);
        Assert.True(me.GetComponent<NetworkChar>().streams);
        Assert.Equal("teleport", sound.played.Single().name);
    }

    [Fact]
    public void Grenade()
    {
        // A remote player spawned at (-14, 1, 4) stands inside the blast. It should end at exactly
        // -20 health, together with the Hornet turret's removal, a Death-tagged root, both targets
        // damaged and the Turtle core left at 150.
        Join("remote spawn Player -14 1 4", "wait 2");
        Stand(-5, 0, -90);
        Lines("down 4", "wait 1", "up 4", "down WepSwitch", "wait 1", "up WepSwitch", "wait 2");
        Fire();
        Lines("wait 150");
        Assert.Single(EngineLoop.Roots(), r => r.name == "Explosion(Clone)");
        Assert.Throws<System.InvalidOperationException>(() => Find("Hornet_Turret"));
        Assert.Contains(EngineLoop.Roots(), r => r.tag == "Death");
        Assert.True(Get<Target>("Target1").Hits < 100 && Get<Target>("Target2").Hits < 100);
        Assert.Equal(150, Get<Turret_Core>("Turtle_Turret/Turtle/Shell/Core").Health);
        Assert.Equal(-20, Get<Player_Controller>("Player(Clone)").Health);
    }

    [Fact]
    public void Turrets()
    {
        // The Turtle turret's forward before the fight is saved so the later check can compare its
        // patrol heading.
        GameObject me = Join("wait 30");
        Vector3 patrol = Find("Turtle_Turret").transform.forward;
        // At x -14 the Hornet turret should detect and shoot the player, costing 10 health in both
        // Player_Controller and Character_stats; at x -9 it loses track.
        Stand(-14, 0, -90);
        Lines("wait 40");
        Turret turret = Get<Turret>("Hornet_Turret");
        Assert.True(turret.detected && turret.shoot);
        Assert.Equal(90, Pc.Health);
        Assert.Equal(90, Get<Character_stats>("MyPlayer").Health);
        Stand(-9, 0, -90);
        Lines("wait 2");
        Assert.False(turret.detected);
        Lines("down 1", "wait 1", "up 1", "wait 40");
        Fire();
        Lines("wait 2");
        Assert.Equal(100, Get<Turret_Core>("Hornet_Turret/Hornet/Core").Health);
        // Raising the aim by 1.6 makes the shot remove the Shield child. Two more shots at the
        // lowered aim destroy the whole turret and leave a Death-tagged root.
        Stand(-9, -0.3f, -90);
        Lines("axis Mouse_Y 1.6", "wait 1", "axis Mouse_Y 0", "wait 30");
        Fire();
        Lines("wait 2");
        Assert.Throws<System.InvalidOperationException>(() => Find("Hornet_Turret/Hornet/Shield"));
        Lines("axis Mouse_Y -1.6", "wait 1", "axis Mouse_Y 0");
        for (int i = 0; i < 2; i++) Lines("wait 30", "down Fire1", "wait 1", "up Fire1", "wait 2");
        Assert.Throws<System.InvalidOperationException>(() => Find("Hornet_Turret"));
        Assert.Contains(EngineLoop.Roots(), r => r.tag == "Death");
        Lines("wait 400");
        Transform rotor = Find("Turtle_Turret/Turtle/Rotor").transform;
        Vector3 heading = rotor.localRotation * Vector3.forward;
        Lines("wait 1");
        // Dotting two unit headings gives the cosine of the angle between them, so cos(PI/18)
        // means the rotor turns 10 degrees in one step. A patrol dot below -0.9 means the turret
        // has turned more than about 154 degrees.
        Assert.Equal(System.Math.Cos(System.Math.PI / 18), Vector3.Dot(heading, rotor.localRotation * Vector3.forward), 3);
        Assert.True(Vector3.Dot(patrol, Find("Turtle_Turret").transform.forward) < -0.9f);
    }

    /// <summary>
    /// Target1 goes 100 to 40 to 0 and turns Red. Target2, hit for 100, is expected to read 100
    /// again with the Green material.
    /// </summary>
    [Fact]
    public void Targets()
    {
        Join("call Target1 TakeDamage 60");
        Assert.Equal(40, Get<Target>("Target1").Hits);
        Lines("call Target1 TakeDamage 60");
        Assert.Equal(0, Get<Target>("Target1").Hits);
        Assert.Equal("Red", Get<Renderer>("Target1").material.name);
        Lines("call Target2 TakeDamage 100");
        Assert.Equal(100, Get<Target>("Target2").Hits);
        Assert.Equal("Green", Get<Renderer>("Target2").material.name);
    }

    [Fact]
    public void Chat()
    {
        GameObject me = Join("down Y", "wait 1", "up Y");
        InputField input = Get<InputField>("MyPlayer/StatsPanel/Chat/InputField");
        Assert.True(input.interactable && input.isFocused);
        Assert.False(me.GetComponent<CharacterController>().enabled);
        // The call with no text adds no entry, so only "hello there" appears. After nine more
        // lines the panel keeps the last eight: Range(2, 8) gives line2 to line9, dropping "hello
        // there" and line1.
        Lines("call MyPlayer/StatsPanel/Chat AddChatEvent hello there", "call MyPlayer/StatsPanel/Chat AddChatEvent", "wait 1");
        Text chat = Get<Text>("SceneCam/Chat_Camera/StatsPanel/Chat/ChatText");
        Assert.Equal("Alice: hello there\n", chat.text);
        for (int i = 1; i <= 9; i++) Lines("call MyPlayer/StatsPanel/Chat AddChatEvent line" + i);
        Lines("wait 1");
        Assert.Equal(string.Concat(Enumerable.Range(2, 8).Select(i => "Alice: line" + i + "\n")), chat.text);
        // Return ends typing: the field stops accepting input and movement is enabled again.
        Lines("down Return", "wait 1", "up Return");
        Assert.False(input.interactable);
        Assert.True(me.GetComponent<CharacterController>().enabled);
        Lines("remote rpc SceneCam/Chat_Camera/StatsPanel/Chat AddChatEvent_RPC Bob: two words", "wait 1");
        Assert.EndsWith("Alice: line9\nBob: two words\n", chat.text);
        // After 600 idle steps the chat panel and the input's image should both have faded to
        // alpha 0.
        Lines("wait 600");
        Assert.Equal(0, Get<Image>("SceneCam/Chat_Camera/StatsPanel/Chat").alpha);
        Assert.Equal(0, input.image.alpha);
    }

    [Fact]
    public void ScoreboardAndKills()
    {
        // The remote player stands 5 units ahead of Alice, who faces north from spawn, so three
        // shots bring it to 0 or less and give Alice one point.
        Join("remote spawn Player 0 1 5", "wait 1", "remote move Player(Clone) 0 1 5", "wait 2");
        for (int i = 0; i < 3; i++) Lines("wait 30", "down Fire1", "wait 1", "up Fire1", "wait 2");
        Assert.True(Get<Player_Controller>("Player(Clone)").Health <= 0);
        Assert.Equal(1, Get<PlayerBase>("_SCRIPTS").Scores["Alice"]);
        Assert.DoesNotContain("Exception", Out.ToString());
        Lines("down Tab", "wait 1");
        Assert.Equal("HIGHSCORE:\n - Alice = 1\n", Get<Text>("MyPlayer/StatsPanel/Tab/PlayerList").text);
    }

    [Fact]
    public void RemotePlayers()
    {
        GameObject me = Join("remote spawn Player 3 1 5", "wait 2");
        GameObject other = Find("Player(Clone)");
        Assert.True((new Vector3(3, 1, 5) - other.transform.position).magnitude < 0.01f);
        // The remote view id and the stream id read for MyPlayer are fixed values the test
        // expects. The sent stream holds rotation first and position second.
        Assert.Equal(2001, other.GetComponent<PhotonView>().viewID);
        // The moved remote player should reach z 8 and face along +x (yaw 90) within 60 steps.
        Lines("remote move Player(Clone) 3 1 8 90", "remote rpc Player(Clone)/NameCanvas/Panel/PlayerNameTag SetText Bob", "wait 60");
        Assert.Equal(8, other.transform.position.z, 1);
        Assert.Equal(1, (other.transform.rotation * Vector3.forward).x, 2);
        Assert.Equal("Bob", Get<Text>("Player(Clone)/NameCanvas/Panel/PlayerNameTag").text);
        object[] sent = PhotonServer.LastStream(1001);
        Assert.Equal(me.transform.rotation, sent[0]);
        Assert.Equal(me.transform.position, sent[1]);
    }

    [Fact]
    public void Hud()
    {
        Join("down M", "wait 1", "up M");
        // The crosshair is centered on a 1280 by 720 screen: (1280 - 32) / 2 = 624 and (720 - 32)
        // / 2 = 344.
        Assert.Contains("texture crosshair at (x:624, y:344, width:32, height:32)", GUI.drawn);
        Assert.Contains("texture scanline at (x:0, y:0, width:1280, height:720)", GUI.drawn);
        Assert.False(Get<MotionBlur>("MyPlayer/FPSCam").enabled);
        Lines("down N", "wait 1", "up N");
        Assert.True(Get<MotionBlur>("MyPlayer/FPSCam").enabled);
        Lines("axis Mouse_Y 100", "wait 3", "axis Mouse_Y 0");
        // The soldier animator's pitch should stop at 80; after 200 steps the music source is
        // expected to have played song2, then song1.
        Assert.Equal(80, Get<Soldier_Animator>("MyPlayer/Soldier").rotation);
        Lines("wait 200");
        Assert.Equal(new[] { "song2", "song1" }, Get<AudioSource>("MyPlayer/Music").played.Select(c => c.name));
    }

    [Fact]
    public void CharacterStatsAndScore()
    {
        Join();
        // Health is set to 70 before SetHealth 0, and the test expects 100 afterwards.
        // KillConfirmed values add up: 5 + 2 = 7 points.
        Get<Character_stats>("MyPlayer").Health = 70;
        Lines("call MyPlayer SetHealth 0");
        Assert.Equal(100, Get<Character_stats>("MyPlayer").Health);
        Lines("call MyPlayer KillConfirmed 5", "call MyPlayer KillConfirmed 2");
        Assert.Equal(7, Get<Score>("MyPlayer").points);
    }

    [Fact]
    public void Walker()
    {
        // The Walker should move about 7 units in z with the Vertical axis, rise above 1.5 on
        // jump, and settle back to y 1 to two decimal places.
        Join("axis Vertical 1", "wait 30");
        GameObject walker = Find("Walker");
        Assert.InRange(walker.transform.position.z, -7.2f, -6.8f);
        Lines("down Jump", "wait 5");
        Assert.True(walker.transform.position.y > 1.5f);
        Lines("up Jump", "wait 60");
        Assert.Equal(1, walker.transform.position.y, 2);
    }
}
