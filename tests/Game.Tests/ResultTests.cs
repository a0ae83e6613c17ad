/*
 * drives the Result and GiftItem scenes as a finished ride leaves them. EndGame writes what
 * MainGame would hand over, then each test loads a scene and checks labels, sounds, animator
 * triggers and scene changes through Run and Find on the live hierarchy. saving is proven by
 * reading a fresh PlayerData or by DataManager.ResetInstance, after which the Data and Status
 * properties reach the new instance. one test enters Result through ChangeScene instead, so it can
 * add a popup before the count-up.
 */
using UnityEngine;
using Xunit;

public class ResultTests : GameTest
{
    /// <summary>
    /// both properties call GetInstance on every use, so after ResetInstance they read the reloaded
    /// data rather than a kept reference.
    /// </summary>
    static DataManager Data { get { return DataManager.GetInstance(); } }
    static PlayerData.PlayerStatusData Status { get { return Data.GetPlayerData().GetStatusData(); } }

    /* what MainGame leaves behind: the score, the board's progress, and the scene it changed from */
    static void EndGame(int score, bool master, int clearIndex = 0)
    {
        Data.SetLastGameScore(score);
        SnowboardItemData board = Data.GetMyInventory().GetEquippedBoard();
        // the master flag and the cleared command index decide whether Result shows the master
        // icon or a clear percentage.
        board.IsMaster = master;
        board.SetClearPlayedCommandIndex(clearIndex);
        Data.ChangeScene("MainGame");
    }

    [Fact]
    public void ResultCountsThePlayCountsUpTheScoreSavesAndGoesToGift()
    {
        // exp 50 shows as 50/100 and a half-filled slider after the count-up; clear index 2 shows
        // as 50 %.
        Status.SetExp(50);
        EndGame(1500, false, 2);
        Load("Result");
        // loading Result counts the play and takes 1500 as best score, playing the best-score
        // sound at once.
        Assert.Equal(1, Status.GetGamePlayTimes());
        Assert.Equal(1500, Status.GetBestScore());
        Assert.Contains("obtained_best_score", AudioSource.Played);

        // the score labels count up and read their final values after 1.1 s.
        Run("wait 1.1");
        Assert.Equal("1500", Find<UILabel>("StandardResultPanel/Score").text);
        Assert.Equal("1500", Find<UILabel>("StandardResultPanel/BestScore").text);
        Assert.Equal("50/100", Find<UILabel>("ExpSlider/Exp").text);
        Assert.Equal(0.5f, Find<UISlider>("StandardResultPanel/ExpSlider").value);
        Assert.Equal("50 %", Find<UILabel>("BoardClearInfo/Percent").text);
        Assert.Null(GameObject.Find("BoardMasterIcon"));
        Assert.Null(GameObject.Find("BestScoreMark"));

        // a new PlayerData read from storage shows that Result saved the play count and best
        // score.
        PlayerData saved = new PlayerData();
        Assert.True(saved.LoadStatus());
        Assert.Equal(1, saved.GetStatusData().GetGamePlayTimes());
        Assert.Equal(1500, saved.GetStatusData().GetBestScore());

        // GiftItem hands on to Lobby at once when the board is not mastered, so by the time the
        // click returns GiftItem is already the previous scene.
        Run("click NextButton");
        Assert.Equal("GiftItem", DataManager.GetInstance().GetPrevScene());
    }

    [Fact]
    public void MasteredBoardShowsMasterIconThenGiftGivesNextBoardAndLobbyLoadsAfterThreeSeconds()
    {
        EndGame(800, true);
        Load("Result");
        // a mastered board swaps the clear info for the master icon and fires the BoardMaster
        // trigger.
        Assert.NotNull(GameObject.Find("BoardMasterIcon"));
        Assert.Null(GameObject.Find("BoardClearInfo"));
        Assert.Contains("BoardMaster", Find<Animator>("StandardResultPanel").Triggers);

        // the gift for mastering board 0 is board 1, FROSTBITE, shown with grade C.
        Run("click NextButton", "wait 0.1");
        Assert.Equal("FROSTBITE", Find<UILabel>("RewardPopup/ItemName").text);
        Assert.Equal("board_1", Find<UITexture>("RewardPopup/ItemIcon").mainTexture.name.Replace(".png", ""));
        Assert.NotNull(GameObject.Find("GradePack/C"));
        Assert.Null(GameObject.Find("GradePack/B"));

        // GiftItem stays for 2.5 s and has gone on to Lobby by 3 s.
        Run("wait 2.5");
        Assert.Equal("GiftItem", Engine.SceneName);
        Run("wait 0.5");
        Assert.Equal("Lobby", Engine.SceneName);
        Assert.Equal("Lobby", Data.GetCurrentScene());

        // after reloading, board 1 is equipped and recorded as the last unlocked.
        DataManager.ResetInstance();
        Assert.Equal(1, Data.GetMyInventory().GetEquippedBoard()._ID);
        Assert.Equal(1, Status.GetLastUnlockBoardIndex());
    }

    [Fact]
    public void BestScoreStaysWhenNotHigherAndCountUpWaitsForThePopup()
    {
        Status.SetBestScore(2000);
        EndGame(1500, false);
        // ChangeScene plus a single frame brings Result up, so the popup is added right as it
        // starts.
        Data.ChangeScene("Result");
        Engine.Frame();
        Find<CommonPopupPanel>("CommonPopup").AddMessage("hello", EMessageType.MESSAGE_COMMON);
        Run("wait 1.1");
        Assert.Equal(2000, Status.GetBestScore());
        Assert.DoesNotContain("obtained_best_score", AudioSource.Played);
        Assert.Equal("hello", Find<UILabel>("JustMessage/Message").text);
        // while the popup is open the score stays at 0; after OK it counts up to 1500 and the
        // higher stored best, 2000, is kept.
        Assert.Equal("0", Find<UILabel>("StandardResultPanel/Score").text);

        Run("click OkButton", "wait 1.1");
        Assert.Null(GameObject.Find("CommonPopup/Popup"));
        Assert.Equal("1500", Find<UILabel>("StandardResultPanel/Score").text);
        Assert.Equal("2000", Find<UILabel>("StandardResultPanel/BestScore").text);
    }

    [Fact]
    public void GiftGoesToLobbyAtOnceWhenBoardNotMasteredOrNextBoardOwned()
    {
        // with the fresh save's board not mastered, GiftItem hands on to Lobby during the load.
        Load("GiftItem");
        Assert.Equal("Lobby", Engine.SceneName);

        // board 1 is already owned, so mastering board 0 gives nothing: board 0 stays equipped and
        // the unlock index stays 0.
        Data.GetMyInventory().AddNewBoard(1);
        Data.GetMyInventory().GetEquippedBoard().IsMaster = true;
        Load("GiftItem");
        Assert.Equal("Lobby", Engine.SceneName);
        Assert.Equal(0, Data.GetMyInventory().GetEquippedBoard()._ID);
        Assert.Equal(0, Status.GetLastUnlockBoardIndex());
    }

    [Fact]
    public void RewardPopupGivesByTypeAndLevelUpPopupRaisesTheLevel()
    {
        MyInventory inventory = Data.GetMyInventory();
        // mastered, so GiftItem stays and its popups can be driven by hand.
        inventory.GetEquippedBoard().IsMaster = true;
        Load("GiftItem");
        GiftItemRewardPopup popup = Find<GiftItemRewardPopup>("GiftItem/RewardPopup");
        UILabel name = Find<UILabel>("RewardPopup/ItemName");
        // each reward is handed out by its type, shown by name after a frame and added to the
        // inventory: character 7, badge 2 as badge_type_2, then tail 3.
        popup.RewardGiftItem(new RewardItemInfo { itemType = ERewardItemType.REWARD_CHARACTER, itemID = 7 });
        Engine.Frame();
        Assert.Equal("YUKI", name.text);
        Assert.NotNull(inventory.GetCharacter(7));
        popup.RewardGiftItem(new RewardItemInfo { itemType = ERewardItemType.REWARD_BADGE, itemID = 2 });
        Engine.Frame();
        Assert.Equal("STAR", name.text);
        Assert.NotNull(inventory.GetBadge("badge_type_2"));
        popup.RewardGiftItem(new RewardItemInfo { itemType = ERewardItemType.REWARD_TAIL, itemID = 3 });
        Engine.Frame();
        Assert.Equal("FROST", name.text);
        Assert.NotNull(inventory.GetTail(3));

        // the level-up popup starts inactive, which GameObject.Find does not see, so it is reached
        // through its parent's transform.
        CharacterLevelUpRewardPopup levelUp = GameObject.Find("GiftItem").transform.FindChild("LevelUpPopup").GetComponent<CharacterLevelUpRewardPopup>();
        // the reward is set before the popup is switched on, and one frame later it shows JAY
        // going from Lv. 2 to Lv. 3.
        levelUp.RewardGiftItem(new RewardItemInfo { itemType = ERewardItemType.REWARD_CHARACTER, itemID = 1 });
        levelUp.gameObject.SetActive(true);
        Engine.Frame();
        Assert.Equal("JAY", Find<UILabel>("LevelUpPopup/ItemName").text);
        Assert.Equal("Lv. 2", Find<UILabel>("LevelUpPopup/FromLevel").text);
        Assert.Equal("Lv. 3", Find<UILabel>("LevelUpPopup/ToLevel").text);
        // after reloading, character 1 reads back level 2 and tail 3 is still owned.
        DataManager.ResetInstance();
        Assert.Equal(2, Data.GetMyInventory().GetCharacter(1)._Level);
        Assert.NotNull(Data.GetMyInventory().GetTail(3));
    }
}
