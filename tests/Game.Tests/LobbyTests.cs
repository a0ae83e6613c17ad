/*
 * Drives the Lobby scene through host commands and simulated time, then checks what its panels
 * show and what the save keeps. Most tests first write a save with Played and then load Lobby. Run
 * sends clicks and waits, and Engine.Run advances the clock. DataManager.ResetInstance reloads
 * from disk to prove a value was saved, not just shown. The cases cover the status panel, coupon
 * recharge, rewarded ads, the user info popup, starting a game, the common popup queue, the bag
 * tabs, the lobby rider's gear and the rank tabs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class LobbyTests : GameTest
{
    /// <summary>
    /// Each getter calls GetInstance anew, so after ResetInstance it reads the reloaded data
    /// instead of a stale instance.
    /// </summary>
    private static DataManager Data { get { return DataManager.GetInstance(); } }
    private static PlayerData.PlayerGameStatusData Game { get { return Data.GetPlayerData().GetGameStatusData(); } }
    private static MyInventory Inventory { get { return Data.GetMyInventory(); } }

    /* a save with a game played, the coupons given, recharged just now */
    private static void Played(int coupons = 10)
    {
        Data.GetPlayerData().GetStatusData().IncreaseGamePlayTimes();
        Game.SetPlayCouponNum(coupons);
        // Setting the recharge time to now starts a full five-minute wait, which is why one second
        // later shows 4 : 59.
        Game.SetLastCouponRechargeTime(DateTime.Now);
        // Writing to disk lets these values survive the ResetInstance calls the tests make later.
        Data.GetPlayerData().SaveAllStatus();
    }

    /// <summary>
    /// Text fails if the label's object is missing, while Shown only checks whether it exists and
    /// is found.
    /// </summary>
    private static string Text(string path) { return Find<UILabel>(path).text; }
    private static bool Shown(string path) { return GameObject.Find(path) != null; }

    [Fact]
    public void PanelShowsRiderBoardAndRewardsAndACouponComesEveryFiveMinutes()
    {
        // Nine coupons is one below the ten at which FULL is shown, so exactly one recharge is
        // pending.
        Played(9);
        Data.GetPlayerData().GetStatusData().SetBestScore(4321);
        // Boards 1 to 3 plus the default board 0 make the four counted by MY BOARDS. Board 2 is
        // equipped, so its name, grade and bonuses fill the panel.
        for (int id = 1; id <= 3; ++id) Inventory.AddNewBoard(id);
        Inventory.EquipBoard(2);
        // Board 3 is the last unlocked board, so its progress at command index 2 shows as CLEAR
        // 28% under LastReward, and board 4 shows as NextReward.
        Inventory.GetBoard(3).SetClearPlayedCommandIndex(2);
        Data.SetLastUnlockBoardIndex(3);
        Load("Lobby");
        Assert.Equal("4321", Text("StandardPanel/BestScore"));
        Assert.Equal("JAY", Text("StandardPanel/PlayerName"));
        Assert.Equal("POWDER", Text("StandardPanel/BoardName"));
        Assert.True(Shown("StandardPanel/BoardGrade/B"));
        Assert.Equal("50 %", Text("StandardPanel/GradeBonus"));
        Assert.Equal("15 %", Text("StandardPanel/BoardBonus"));
        Assert.Equal("board_3", Find<UITexture>("LastReward/Icon").mainTexture.name);
        Assert.Equal("CLEAR 28%", Text("LastReward/Clear"));
        Assert.Equal("board_4", Find<UITexture>("NextReward/Icon").mainTexture.name);
        Assert.True(Shown("NextReward/Grade/B_PLUS"));
        Assert.Equal("MY BOARDS 4", Text("MyBoards"));
        Assert.Equal("STARTER", Text("BoardTitle"));
        Assert.Contains("NewBoardTitle", Find<Animator>("StandardPanel").Triggers);
        Assert.Equal("9", Text("Coupons"));

        // One second into the wait shows 4 : 59. After 300 more seconds the five-minute mark has
        // passed, giving the tenth coupon and FULL.
        Engine.Run(1f);
        Assert.Equal("4 : 59", Text("RemainTime"));
        Engine.Run(300f);
        Assert.Equal("10", Text("Coupons"));
        Assert.Equal("FULL", Text("RemainTime"));
    }

    [Fact]
    public void LeavingSavesTheChargeTimeAndComingBackChargesForTheTimeAway()
    {
        // Three coupons, then ten seconds in the lobby before leaving. After reload the stored
        // recharge start is still the one Played set, about ten seconds old, and the range allows
        // for slow runs.
        Played(3);
        Load("Lobby");
        Engine.Run(10f);
        Load("MainGame");
        DataManager.ResetInstance();
        DateTime left = Game.GetLastCouponRechargeTime();
        Assert.InRange((DateTime.Now - left).TotalSeconds, 9, 13);

        // Moving the start back 600 s gives about 610 s elapsed. Two five-minute steps raise 3 to
        // 5 coupons; the 10 s left over plus one second leave 289 s, shown as 4 : 49.
        Game.SetLastCouponRechargeTime(left.AddSeconds(-600));
        Load("Lobby");
        Assert.Equal("5", Text("Coupons"));
        Engine.Run(1f);
        Assert.Equal("4 : 49", Text("RemainTime"));

        /* the device clock went back 10 s (and a bit): that counts as 10 s charged */
        Load("MainGame");
        // A start 10.5 s in the future makes the elapsed time negative, yet one second later the
        // wait shows the same 4 : 49 as in the 10 s case above.
        Game.SetLastCouponRechargeTime(DateTime.Now.AddSeconds(10.5));
        Load("Lobby");
        Engine.Run(1f);
        Assert.Equal("4 : 49", Text("RemainTime"));
    }

    [Fact]
    public void AWatchedAdGivesFiveCouponsAndASkippedOneThree()
    {
        // From one coupon, a finished ad gives 6 and a skipped one then gives 9.
        Played(1);
        Load("Lobby");
        Run("click ChargeButton");
        Assert.Equal("6", Text("Coupons"));
        Advertisement.NextResult = ShowResult.Skipped;
        // NextResult is restored in finally, so a failing click cannot leave later tests receiving
        // skipped ads.
        try { Run("click ChargeButton"); }
        finally { Advertisement.NextResult = ShowResult.Finished; }
        Assert.Equal("9", Text("Coupons"));
        Assert.Equal(9, Game.GetPlayCouponNum());

        // Quitting destroys the scene objects, so whatever they save on leaving is written. A
        // fresh DataManager and host then show the nine coupons were stored.
        Engine.Quit();
        DataManager.ResetInstance();
        Host.Start(Dir);
        Load("Lobby");
        Assert.Equal("9", Text("Coupons"));
    }

    [Fact]
    public void UserInfoPopupShowsTheQueriedUser()
    {
        Played();
        Load("Lobby");
        // The queried user is set after the lobby loads and is read when the popup is activated.
        // ConsumeQueriedUserInfo returning null afterwards shows the popup already took it.
        DataManager.GetInstance().SetQueriedUserInfo(new UserInfo { ID = "snowfox", comment = "see you on the slope", BonusPercent = 12, SocialPoint = 340, theTitle = "EXPERT" });
        // FindChild on the Lobby transform reaches the popup while it is inactive, which
        // GameObject.Find does not.
        LobbyUserInfoPopup popup = GameObject.Find("Lobby").transform.FindChild("UserInfoPopup").GetComponent<LobbyUserInfoPopup>();
        popup.gameObject.SetActive(true);
        Assert.Equal(new[] { "snowfox", "see you on the slope", "12", "340", "EXPERT" },
            new[] { popup._Name, popup._SaySomething, popup._BonusRate, popup._SocialPoint, popup._TheTitle }.Select(l => l.text));
        Assert.Null(DataManager.GetInstance().ConsumeQueriedUserInfo());
    }

    [Fact]
    public void StartSpendsACouponAndLoadsMainGameAfterTwoAndAHalfSeconds()
    {
        Played(10);
        Load("Lobby");
        // With ten coupons the charge button is hidden; spending one on start makes it appear.
        Assert.False(Shown("ChargeButton"));
        Run("click StartButton");
        Assert.Equal("9", Text("Coupons"));
        Assert.True(Shown("ChargeButton"));
        Assert.False(Find<UIButton>("StartButton").isEnabled);
        Assert.Contains("start_game", AudioSource.Played);
        // The scene switch falls between 2.3 s and 2.6 s after the click, and the start button
        // stays disabled meanwhile.
        Engine.Run(2.3f);
        Assert.Equal("Lobby", Engine.SceneName);
        Engine.Run(0.3f);
        Assert.Equal("MainGame", Engine.SceneName);
        Assert.Equal("MainGame", Data.GetCurrentScene());
        // Reloading proves the spent coupon was saved, not only shown.
        DataManager.ResetInstance();
        Assert.Equal(9, Game.GetPlayCouponNum());
    }

    [Fact]
    public void TheFirstLobbyStartsFreeAndWithoutCouponsAMessagePopsUp()
    {
        // Without a Played save the lobby starts MainGame on its own within 2.6 s and leaves the
        // ten coupons untouched.
        Load("Lobby");
        Engine.Run(2.6f);
        Assert.Equal("MainGame", Engine.SceneName);
        Assert.Equal(10, Game.GetPlayCouponNum());

        Played(0);
        Load("Lobby");
        // With zero coupons, a start click followed by three seconds stays in the lobby, shows the
        // no-coupon message and leaves the start button enabled.
        Run("click StartButton", "wait 3");
        Assert.Equal("Lobby", Engine.SceneName);
        Assert.Equal("You have no coupons left. Wait for a recharge or watch an ad.", Text("JustMessage/Message"));
        Assert.True(Find<UIButton>("StartButton").isEnabled);
    }

    [Fact]
    public void PopupQueuesMessagesAndOkAndCancelAnswerTheCallbacks()
    {
        Played();
        Load("Lobby");
        List<string> answers = new List<string>();
        CommonPopupPanel popup = SnowboardDefinitions.GetCommonPopup();
        // Messages show one at a time in the order added. OK answers the current one with true and
        // Cancel with false, and each answer goes to that message's own callback.
        popup.AddMessage("first", EMessageType.MESSAGE_COMMON, v => answers.Add("first " + v));
        popup.AddMessage("second", EMessageType.MESSAGE_COMMON, v => answers.Add("second " + v));
        Assert.Equal("first", Text("JustMessage/Message"));
        Assert.Contains("popup", AudioSource.Played);
        Run("click OkButton");
        Assert.Equal("second", Text("JustMessage/Message"));
        Run("click CancelButton");
        Assert.Equal(new[] { "first True", "second False" }, answers);
        Assert.False(popup.IsShowing());
    }

    [Fact]
    public void CancelIsEnabledOnlyWithACallbackAndTheSubPanelFollowsTheType()
    {
        Played();
        Load("Lobby");
        CommonPopupPanel popup = SnowboardDefinitions.GetCommonPopup();
        // Without a callback Cancel is disabled. A callback with the fourth argument true keeps
        // only OK enabled, and the fifth argument true disables both buttons.
        popup.AddMessage("no callback", EMessageType.MESSAGE_COMMON);
        popup.AddMessage("ok only", EMessageType.MESSAGE_COMMON, v => { }, true);
        popup.AddMessage("no buttons", EMessageType.MESSAGE_COMMON, v => { }, false, true);
        // SetAdditionalData supplies the 30 shown by the ruby message queued next.
        popup.SetAdditionalData("30");
        popup.AddMessage("rubies", EMessageType.MESSAGE_SHOW_RUBY_OBTAINED);
        popup.AddMessage("", EMessageType.MESSAGE_LV_UP);
        popup.AddMessage("", EMessageType.MESSAGE_BOARD_MASTER);
        UIButton ok = Find<UIButton>("OkButton"), cancel = Find<UIButton>("CancelButton");
        Assert.True(ok.isEnabled && !cancel.isEnabled);
        Run("click OkButton");
        Assert.True(ok.isEnabled && !cancel.isEnabled);
        Run("click OkButton");
        Assert.False(ok.isEnabled || cancel.isEnabled);
        // Both buttons are disabled here, so this click leaves the no-buttons message in place
        // until Close.
        Run("click OkButton");
        Assert.Equal("no buttons", Text("JustMessage/Message"));

        // Close moves through the ruby, level-up and board-master messages in turn, each in its
        // own sub-panel, with JustMessage hidden.
        popup.Close();
        Assert.False(Shown("JustMessage"));
        Assert.Equal("30", Text("RubyObtained/RubyNum"));
        Run("click RubyObtained/CloseButton", "wait 2.1");
        // The level-up panel shows the level after the current one, and its info is shown once the
        // 2.1 s wait after the ruby panel has passed.
        Assert.Equal((Data.GetPlayerData().GetStatusData().GetLevel() + 1).ToString(), Text("Levelup/Level"));
        Assert.True(Shown("Levelup/Info"));
        Run("click Levelup/CloseButton");
        Assert.Equal("ROOKIE", Text("BoardMaster/BoardName"));
        Assert.True(Shown("BoardMaster/Effect") && !Shown("BoardMaster/Info"));
        Run("click BoardMaster/CloseButton");
        Assert.False(popup.IsShowing());

        /* a second level-up plays its effect again before the info */
        popup.AddMessage("", EMessageType.MESSAGE_LV_UP);
        // A repeated level-up starts again from its effect, with the info only after 2.1 s.
        Assert.True(Shown("Levelup/Effect") && !Shown("Levelup/Info"));
        Run("wait 2.1");
        Assert.True(Shown("Levelup/Info"));
    }

    [Fact]
    public void BagOpensOnTheEquippedBoardsPageAndASlotEquipsItsBoard()
    {
        Played();
        // Boards 0 to 11 make twelve, and the asserts fit six slots a page numbered from 0. Board
        // 8 is therefore page 2's Slot2, and board 3 is page 1's Slot3.
        for (int id = 1; id < 12; ++id) Inventory.AddNewBoard(id);
        Inventory.EquipBoard(8);
        Load("Lobby");
        Run("click OpenBagButton", "wait 0.2");
        Assert.Equal("2/2", Text("Bag/Page"));
        Assert.True(Find<UIButton>("PrevButton").isEnabled);
        Assert.False(Find<UIButton>("NextButton").isEnabled);
        Assert.Equal("board_8", Find<UITexture>("Decks/Slot2/Holder/Icon").mainTexture.name);
        Assert.True(Shown("Decks/Slot2/Holder/Equipped") && Shown("Decks/Slot2/Holder/New") && Shown("Slot2/Holder/Grade/S_PLUS"));
        // Opening on the equipped board clears its IsNew flag, though its New mark still shows in
        // this view.
        Assert.False(Inventory.GetBoard(8).IsNew);
        Assert.Equal("THUNDER", Text("DeckDetail(Clone)/Name"));

        Run("click PrevButton", "click Decks/Slot3", "wait 0.2");
        Assert.Equal("1/2", Text("Bag/Page"));
        Assert.Equal(3, Inventory.GetEquippedBoard()._ID);
        Assert.True(Shown("Decks/Slot3/Holder/Equipped"));
        Assert.Contains("equip", AudioSource.Played);
        Assert.Equal("CARVER", Text("DeckDetail(Clone)/Name"));
        Assert.Equal("CARVER", Text("StandardPanel/BoardName"));
        // Equipping from the bag also swaps the lobby rider's board model under the board object.
        Assert.Equal("Board_3(Clone)", GameObject.Find("board").transform.GetChild(0).name);

        Run("click CloseBagButton");
        Assert.False(Shown("Bag"));
        // After reload board 3 is still equipped and not new, so both changes were saved.
        DataManager.ResetInstance();
        Assert.Equal(3, Inventory.GetEquippedBoard()._ID);
        Assert.False(Inventory.GetBoard(3).IsNew);
    }

    [Fact]
    public void EachTabListsItsItemsAPageAtATimeAndEquipsTheClickedOne()
    {
        Played();
        // Tails 1 to 6 plus the default tail 0 make seven. Page 2 holds tail 6 in Slot0 and leaves
        // Slot1 empty and disabled, while page 1's Slot1 is tail 1.
        for (int id = 1; id < 7; ++id) Inventory.AddNewTail(id);
        Inventory.EquipTail(6);
        Inventory.AddNewBadge("badge_type_2");
        Inventory.AddNewCharacter(2);
        Load("Lobby");
        Run("click OpenBagButton", "click ItemsTab", "wait 0.2");
        Assert.Equal("2/2", Text("Bag/Page"));
        Assert.Equal("DRAGON", Text("TailDetail(Clone)/Name"));
        Assert.False(Find<UIButton>("Items/Slot1").isEnabled);
        Assert.False(Shown("Items/Slot1/Holder"));
        Run("click PrevButton", "click Items/Slot1", "wait 0.2");
        Assert.Equal(1, Inventory.GetEquippedTail()._ItemID);

        // Badge types 0 and 2 fit on one page with type 2 in Slot1. Riders 1 and 2 likewise put
        // rider 2 in Slot1.
        Run("click BadgesTab", "wait 0.2", "click Badges/Slot1", "wait 0.2");
        Assert.Equal("1/1", Text("Bag/Page"));
        Assert.Equal("badge_type_2", Inventory.GetEquippedBadge()._SkuName);
        Assert.Equal("STAR", Text("BadgeDetail(Clone)/Name"));

        Run("click RidersTab", "wait 0.2", "click Riders/Slot1", "wait 0.2");
        Assert.Equal(2, Inventory.GetEquippedCharacter()._ID);
        Assert.Equal("MIA", Text("RiderDetail(Clone)/Name"));
        Assert.Equal("2", Text("Riders/Slot1/Holder/Level"));
    }

    [Fact]
    public void LobbyCharacterWearsTheEquippedBoardTailAndBadgeAndFollowsTheBag()
    {
        Played();
        Inventory.AddNewBoard(5);
        Inventory.EquipBoard(5);
        Inventory.AddNewTail(2);
        Inventory.EquipTail(2);
        Load("Lobby");
        // The rider is found by its MainCharacter tag and sits under LobbyCharacter. Board and
        // tail models hang from named bones, the badge hangs from the rider itself, and the mesh
        // uses the Lobby 3D back layer.
        GameObject rider = GameObject.FindGameObjectWithTag("MainCharacter");
        Assert.Equal("Character_1(Clone)", rider.name);
        Assert.Same(GameObject.Find("LobbyCharacter").transform, rider.transform.parent);
        Assert.Equal("Board_5(Clone)", GameObject.Find("board").transform.GetChild(0).name);
        Assert.Equal("LHand_2(Clone)", GameObject.Find("Bip001 L Hand").transform.GetChild(0).name);
        Assert.Equal("RHand_2(Clone)", GameObject.Find("Bip001 R Hand").transform.GetChild(0).name);
        Assert.NotNull(rider.transform.Find("Badge_0(Clone)"));
        Assert.Equal(LayerMask.NameToLayer("Lobby 3D back"), rider.transform.Find("Mesh").gameObject.layer);

        Inventory.AddNewCharacter(3);
        // Equipping another rider replaces the model rather than adding one, so a single
        // MainCharacter remains and the equipped board moves onto it.
        Run("click OpenBagButton", "click RidersTab", "wait 0.2", "click Riders/Slot1", "wait 0.1");
        GameObject[] riders = GameObject.FindGameObjectsWithTag("MainCharacter");
        Assert.Equal("Character_3(Clone)", Assert.Single(riders).name);
        Assert.Equal("Board_5(Clone)", GameObject.Find("board").transform.GetChild(0).name);
    }

    [Fact]
    public void RankListFollowsTheActiveTab()
    {
        Played();
        Load("Lobby");
        // _TabIndex is not public, so Field reads it by reflection; RankTab1 and RankTab2 set it
        // to 1 and 2.
        LobbyRankList list = Find<LobbyRankList>("RankList");
        Run("click RankTab2", "wait 0.1");
        Assert.Equal(2, Field(list, "_TabIndex"));
        Run("click RankTab1", "wait 0.1");
        Assert.Equal(1, Field(list, "_TabIndex"));
    }
}
