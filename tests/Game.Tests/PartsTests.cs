/*
 * calls the game parts that no scene starts, such as the play-log poster, sound players, item
 * dispensers, data tables and rewards, directly, then checks what they leave in Debug.History,
 * AudioSource.Played, LogServer.Records and the data managers. the log tests set the log URL
 * variable before posting and pump frames through FramesUntilLogged, since an answer is logged
 * only after its POST finishes. Dispose clears that variable again after every test.
 */
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

/* the parts no scene starts: play logs, sound, dispensers, tables, user-info popup, called as the game's scripts would */
public class PartsTests : GameTest
{
    /* in the Title, where no scene load is pending to destroy LogManager's object */
    public PartsTests() { Engine.Run(2.1f); Debug.History.Clear(); }

    /// <summary>
    /// environment variables are process-wide, so the URL a log test sets is removed here before a
    /// later test in the same process can pick it up.
    /// </summary>
    public override void Dispose()
    {
        Environment.SetEnvironmentVariable("SNOWBOARD_LOG_URL", null);
        base.Dispose();
    }

    /* frames until the log answers arrive (the POST runs on its own) */
    private static void FramesUntilLogged(int answers)
    {
        // both an answer ("received …") and a failure ("www error …") count, so a broken request
        // still ends the wait; after 500 tries, about five seconds of sleeps, it returns without
        // failing and the assertions that follow report what is missing. with answers 2 it stops
        // as soon as two such lines are in the history.
        for (int i = 0; i < 500 && Debug.History.Count(s => s.StartsWith("received") || s.StartsWith("www error")) < answers; i++)
        {
            // each frame lets the game check on the request; the short sleep gives the background
            // POST time to finish.
            Engine.Frame();
            Thread.Sleep(10);
        }
    }

    [Fact]
    public void PlayLogsArePostedToTheLogServerAndItsAnswerLogged()
    {
        // the variable takes the URL the started log server gives back, so the two posts below
        // reach it and it keeps a record of each.
        Environment.SetEnvironmentVariable("SNOWBOARD_LOG_URL", LogServer.Start(0));
        try
        {
            LogManager.GetInstance().LogTotalPlayCount("rider7", 12);
            LogManager.GetInstance().LogCheckPurchase("rider7", "board_type_3");
            FramesUntilLogged(2);
        }
        finally { LogServer.Stop(); }
        // each record is the requested page followed by the JSON body; the count 12 is posted as
        // the string "12".
        Assert.Contains("logPlayCount.php {\"ID\":\"rider7\",\"playCount\":\"12\"}", LogServer.Records);
        Assert.Contains("logCheckPurchase.php {\"ID\":\"rider7\",\"purchaseSku\":\"board_type_3\"}", LogServer.Records);
        // each answer is logged under the name of the method that posted, with the server's reply
        // as it came.
        Assert.Contains("received LogTotalPlayCountToServer data : {\"result\":\"ok\"}", Debug.History);
        Assert.Contains("received LogCheckPurchaseToServer data : {\"result\":\"ok\"}", Debug.History);
    }

    [Fact]
    public void PlayLogWithoutServerLogsTheError()
    {
        // nothing is expected to answer at this address, so the request fails and the failure is
        // what gets logged.
        Environment.SetEnvironmentVariable("SNOWBOARD_LOG_URL", "http://127.0.0.1:1/project_w001/log/");
        LogManager.GetInstance().LogTotalPlayCount("rider7", 1);
        FramesUntilLogged(1);
        // the message must carry some text after its prefix, not the prefix alone.
        Assert.Contains(Debug.History, s => s.StartsWith("www error : ") && s.Length > "www error : ".Length);
    }

    [Fact]
    public void SoundManagerPlaysMusicLoopedAndSoundsOnEnable()
    {
        SoundManager sound = SoundManager.GetInstance();
        AudioSource source = sound.GetComponent<AudioSource>();
        sound.PlayMusic(Kit.Clip("lobby_bgm"));
        Assert.True(source.isPlaying && source.loop);
        Assert.Equal(1f, source.volume);
        // stopping and a null clip add nothing to AudioSource.Played; the null clip only logs its
        // complaint, which becomes the newest history line.
        sound.StopMusic();
        Assert.False(source.isPlaying);
        sound.PlayMusic(null);
        Assert.Equal("AudioClip is null!", Debug.History.Last());

        PlaySoundWhenEnabled popup = null;
        // the component is made inside Engine.Build, so its first enabling plays the clip once;
        // switching the object off and on below plays it again, giving the two popup_open entries
        // after lobby_bgm.
        Engine.Build(() => popup = Kit.Add<PlaySoundWhenEnabled>(Kit.Go("Popup"), p => p._Audio = Kit.Clip("popup_open")));
        popup.gameObject.SetActive(false);
        popup.gameObject.SetActive(true);
        Assert.Equal(new[] { "lobby_bgm", "popup_open", "popup_open" }, AudioSource.Played);
    }

    [Fact]
    public void MusicAndEffectPlayersObeyTheOptions()
    {
        BGMPlayer bgm = null;
        EffectSoundPlayer effects = null;
        Engine.Build(() =>
        {
            bgm = Kit.Add<BGMPlayer>(Kit.Go("BGMPlayer"), b => b._BGMs = new[] { Kit.Clip("bgm") });
            effects = Kit.Add<EffectSoundPlayer>(Kit.Go("EffectSoundPlayer"), e =>
            {
                e._EffectSounds = new[] { Kit.Clip("start"), Kit.Clip("landing") };
                e._CommandSounds = new[] { Kit.Clip("command_1") };
            });
        });
        effects.Init();
        LocalGameData options = DataManager.GetInstance().GetLocalGameData();
        bgm.PlayRandomBGM();
        // the second landing right after the first is dropped as a duplicate; after 1.1 s of run
        // time the same sound plays again.
        effects.PlayNotDuplicatedSound(eEffectSound.EFFECT_LANDING, 1f);
        effects.PlayNotDuplicatedSound(eEffectSound.EFFECT_LANDING, 1f);
        effects.PlayCommandSound(ECommandSound.COMMAND_1, 1f);
        Assert.True(bgm.GetComponent<AudioSource>().loop);
        Engine.Run(1.1f);
        effects.PlayNotDuplicatedSound(eEffectSound.EFFECT_LANDING, 1f);
        // EFFECT_JUMP_GOOD has no clip among the two effect sounds given, and nothing is added to
        // the played list for it.
        effects.PlayNotDuplicatedSound(eEffectSound.EFFECT_JUMP_GOOD, 1f);
        // with both options off, neither the music, the start sound nor the command sound plays,
        // so the list ends at the second landing: bgm, landing, command_1, landing.
        options.SaveBgmOn(false);
        options.SaveEffectOn(false);
        bgm.PlayRandomBGM();
        effects.PlayNotDuplicatedSound(eEffectSound.EFFECT_START, 1f);
        effects.PlayCommandSound(ECommandSound.COMMAND_1, 1f);
        Assert.Equal(new[] { "bgm", "landing", "command_1", "landing" }, AudioSource.Played);
    }

    [Fact]
    public void DispensersSpawnSetZeroByNameAndSetsComeInOrder()
    {
        ItemBatcher batcher = null;
        GameObject[] sets = null;
        Engine.Build(() =>
        {
            // the root carries the item-batcher tag and holds the dispenser package, the custom
            // batcher, the set package and the batcher itself.
            GameObject root = Kit.Go("ItemBatcher", null, SnowboardDefinitions.TAG_ITEM_BATCHER);
            DispenserPackage package = Kit.Child<DispenserPackage>(root, "DispenserPackage", p => p._DispenserPrefabs = new[] { "Coin", "Ruby", "Rock" }
                .Select(n => new DispenserItem { _Name = n, _Dispenser = Engine.Prefab(Kit.Go(n + "Dispenser")) }).ToArray());
            Kit.Add<CustomItemBatcher>(root, c =>
            {
                c._DispenserPackage = package;
                // one batch naming three dispensers for each side, from first to third.
                c._Batches = new[] { new DispenserBatch { _Left1StName = "Coin", _Left2ndName = "Ruby", _Left3rdName = "Rock", _Right1StName = "Rock", _Right2ndName = "Coin", _Right3rdName = "Ruby" } };
            });
            sets = new[] { "SetA", "SetB", "SetC" }.Select(n => Engine.Prefab(Kit.Go(n))).ToArray();
            DispenserSetPackage setPackage = Kit.Child<DispenserSetPackage>(root, "DispenserSets", p => p._DispenserSets = sets);
            // the set order 2, 0 decides which set prefab comes next.
            batcher = Kit.Add<ItemBatcher>(root, b => { b._DispenserSets = setPackage.gameObject; b._DispenserOrder = new[] { 2, 0 }; });
        });
        // one frame runs the components' startup, which spawns batch zero.
        Engine.Frame();

        // the spawned dispensers are gathered under an object left with Unity's default name.
        Transform spawned = GameObject.Find("New Game Object").transform;
        // left dispensers stand at x -5 and right ones at x 5, the first, second and third at y 0,
        // 5 and 10; each name is cut back to its item by dropping "Dispenser(Clone)".
        Assert.Equal(new[] { "Coin (-5, 0)", "Ruby (-5, 5)", "Rock (-5, 10)", "Rock (5, 0)", "Coin (5, 5)", "Ruby (5, 10)" },
            spawned.Cast<Transform>().Select(t => t.name.Replace("Dispenser(Clone)", "") + " (" + t.position.x + ", " + t.position.y + ")"));
        // the order repeats once used up: four calls give sets 2, 0, 2, 0.
        Assert.Equal(new[] { sets[2], sets[0], sets[2], sets[0] }, Enumerable.Range(0, 4).Select(_ => batcher.GetNextDispenserSetType()));
    }

    [Fact]
    public void SkillAndUserTablesGiveTheirRows()
    {
        JumpSkillDataSetData jumps = new JumpSkillDataSetData();
        // each table loads from its data file before use.
        jumps.LoadFromFile("Data/JumpSkillDataSetData");
        GripSkillSetData grips = new GripSkillSetData();
        grips.LoadFromFile("Data/GripSkillSetData");
        // at level 2 exactly one skill is expected, at level 6 any one from a range of the enum.
        Assert.Equal(EJumpSkillType.SKILL_SPIN90_01, jumps.GetRandomSkill(2));
        Assert.InRange(jumps.GetRandomSkill(6), EJumpSkillType.SKILL_SPIN540_01, EJumpSkillType.SKILL_SPIN0Z360_01);
        // the draws are random, so all 40 under level 4 must stay within INDY..TAIL_GRAB, and 60
        // under level 5 must include at least one at STALEFISH or beyond.
        Assert.All(Enumerable.Range(0, 40).Select(_ => grips.GetRandomSkillUnderLv(4)), g => Assert.InRange(g, EJumpSkillType2.SKILL2_INDY, EJumpSkillType2.SKILL2_TAIL_GRAB));
        Assert.Contains(Enumerable.Range(0, 60).Select(_ => grips.GetRandomSkillUnderLv(5)), g => g >= EJumpSkillType2.SKILL2_STALEFISH);

        ItemCsvManager csv = DataManager.GetInstance().GetCsvManager();
        // ruby cost for grade B at master level 3 is 60, for grade SSSSS at level 0 nothing; skill
        // score 3 gives 300 and 40 gives 1000.
        Assert.Equal(60, csv.GetRubyConsumeCsv(EBoardGrade.B).GetRubyConsumeByMasterLv(3));
        Assert.Equal(0, csv.GetRubyConsumeCsv(EBoardGrade.SSSSS).GetRubyConsumeByMasterLv(0));
        Assert.Equal(300, csv.GetSkillScore(3).GetScore());
        Assert.Equal(1000, csv.GetSkillScore(40).GetScore());

        UserCsvDataManager users = DataManager.GetInstance().GetUserCsvDataManager();
        // 250 exp falls in the row shown as level 3; exp past every row gives null rather than the
        // last row, which has level 9.
        Assert.Equal(3, users.GetUserCsvWithExp(250).GetLvForDisplay());
        Assert.Null(users.GetUserCsvWithExp(99999));
        Assert.Equal(9, users.GetLastUserCsvDataLv().GetLv());
        Assert.Equal(600, users.GetUserCsvDataLv(3).GetNeedExp());
        Assert.Equal(10, users.GetUserCsvDataPlayTimes().GetPlayCouponNum());
    }

    [Fact]
    public void PlayDayRewardBonusAndBoardTitle()
    {
        DataManager data = DataManager.GetInstance();
        // a fresh save's next play-day reward is character 7; at 11 play days it becomes tail 2.
        DataManager.sPlayDayRewardInfo reward = data.GetNextPlayDayRewardInfo();
        Assert.Equal((ERewardItemType.REWARD_CHARACTER, 7), (reward.ItemType, reward.ItemID));
        data.GetPlayerData().GetStatusData().SetPlayDays(11);
        reward = data.GetNextPlayDayRewardInfo();
        Assert.Equal((ERewardItemType.REWARD_TAIL, 2), (reward.ItemType, reward.ItemID));
        // once tail 2 is owned the next reward moves on to item 3; at 71 days there is no reward
        // left.
        data.GetMyInventory().AddNewTail(2);
        Assert.Equal(3, data.GetNextPlayDayRewardInfo().ItemID);
        data.GetPlayerData().GetStatusData().SetPlayDays(71);
        Assert.Null(data.GetNextPlayDayRewardInfo());

        // owning board 5 raises the total bonus from 1 to 2, compared to three decimals.
        Assert.Equal(1f, data.GetTotalBonusPercent(), 3);
        data.GetMyInventory().AddNewBoard(5);
        Assert.Equal(2f, data.GetTotalBonusPercent(), 3);
        // board titles by count: 1, 2, 9, 15 and 200 give the five titles in order.
        Assert.Equal(new[] { "TRAINEE", "STARTER", "BEGINNER", "TEACHER", "BOARD MACHINA" }, new[] { 1, 2, 9, 15, 200 }.Select(data.CheckBoardTitle));
    }
}
