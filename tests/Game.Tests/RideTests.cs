/*
 * plays MainGame through keys and clicks, as a player would. StartRide counts one play so the
 * tutorial is skipped, while loading MainGame alone starts the tutorial. NextCommand waits for a
 * fresh command, and PlayCommand enters its keys and then Space once the timing circle has shrunk
 * to a chosen scale, which picks the judge. Until pumps frames against a game-time limit. the
 * tests cover the stage, scoring and combos, a failed command ending the game, pausing, the
 * tutorial, wrong keys by board grade, and grinding on landing.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RideTests : GameTest
{
    static PlayerControl Rider { get { return SnowboardDefinitions.GetPlayerController(); } }
    static CommandPlayer Commands { get { return Rider.GetCommandPlayer(); } }
    static bool Shown(string path) { return GameObject.Find(path) != null; }
    static string Text(string path) { return Find<UILabel>(path).text; }
    /// <summary>
    /// K_1 maps to the left arrow, any other key to the right.
    /// </summary>
    static string Key(ECommandKeyType key) { return key == ECommandKeyType.K_1 ? "key LeftArrow" : "key RightArrow"; }

    static void Until(Func<bool> done, float seconds = 15)
    {
        // the limit is in game time; done is checked before each frame, so a condition already
        // true costs no frame, and the assertion fails the test once the limit passes.
        for (float end = Time.time + seconds; !done(); Engine.Frame()) Assert.True(Time.time < end, "timed out");
    }

    /* a game without the tutorial: the save has played once */
    static void StartRide()
    {
        DataManager.GetInstance().GetPlayerData().GetStatusData().IncreaseGamePlayTimes();
        Load("MainGame");
    }

    static CommandSet NextCommand()
    {
        // a command counts as next only while playing, unfinished and not yet succeeded, so a call
        // right after a jump does not return the command just played.
        Until(() => Commands.IsPlaying() && !Commands.GetCurrentCommandSet().IsProcessDone() && !Commands.IsSucceeded());
        return Commands.GetCurrentCommandSet();
    }

    /* the next command's keys, then Space once the timing circle has shrunk to the scale */
    static void PlayCommand(float scale)
    {
        // the scale picks the judge, as traced in the tests: 1.01 gives GREAT, 1.08 GOOD, 0.86
        // NOT_BAD and 3 FAILURE.
        Run(NextCommand()._KeyList.Select(Key).ToArray());
        Until(() => Find<CommandTimingIndicator>("Indicator").GetCircleScale() <= scale);
        Run("key Space");
    }

    [Fact]
    public void RideBuildsTheStageStartsAtTheLineJumpsAtEachEdgeLandsAndFinishes()
    {
        StartRide();
        // nine map parts sorted by z; the last sits at 8 × 29.99 = 239.92.
        Transform[] parts = UnityEngine.Object.FindObjectsOfType(typeof(MapAdditionalInfo)).Select(p => ((Component)p).transform).OrderBy(p => p.position.z).ToArray();
        Assert.Equal(9, parts.Length);
        Assert.Equal(8 * 29.99f, parts[8].position.z, 2);
        // the lamps follow the map creator's private light flag, read through Field.
        bool lightOn = (bool)Field(UnityEngine.Object.FindObjectOfType<MapCreator>(), "_isLightOn");
        Assert.All(parts, p => Assert.Equal(lightOn, p.FindChild("Lamp").gameObject.activeSelf));
        Assert.True(Shown("InGameMenuPanel/Ready") && !Shown("InGameMenuPanel/Start"));

        // after 1.5 s KeypadEnter sets off, and no ruby has been picked up by then.
        Run("wait 1.5", "key KeypadEnter");
        Assert.Equal(0, DataManager.GetInstance().GetObtainedRubyNum());
        Assert.True(Rider.HasPassedStartLine() && Shown("InGameMenuPanel/Start"));
        Assert.Contains("EFFECT_START", AudioSource.Played);
        Assert.Contains(AudioSource.Played, clip => clip.StartsWith("bgm_ride"));

        // a GREAT first command jumps with the rider at x 12, then lands with the landing sound,
        // board particles and trigger, and scores a bonus shown on the HUD.
        PlayCommand(1.01f);
        Until(() => Rider.IsJumpingUp());
        Assert.Equal(12f, Rider.transform.position.x);
        Until(() => Rider.IsBoarding());
        Assert.Contains("EFFECT_LANDING", AudioSource.Played);
        Assert.True(Find<ParticleSystem>("BoardCenter/Particle(Clone)").isPlaying);
        Assert.Contains("Landing", Rider.GetAnimator().Triggers);
        int score = Rider.GetPlayerInfoSystem().GetTotalScore();
        Assert.True(score > 0);
        Assert.Equal(score.ToString(), Text("HUD/TotalScore"));
        Assert.Contains(Text("AddScoreInfo/Title"), new[] { "SUCCESS BONUS", "SUPER GRIP BONUS" });
        // the camera has followed to within 10 units of its target.
        Assert.True(Vector3.Distance(Camera.main.transform.position, Rider.GetCameraTarget().transform.position) < 10f);

        // three more commands finish the run and master the equipped board.
        for (int i = 0; i < 3; ++i) PlayCommand(1.01f);
        Until(() => Shown("Finish/FinishSuccess"));
        Assert.True(Find<ParticleSystem>("BoardCenter/Particle(Clone)").PlayCount > 1);
        Assert.True(DataManager.GetInstance().GetMyInventory().GetEquippedBoard().IsMaster);
        // the second part now lies past what was the last, so parts are moved on ahead as the ride
        // goes.
        Assert.True(parts[1].position.z > parts[8].position.z);
        score = Rider.GetPlayerInfoSystem().GetTotalScore();
        // 3.1 s after the finish Result loads with the score handed on.
        Run("wait 3.1");
        Assert.Equal("Result", Engine.SceneName);
        Assert.Equal(score, DataManager.GetInstance().GetLastGameScore());
    }

    [Fact]
    public void CommandKeysAndConfirmTimingAreJudgedAndScoredAndAFailedCommandEndsTheGame()
    {
        StartRide();
        CommandSet command = NextCommand();
        // the hierarchy dump lists each key item with its image name between brackets, and that
        // name is taken from each CommandItem line.
        string[] keys = Host.Show().Split('\n').Where(l => l.Contains("CommandItem(Clone)/Key")).Select(l => l.Split('[', ']')[1]).ToArray();
        Assert.Equal(command._KeyList.Select(k => k == ECommandKeyType.K_1 ? "key_left" : "key_right"), keys);
        Run(Key(command._KeyList[0]));
        // the first key alone raises the shown power to 10.
        Assert.Equal("POWER 10", Text("JumpPower/Label"));
        Run(command._KeyList.Skip(1).Select(Key).ToArray());
        Assert.True(Shown("ConfirmButtons/JumpButton") && Shown("Indicator/Circle"));
        Until(() => Find<CommandTimingIndicator>("Indicator").GetCircleScale() <= 1.01f);
        Run("key Space");
        Assert.Equal(EConfirmJudgeResult.JUDGE_GREAT, Commands.GetFinalJudgeResult());
        Assert.True(Shown("JudgeEffects/Great"));
        Assert.Contains("EFFECT_JUDGE_GREAT", AudioSource.Played);
        Until(() => Rider.IsBoarding() && !Commands.IsPlaying());
        Animator skill = GameObject.FindGameObjectWithTag(SnowboardDefinitions.TAG_SKILLANIM_OBJECT).GetComponent<Animator>();
        // a one-key command ends on the Idle skill animation, longer ones on Spin_90_01; a GREAT
        // scores 355 per key with the starting board.
        Assert.Equal(command.GetKeyNum() == 1 ? "Idle" : "Spin_90_01", skill.Triggers.Last());
        Assert.Equal(355 * command.GetKeyNum(), Rider.GetPlayerInfoSystem().GetTotalScore());
        Assert.Equal("X 1", Text("Combo/Count"));

        // GOOD keeps the combo, which reaches 2; NOT_BAD resets it to 0.
        PlayCommand(1.08f);
        Assert.Equal(EConfirmJudgeResult.JUDGE_GOOD, Commands.GetFinalJudgeResult());
        Until(() => Rider.IsJumpingUp());
        Assert.Equal(2, Commands.GetComboCount());
        PlayCommand(0.86f);
        Assert.Equal(EConfirmJudgeResult.JUDGE_NOT_BAD, Commands.GetFinalJudgeResult());
        Until(() => Rider.IsJumpingUp());
        Assert.Equal(0, Commands.GetComboCount());

        // pressing while the circle is still at scale 3 fails, which ends the game with the
        // grinding sound and the FinishFail panel, and leaves the board not mastered.
        PlayCommand(3f);
        Assert.Equal(EConfirmJudgeResult.JUDGE_FAILURE, Commands.GetFinalJudgeResult());
        Assert.True(Shown("JudgeEffects/Failed"));
        Until(() => Rider.IsGameOver());
        Assert.Contains("EFFECT_GRINDING", AudioSource.Played);
        Until(() => Shown("Finish/FinishFail"));
        Assert.False(DataManager.GetInstance().GetMyInventory().GetEquippedBoard().IsMaster);

        /* a judge within a second of the last: the last is hidden, the new one shows its full second */
        CommandEffectPlayer judges = Find<CommandEffectPlayer>("JudgeEffects");
        // GOOD is hidden once GREAT plays 0.5 s later, and GREAT is still shown 0.6 s after that,
        // more than a second after the GOOD.
        judges.PlayEffect(EConfirmJudgeResult.JUDGE_GOOD);
        Run("wait 0.5");
        judges.PlayEffect(EConfirmJudgeResult.JUDGE_GREAT);
        Assert.False(Shown("JudgeEffects/Good"));
        Run("wait 0.6");
        Assert.True(Shown("JudgeEffects/Great"));
        Run("wait 3.1");
        Assert.Equal("Result", Engine.SceneName);
    }

    [Fact]
    public void PauseStopsTheRideResumeCountsDownAndQuitGoesToTheLobby()
    {
        StartRide();
        // pause is disabled until the ride starts; four tries are shown at the start and three
        // after the first jump.
        Assert.False(Find<UIButton>("Menu/PauseButton").isEnabled);
        Run("wait 1.5");
        Assert.Equal("4", Text("StandardMenu/CurrentTry"));
        // while paused the rider stays put; after resuming, img_3 shows at 0.5 s and img_2 at 1.5
        // s, and by 3.1 s the countdown is gone and the rider moves.
        Run("click PauseButton");
        Vector3 at = Rider.transform.position;
        Run("wait 1");
        Assert.True(Shown("Pause_PopUP") && at == Rider.transform.position);
        Run("click ResumeButton", "wait 0.5");
        Assert.True(Shown("Pop_Continue/img_3") && at == Rider.transform.position);
        Run("wait 1");
        Assert.True(Shown("Pop_Continue/img_2") && !Shown("Pop_Continue/img_3"));
        Run("wait 1.6");
        Assert.True(!Shown("Pop_Continue") && at != Rider.transform.position);

        // the first scored jump beats the stored best, showing the best-score effect and playing
        // its crowd sound.
        Assert.False(Shown("Menu/BestScoreEffect"));
        PlayCommand(1.01f);
        Until(() => Rider.IsJumpingUp());
        Run("wait 0.1");
        Assert.Equal("3", Text("StandardMenu/CurrentTry"));
        Assert.True(Shown("Menu/BestScoreEffect"));
        Assert.Contains("EFFECT_SPECTATORS_BEST_SCORE", AudioSource.Played);

        // quit asks first: No closes the question and 3.1 s later the ride is no longer paused,
        // while Yes goes straight to Lobby.
        Run("click PauseButton", "click QuitButton");
        Assert.True(Shown("Pause_Stop") && !Shown("Pause_PopUP"));
        Run("click NoButton", "wait 3.1");
        Assert.False(Rider.IsPaused());
        Run("click PauseButton", "click QuitButton", "click YesButton");
        Assert.Equal("Lobby", Engine.SceneName);
    }

    [Fact]
    public void FirstGameTutorialSpeaksTriesAgainAfterAFailureAndIsDoneAfterASuccess()
    {
        // loading alone leaves the save unplayed, so the tutorial speaks.
        Load("MainGame");
        Assert.Equal("Welcome! Let's learn to ride.", Text("SpeechBubble/Label"));
        CommandSet command = NextCommand();
        Run("wait 0.1");
        Assert.Equal("Push the indicated button!", Text("SpeechBubble/Label"));
        Assert.True(Shown(command._KeyList[0] == ECommandKeyType.K_1 ? "SpeechBubble/LeftFinger" : "SpeechBubble/RightFinger"));
        // pressing nothing lets the command lapse until the bubble says Try again!
        Until(() => Text("SpeechBubble/Label") == "Try again!");

        // a reload retries, this time clicking the on-screen keys, after which the ride pauses for
        // a second with the JUMP hint.
        Load("MainGame");
        Run(NextCommand()._KeyList.Select(k => k == ECommandKeyType.K_1 ? "click LeftKey" : "click RightKey").ToArray());
        Run("wait 0.1");
        Assert.Equal("Push JUMP when the circles overlap!", Text("SpeechBubble/Label"));
        Assert.True(Shown("SpeechBubble/JumpFinger") && !Shown("SpeechBubble/LeftFinger") && Rider.IsPaused());
        Run("wait 1");
        Assert.False(Rider.IsPaused());
        Until(() => Find<CommandTimingIndicator>("Indicator").GetCircleScale() <= 1.01f);
        // a JUMP click at the overlap ends the tutorial with the closing line once the rider
        // jumps.
        Run("click JumpButton");
        Until(() => Rider.IsJumpingUp());
        Assert.Equal("Well done! Now it is time to start.", Text("SpeechBubble/Label"));
    }

    [Fact]
    public void AWrongKeyCutsTheCommandShortOnLowGradeBoardsAndFailsItOnHighGradeOnes()
    {
        MyInventory inventory = DataManager.GetInstance().GetMyInventory();
        // board 0 is the low-grade case and board 5 the high-grade one; each command's skill level
        // is set to 3 first.
        foreach (int board in new[] { 0, 5 })
        {
            if (board > 0) { inventory.AddNewBoard(board); inventory.EquipBoard(board); }
            inventory.GetEquippedBoard().GetCommandList().GetAllComboList().ForEach(c => c.SetSkillLevel(3));
            // StartRide counts a play once; the second pass only loads, as the save has already
            // played.
            if (board == 0) StartRide(); else Load("MainGame");
            CommandSet command = NextCommand();
            // the second key is turned to its opposite.
            ECommandKeyType wrong = command._KeyList[1] == ECommandKeyType.K_1 ? ECommandKeyType.K_2 : ECommandKeyType.K_1;
            Run(Key(command._KeyList[0]), Key(wrong));
            // on board 0 the command ends early as a success with JUMP shown; on board 5 it fails;
            // either way the jump level stays LEVEL1.
            Assert.Equal(board == 0, Commands.IsSucceeded());
            Assert.Equal(board == 0, Shown("ConfirmButtons/JumpButton"));
            Assert.Equal(board != 0, Shown("JudgeEffects/Failed"));
            Assert.Equal(eJumpLevel.LEVEL1, Rider.GetCurrentJumpLevel());
        }
    }

    [Fact]
    public void AGreatJumpScoresTheGradeBonusAndAStylishKeyWithSpaceAsItLandsGrindsTheLip()
    {
        MyInventory inventory = DataManager.GetInstance().GetMyInventory();
        inventory.AddNewBoard(2);
        inventory.EquipBoard(2);
        StartRide();
        int keys = NextCommand().GetKeyNum();
        PlayCommand(1.01f);
        Until(() => Rider.IsJumpingDown() && !Rider.IsInAir());
        // board 2 scores 415 per key for a GREAT, against 355 with the starting board.
        Assert.Equal(415 * keys, Rider.GetPlayerInfoSystem().GetTotalScore());
        // a stylish key alone as the rider lands does not grind.
        Run("key RightArrow");
        Assert.False(Rider.IsGrinding());
        PlayCommand(1.01f);
        Until(() => Rider.IsJumpingDown() && !Rider.IsInAir());
        // the left arrow and Space given in one step are taken without complaint; the rider grinds
        // with its sound and trigger, then lands without a game over.
        Assert.Equal("", Run("key LeftArrow Space"));
        Assert.True(Rider.IsGrinding());
        Assert.Contains("EFFECT_GRINDING", AudioSource.Played);
        Assert.Contains("Grinding", Rider.GetAnimator().Triggers);
        Until(() => Rider.IsBoarding());
        Assert.False(Rider.IsGameOver());
    }
}
