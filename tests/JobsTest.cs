using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class JobsTest
{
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
        Lines("call Canvas_dummy x", "wait 1");
    }
}
