using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;
using static Play;

/// <summary>One test a job, played through the start's input lines.</summary>
public class JobsTest
{
    static Player_Controller Pc { get { return Get<Player_Controller>("MyPlayer"); } }
    static Shooting Gun { get { return Find("MyPlayer").GetComponentInChildren<Shooting>(); } }
    static int Played(string path, string clip) { return Get<AudioSource>(path).played.Count(c => c != null && c.name == clip); }
    static void Stand(float x, float z, float yaw)
    {
        Find("MyPlayer").transform.position = new Vector3(x, 1, z);
        Find("MyPlayer").transform.rotation = Quaternion.Euler(0, yaw, 0);
    }
    static void Fire() { Lines("down Fire1", "wait 1", "up Fire1", "wait 1"); }

    [Fact]
    public void SplashAndMenus()
    {
        Boot("wait 299");
        Assert.Equal("Splash", EngineLoop.sceneName);
        Lines("wait 1");
        Assert.Equal("Menu", EngineLoop.sceneName);
        Lines("wait 2");
        Assert.True(Get<Menu>("Canvas/MainMenu").IsOpen);
        Lines("call Canvas ShowMenu Canvas/OptionsMenu", "wait 2");
        Assert.False(Get<Menu>("Canvas/MainMenu").IsOpen);
        Assert.False(Get<CanvasGroup>("Canvas/MainMenu").interactable);
        Assert.True(Get<CanvasGroup>("Canvas/OptionsMenu").blocksRaycasts);
        Get<Slider>("Canvas/OptionsMenu/Slider").value = 42.6f;
        Lines("wait 1");
        Assert.Equal("43", Get<Text>("Canvas/OptionsMenu/Slider/Handle/Text").text);
        Lines("call Canvas ChangeToScene 2", "wait 1");
        Assert.Equal("Arena", EngineLoop.sceneName);
        Boot("wait 301", "call Canvas Quit_Game");
        Assert.True(EngineLoop.quit);
    }

    [Fact]
    public void Connecting()
    {
        Boot("wait 300", "call Canvas ChangeToScene 2", "wait 2");
        Assert.Contains("label Connecting", GUI.drawn);
        Lines("wait 3");
        Assert.Contains("label Joined", GUI.drawn);
        Assert.Contains("OnJoinedLobby\nOnPhotonRandomJoinFailed\nOnJoinedRoom", Out.ToString().Replace("\r", ""));
    }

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

    [Fact]
    public void Moving()
    {
        GameObject me = Join();
        Stand(10, 0, 0);
        Lines("axis Vertical 1", "wait 30", "axis Vertical 0", "wait 1");
        Assert.InRange(me.transform.position.z, 7.4f, 7.6f);
        Lines("down Run", "axis Vertical 1", "wait 20");
        Assert.Equal(25, Pc.vermovementSpeed);
        Lines("up Run", "wait 20");
        float tired = Pc.Stamina;
        Assert.True(tired < 100);
        Lines("down Jump", "wait 1", "up Jump", "wait 10");
        Assert.True(Pc.jump && me.transform.position.y > 1.5f);
        Lines("down Jump", "wait 1", "up Jump");
        Assert.Equal(1, Played("MyPlayer", "walljump"));
        Assert.Equal(tired - 5, Pc.Stamina, 1);
        Lines("axis Vertical 0", "wait 90");
        Assert.True(me.GetComponent<CharacterController>().isGrounded && !Pc.jump);
        Assert.True(Pc.Stamina > tired - 5);
        float z = me.transform.position.z;
        Lines("axis Vertical -1", "down Run", "wait 1", "up Run", "axis Vertical 0", "wait 12");
        Assert.True(Pc.dashCooldown);
        Assert.InRange(z - me.transform.position.z, 3, 4.5f);
        Lines("axis Vertical -1", "down Run", "wait 1", "up Run", "axis Vertical 0", "wait 1");
        Assert.False(Pc.dash);
        Lines("axis Mouse_Y 100", "wait 3", "axis Mouse_Y 0");
        Assert.Equal(Quaternion.Euler(-80, 0, 0), Find("MyPlayer/MainCam").transform.localRotation);
        Lines("down Escape", "wait 1");
        Assert.True(Find("MyPlayer/StatsPanel/Quit").activeSelf);
        Assert.False(me.GetComponent<CharacterController>().enabled);
        Lines("up Escape", "wait 1");
        Assert.True(me.GetComponent<CharacterController>().enabled);
    }

    [Fact]
    public void DamageDeathAndRespawn()
    {
        Join("call MyPlayer TakeDamage 30", "wait 1");
        Assert.Equal(70, Pc.Health);
        Assert.True(Get<GlitchEffect>("MyPlayer/UICAM").enabled);
        Assert.Equal(5, Get<VignetteAndChromaticAberration>("MyPlayer/UICAM").intensity);
        Lines("wait 10");
        Assert.False(Get<GlitchEffect>("MyPlayer/UICAM").enabled);
        Lines("call MyPlayer TakeDamage 50", "wait 130");
        Assert.InRange(Played("MyPlayer", "healthlow"), 2, 3);
        Lines("call MyPlayer TakeDamage 20", "wait 1");
        Assert.Throws<System.InvalidOperationException>(() => Find("MyPlayer"));
        Assert.NotNull(Find("Death_Flash(Clone)"));
        Assert.True(Find("StandbyCamera").activeSelf);
        Lines("wait 121");
        Assert.Equal(100, Pc.Health);
        Assert.False(Find("StandbyCamera").activeSelf);
    }

    [Fact]
    public void Cameras()
    {
        Join("wait 30");
        Assert.True(Find("MyPlayer/MainCam/Cam3rd/Camera3rd").transform.localPosition.z > -0.9f);
        Lines("down POV", "wait 1", "up POV", "down Fire2", "wait 1");
        Assert.True(Get<Camera>("MyPlayer/ScopedCam").enabled);
        Assert.False(Get<Camera>("MyPlayer/FPSCam").enabled);
        Lines("up Fire2", "wait 1");
        Assert.True(Get<Camera>("MyPlayer/FPSCam").enabled && !Get<Camera>("MyPlayer/ScopedCam").enabled);
        Lines("down POV", "wait 1", "up POV", "down Fire2", "wait 1");
        Assert.True(Get<Camera>("MyPlayer/MainCam/Camera3rdzoom").enabled && !Get<Camera>("MyPlayer/MainCam/Cam3rd/Camera3rd").enabled);
        Lines("up Fire2", "down Z", "wait 1");
        Assert.Equal(-0.398f, Find("MyPlayer/MainCam/Camera3rdzoom").transform.localPosition.x);
        Assert.Equal(0.48f, Find("MyPlayer/MainCam/Cam3rd").transform.localPosition.x);
        Assert.Equal(Get<Camera>("MyPlayer/MainCam/Cam3rd/Camera3rd"), Camera.main);
    }

    [Fact]
    public void Weapons()
    {
        Join();
        Stand(10, 0, 0);
        var shots = new[] { ("1", 0, "Bullet(Clone)", 1), ("2", 0, "Smallbullet(Clone)", 2), ("2", 1, "EnforcerBullet(Clone)", 5),
            ("1", 1, "Slugs(Clone)", 6), ("3", 0, "Hook(Clone)", 3), ("4", 0, "JumpNade(Clone)", 4), ("4", 1, "Grenade(Clone)", 7) };
        foreach (var (key, switches, projectile, weapon) in shots)
        {
            Lines("down " + key, "wait 1", "up " + key);
            for (int i = 0; i < switches; i++) Lines("down WepSwitch", "wait 1", "up WepSwitch");
            Lines("wait 100");
            Assert.True((bool)typeof(Shooting).GetField("weapon" + weapon + "equip").GetValue(Gun));
            int before = Gun.bullets;
            Fire();
            Assert.Equal(before - 1, Gun.bullets);
            Assert.True(EngineLoop.Roots().Any(r => r.name == projectile), projectile);
        }
        Lines("axis Mouse_ScrollWheel -1", "wait 1", "axis Mouse_ScrollWheel 0", "wait 100");
        Assert.True(Gun.WeaponNumber == 1 && Gun.weapon6equip);
        Fire();
        Lines("wait 100", "down Reload", "wait 1", "up Reload");
        Assert.Equal(7, Gun.weapon6bullets);
        Lines("wait 50");
        Assert.Equal(8, Gun.weapon6bullets);
        Lines("down WepSwitch", "wait 1", "up WepSwitch", "wait 60", "down Reload", "wait 1", "up Reload");
        Assert.Equal(30, Gun.weapon1bullets);
        Assert.False(Gun.Canfire);
        Lines("wait 120");
        Assert.True(Gun.Canfire);
        Lines("down 2", "wait 1", "up 2", "down POV", "wait 1", "up POV", "down Fire2", "wait 1");
        Assert.False(Find("MyPlayer/StatsPanel/Crosshairs").activeSelf);
        Lines("up Fire2", "wait 1");
        Assert.True(Find("MyPlayer/StatsPanel/Crosshairs").activeSelf);
    }

    [Fact]
    public void Bullets()
    {
        Join();
        Fire();
        Lines("wait 1");
        Assert.Equal(65, Get<Target>("Target1").Hits);
        Assert.True(Find("MyPlayer/StatsPanel/HitMark").activeSelf);
        Lines("wait 60");
        Assert.False(Find("MyPlayer/StatsPanel/HitMark").activeSelf);
        Stand(-9, 0, -90);
        Lines("wait 30");
        Fire();
        Lines("wait 2");
        Assert.Equal(100, Get<Turret_Core>("Hornet_Turret/Hornet/Core").Health);
        Assert.DoesNotContain("Error", Out.ToString());
        Assert.DoesNotContain("Exception", Out.ToString());
    }

    [Fact]
    public void Grapple()
    {
        GameObject me = Join();
        Stand(10, 0, 0);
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
        Lines("wait 50");
        Assert.False(Pc.gravity);
        Vector3 landing = nade.transform.position;
        Lines("wait 20");
        Assert.InRange(me.transform.position.z, landing.z - 0.6f, landing.z);
        Assert.True(Pc.gravity);
        Assert.True(me.GetComponent<NetworkChar>().streams);
        Assert.Equal("teleport", sound.played.Single().name);
    }
}
