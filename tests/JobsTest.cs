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
}
