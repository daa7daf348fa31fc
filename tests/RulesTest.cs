/*
 * Plays scripted sessions through the statically imported Play helpers and checks the ammo,
 * fire-rate, grenade, turret, gravity, room-joining and name rules. Each test starts with Join or
 * Boot and feeds text commands through Lines. It places the player with Stand, then reads Gun, Pc,
 * Get, Out or GUI.drawn. Find throwing InvalidOperationException is taken as proof that an object
 * is gone.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RulesTest
{
    [Fact]
    public void EmptyClipReloadsByItself()
    {
        Join();
        // With one round left, the next shot empties the clip, so the checks catch the automatic
        // refill to 30 while firing is blocked.
        Gun.weapon1bullets = 1;
        Fire();
        Lines("wait 1");
        Assert.Equal(30, Gun.weapon1bullets);
        Assert.False(Gun.Canfire);
        Lines("wait 40");
        Fire();
        Assert.Equal(30, Gun.bullets);
    }

    [Fact]
    public void FireRateHoldsTheNextShot()
    {
        Join();
        Fire();
        // Ten ticks falls inside the fire-rate hold, so this shot is dropped and the count stays
        // at 29.
        Lines("wait 10");
        Fire();
        Assert.Equal(29, Gun.bullets);
        Lines("wait 20");
        Fire();
        Assert.Equal(28, Gun.bullets);
    }

    [Fact]
    public void NadesNeverReload()
    {
        Join();
        Stand(10, 0, 0);
        // This shot comes from the first weapon, which is why that weapon reads 29 after switching
        // back with key 1.
        Fire();
        Lines("down 4", "wait 1", "up 4", "wait 30");
        Fire();
        Lines("wait 70");
        Fire();
        // A reload press and 200 ticks still leave the grenade slot at 0 with firing blocked.
        Lines("wait 70", "down Reload", "wait 1", "up Reload", "wait 200");
        Assert.Equal(0, Gun.weapon4bullets);
        Assert.False(Gun.Canfire);
        Lines("down 1", "wait 1", "up 1", "wait 10");
        Assert.Equal(29, Gun.weapon1bullets);
    }

    [Fact]
    public void TurretDamageGoesByBulletNameAndPart()
    {
        Join();
        Stand(-9, -0.3f, -90);
        Turret_Core core = Get<Turret_Core>("Hornet_Turret/Hornet/Core");
        Lines("down 2", "wait 1", "up 2", "wait 2");
        Fire();
        Lines("wait 2");
        Assert.Equal(125, core.Health);
        Lines("down WepSwitch", "wait 1", "up WepSwitch", "wait 10");
        Fire();
        Lines("wait 2");
        Assert.Equal(95, core.Health);
        // Raising the aim by 3.22 sends the third shot at another part, and that shot destroys the
        // whole turret.
        Lines("axis Mouse_Y 3.22", "wait 1", "axis Mouse_Y 0", "wait 10");
        Fire();
        Lines("wait 2");
        Assert.Throws<System.InvalidOperationException>(() => Find("Hornet_Turret"));
    }

    [Fact]
    public void TurretsGoOnWithoutThePlayerOrTheShield()
    {
        Join();
        Stand(-14, 0, -90);
        Turret turret = Get<Turret>("Hornet_Turret");
        Lines("wait 40");
        Assert.True(turret.detected);
        // Killing the local player must stop detection and shooting without any exception
        // appearing in Out.
        Lines("call MyPlayer TakeDamage 100", "wait 121");
        Assert.False(turret.detected || turret.shoot);
        Assert.DoesNotContain("Exception", Out.ToString());
        Stand(-9, -0.3f, -90);
        Lines("axis Mouse_Y 1.6", "wait 1", "axis Mouse_Y 0", "wait 30");
        Fire();
        Lines("wait 2", "axis Mouse_Y -1.6", "wait 1", "axis Mouse_Y 0");
        Assert.Throws<System.InvalidOperationException>(() => Find("Hornet_Turret/Hornet/Shield"));
        Stand(-5, 0, -90);
        Lines("down 4", "wait 1", "up 4", "down WepSwitch", "wait 1", "up WepSwitch", "wait 30");
        Fire();
        Lines("wait 160");
        Assert.Throws<System.InvalidOperationException>(() => Find("Hornet_Turret"));
        Assert.DoesNotContain("Exception", Out.ToString());
    }

    [Fact]
    public void OthersNadesAndHooksLeaveMyGravity()
    {
        // RPCs sent to this rifle muzzle path act as the remote player's weapon choice and shot.
        const string muzzle = "remote rpc Player(Clone)/Soldier/AnimationPuppet/globalMove01/Joints01/SpineHipsJoint/SpineAbdomenJoint/SpineChestJoint/SpineSternumJoint/r_shoulder/joint2_1/r_uparm/r_elbow/r_botarm/r_wrist/Digital_Rifle/bullet_spawn_point_Rifle ";
        Join("remote spawn Player -5 1 -5", "wait 2", muzzle + "Weaponeq4", muzzle + "gunshoot");
        for (int i = 0; i < 40; i++)
        {
            Lines("wait 1");
            Assert.True(Pc.gravity);
        }
        Stand(10, 0, 0);
        // The remote hook comes first, and only the local shot 15 ticks later should turn gravity
        // off.
        Lines("down 3", "wait 1", "up 3", "wait 2", muzzle + "Weaponeq3", muzzle + "gunshoot", "wait 15");
        Fire();
        Lines("wait 5");
        for (int i = 0; i < 15; i++)
        {
            Lines("wait 1");
            Assert.False(Pc.gravity);
        }
    }

    [Fact]
    public void OpenRoomIsJoinedWithoutCreatingOne()
    {
        Boot("remote room", "wait 300", "call Canvas ChangeToScene 2", "wait 5");
        // Removing carriage returns lets the newline match hold on any line ending.
        Assert.Contains("OnJoinedLobby\nOnJoinedRoom", Out.ToString().Replace("\r", ""));
        Assert.DoesNotContain("OnPhotonRandomJoinFailed", Out.ToString());
        Assert.Contains("label Joined", GUI.drawn);
    }

    [Fact]
    public void RemoteNameStaysOffTheLocalTag()
    {
        // A remote RPC that sets the tag to Eve must leave the local tag reading Alice.
        Join("remote rpc MyPlayer/NameCanvas/Panel/PlayerNameTag SetText Eve", "wait 2");
        Assert.Equal("Alice", Get<Text>("MyPlayer/NameCanvas/Panel/PlayerNameTag").text);
    }

    [Fact]
    public void EmptyNameSpawnsNobody()
    {
        // SetText with no argument submits an empty name.
        Boot("wait 300", "call Canvas ChangeToScene 2", "wait 5", "call Name_Canvas/NameEntry SetText", "wait 2");
        Assert.Throws<System.InvalidOperationException>(() => Find("MyPlayer"));
        Assert.True(Find("Name_Canvas").activeSelf);
    }
}
