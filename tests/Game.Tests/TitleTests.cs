/*
 * walks the start of the game: Warning handing on to Title after two seconds, Title's start button
 * leading to Lobby, the language popup and daily check, and the option check boxes. a restart
 * through Host.Start and DataManager.ResetInstance shows the options are kept, and a MainGame load
 * shows lefty mode and the effect option taking hold there.
 */
using UnityEngine;
using Xunit;

public class TitleTests : GameTest
{
    [Fact]
    public void WarningLoadsTitleAfterTwoSecondsAndTitleGoesToLobby()
    {
        // a wait that is not a number answers with a message; the scene still changes only between
        // 1.9 s and 2.1 s.
        Assert.Equal("no number soon\n", Run("wait soon"));
        Engine.Run(1.9f);
        Assert.Equal("Warning", Engine.SceneName);
        Engine.Run(0.2f);
        Assert.Equal("Title", Engine.SceneName);
        Assert.Equal("Title", DataManager.GetInstance().GetCurrentScene());

        Run("click StartButton");
        Assert.Equal("Lobby", Engine.SceneName);
        Assert.Equal("Title", DataManager.GetInstance().GetPrevScene());
    }

    [Fact]
    public void LanguageSelectionOpensAndClosesAndDailyCheckShows()
    {
        Engine.Run(2.1f);
        Assert.True(GameObject.Find("Title/DailyCheckPopup").activeInHierarchy);
        Assert.Null(GameObject.Find("Title/LanguageSelection"));
        Run("click LanguageButton");
        Assert.Contains("LanguageSelection/Label", Host.Show());
        Run("click CloseButton");
        Assert.Null(GameObject.Find("Title/LanguageSelection"));
    }

    [Fact]
    public void OptionCheckBoxesToggleAndAreKeptAcrossRestarts()
    {
        Engine.Run(2.1f);
        Assert.NotNull(GameObject.Find("EFFECT/Check"));
        Assert.Null(GameObject.Find("LEFTY_HAND/Check"));

        Run("click EFFECT", "click LEFTY_HAND");
        Assert.Null(GameObject.Find("EFFECT/Check"));
        Assert.NotNull(GameObject.Find("LEFTY_HAND/Check"));
        Assert.False(DataManager.GetInstance().GetLocalGameData().IsEffectOn());

        // restarting the host on the same directory and reloading the data brings the changed
        // options back.
        Host.Start(Dir);
        DataManager.ResetInstance();
        Engine.Run(2.1f);
        Assert.False(DataManager.GetInstance().GetLocalGameData().IsEffectOn());
        Assert.True(DataManager.GetInstance().GetLocalGameData().IsLeftHand());
        Assert.Null(GameObject.Find("EFFECT/Check"));
        Assert.NotNull(GameObject.Find("MUSIC/Check"));

        Load("MainGame");
        // lefty mode moves the command buttons to x 500; with effects off the start sound is not
        // played.
        Assert.Equal(500f, Find<CommandController>("CommandController").transform.FindChild("CommandButtons").localPosition.x);
        Run("wait 1.5");
        Assert.True(SnowboardDefinitions.GetPlayerController().HasPassedStartLine());
        Assert.DoesNotContain("EFFECT_START", AudioSource.Played);
    }
}
