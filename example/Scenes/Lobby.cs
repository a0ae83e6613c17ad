/*
 * Builds the lobby scene under Common(): the LobbyUISystem root with a standard panel, a main
 * panel holding the bag, rank tabs, a user info popup and the common popup, plus a top-level lobby
 * character. It reads Prefabs.Characters, Prefabs.TailEffects and the four detail prefabs, so
 * Prefabs.Items and Prefabs.Lobby must run first. Every button goes through LobbyButton, then
 * Kit.Button and Kit.Wire, so a handler name with no matching method throws while the scene is
 * built. The bag and the popups start inactive.
 */
using UnityEngine;

public static partial class Scenes
{
    public static void Lobby()
    {
        GameObject ui = Common();
        GameObject root = Kit.Go("Lobby", ui);
        LobbyUISystem lobby = root.AddComponent<LobbyUISystem>();
        lobby._StartSounds = new[] { Kit.Clip("start_game") };

        // The character is not under the UI root and carries a literal tag rather than a
        // SnowboardDefinitions constant. Its hand names match the bones Prefabs.Character creates,
        // and the 180 degrees about y turns it around.
        LobbyCharacterController character = Kit.Add<LobbyCharacterController>(Kit.Go("LobbyCharacter", null, "LobbyCharacterController"), c =>
        {
            c._CharacterBoardSetObject = Prefabs.Characters.gameObject;
            c._TailEffectPackage = Prefabs.TailEffects;
            c._LHandName = "Bip001 L Hand";
            c._RHandName = "Bip001 R Hand";
            c._CharacterRotation = new Vector3(0f, 180f, 0f);
        });
        lobby._LobbyCharacterController = character;

        GameObject panel = Kit.Go("StandardPanel", root);
        // The chained assignment stores the one StandardPanel in both lobby._StandardPanel and the
        // local.
        StandardPanel standard = lobby._StandardPanel = panel.AddComponent<StandardPanel>();
        panel.AddComponent<Animator>();
        standard._PlayerName = Kit.Label(panel, "PlayerName");
        standard._BestScore = Kit.Label(panel, "BestScore");
        standard.EquippedBoardName = Kit.Label(panel, "BoardName");
        // Each grade pack shows its first grade's sprite and hides the rest.
        standard.EquippedBoardGradeIconPack = Prefabs.LobbyGrades(panel, "BoardGrade");
        standard.GradeBonusScoreRate = Kit.Label(panel, "GradeBonus");
        standard.BoardBonusScoreRate = Kit.Label(panel, "BoardBonus");
        GameObject last = Kit.Go("LastReward", panel);
        standard.LastRewardBoardIcon = Kit.Child<UITexture>(last, "Icon");
        standard.LastRewardBoardGradeIconPack = Prefabs.LobbyGrades(last, "Grade");
        standard.LastRewardBoardClearPercent = Kit.Label(last, "Clear");
        GameObject next = Kit.Go("NextReward", panel);
        standard.NextRewardBoardIcon = Kit.Child<UITexture>(next, "Icon");
        standard.NextRewardBoardGradeIconPack = Prefabs.LobbyGrades(next, "Grade");
        standard.MyBoardsCountLabel = Kit.Label(panel, "MyBoards");
        standard.BoardTitleLabel = Kit.Label(panel, "BoardTitle");
        standard.PlayCouponNumLabel = Kit.Label(panel, "Coupons");
        standard.RemainTimeLabel = Kit.Label(panel, "RemainTime");
        // ChargeButtonObject keeps the button's GameObject, not the UIButton.
        standard.ChargeButtonObject = LobbyButton(panel, "ChargeButton", standard, "OnShowUnitAds", "+ AD").gameObject;
        standard.UnitAds = Kit.Go("UnitAds", panel).AddComponent<UnityAdsHelper>();
        LobbyButton(panel, "StartButton", lobby, "StartStandardGame", "START");

        GameObject main = Kit.Go("LobbyPanel", root);
        LobbyPanel lobbyPanel = lobby._MainLobby = main.AddComponent<LobbyPanel>();
        LobbyButton(main, "OpenBagButton", lobbyPanel, "OpenBag", "BAG");
        // The bag starts inactive; the LobbyPanel's OpenBag and CloseBag buttons are wired to it.
        GameObject bagGo = Kit.Go("Bag", main, null, false);
        MyBag bag = lobbyPanel._Bag = bagGo.AddComponent<MyBag>();
        LobbyButton(bagGo, "CloseBagButton", lobbyPanel, "CloseBag", "X");
        // Substring(4) drops Show, so ShowDecks gives the button DecksTab, the label DECKS and the
        // handler ShowDecks on MyBag.
        foreach (string tab in new[] { "ShowDecks", "ShowBadges", "ShowRiders", "ShowItems" }) LobbyButton(bagGo, tab.Substring(4) + "Tab", bag, tab, tab.Substring(4).ToUpper());
        bag._PrevBtn = LobbyButton(bagGo, "PrevButton", bag, "GoToPrevPage", "<");
        bag._NextBtn = LobbyButton(bagGo, "NextButton", bag, "GoToNextPage", ">");
        bag._PageInfo = Kit.Label(bagGo, "Page");
        bag._Decks = LobbyStorage<BagDeckItemSlot>(bagGo, "Decks");
        bag._Badges = LobbyStorage<BagBadgeItemSlot>(bagGo, "Badges");
        bag._Riders = LobbyStorage<BagRiderItemSlot>(bagGo, "Riders");
        // The Items tab holds tail slots.
        bag._Items = LobbyStorage<BagTailItemSlot>(bagGo, "Items");
        // The detail slot gets the prefabs that Prefabs.Lobby stored, which are null if that
        // method has not run.
        bag._DetailInfoSlot = Kit.Child<ItemDetailInfoSlot>(bagGo, "Detail", d =>
        {
            d._DeckPreb = Prefabs.DeckDetail;
            d._BadgePreb = Prefabs.BadgeDetail;
            d._RaiderPreb = Prefabs.RiderDetail;
            d._TailPreb = Prefabs.TailDetail;
        });

        GameObject ranks = Kit.Go("RankList", root);
        ranks.AddComponent<LobbyRankList>();
        for (int i = 0; i < 3; ++i)
        {
            // index is a per-iteration copy for the lambdas, and Kit.Add and Kit.Child run init
            // immediately, so each lambda sees this tab's number.
            int index = i;
            // All three toggles share group 1, and only tab 0 starts active.
            UIToggle toggle = Kit.Child<UIToggle>(ranks, "RankTab" + i, t => { t.group = 1; t.startsActive = index == 0; });
            Kit.Add<ButtonData>(toggle.gameObject, b => b._TabIndex = index);
            Kit.Label(toggle.gameObject, "Label", new[] { "FRIENDS", "WORLD", "WEEKLY" }[i]);
        }

        // The popup starts inactive. Its labels are made inside init, which runs once the
        // component exists, and it gets the same character controller as the lobby.
        Kit.Add<LobbyUserInfoPopup>(Kit.Go("UserInfoPopup", root, null, false), p =>
        {
            p._Name = Kit.Label(p.gameObject, "Name");
            p._SaySomething = Kit.Label(p.gameObject, "Comment");
            p._BonusRate = Kit.Label(p.gameObject, "BonusRate");
            p._SocialPoint = Kit.Label(p.gameObject, "SocialPoint");
            p._TheTitle = Kit.Label(p.gameObject, "Title");
            p._CharacterTexture = Kit.Child<UITexture>(p.gameObject, "Character");
            p._LobbyController = character;
        });

        lobby._CommonPopup = CommonPopup(root);
    }

    /* the common popup: its back and a sub-panel per message type */
    private static CommonPopupPanel CommonPopup(GameObject parent)
    {
        // The root carries the literal tag CommonPopup. _Popup is set before the first LobbySub
        // call, which parents every sub-panel under it.
        GameObject popupGo = Kit.Go("CommonPopup", parent, "CommonPopup");
        CommonPopupPanel popup = popupGo.AddComponent<CommonPopupPanel>();
        popup._Popup = Kit.Go("Popup", popupGo, null, false);
        Kit.Sprite(popup._Popup, "Back", "popup_back");
        // The message sub-panel gets no CloseButton from LobbySub, so it adds its own OK button to
        // Close and CANCEL button to Cancel.
        CommonPopupJustMessage message = LobbySub<CommonPopupJustMessage>(popup, "JustMessage");
        popup._CommonPopup = message.gameObject;
        message._Message = Kit.Label(message.gameObject, "Message");
        message._OkBtn = LobbyButton(message.gameObject, "OkButton", popup, "Close", "OK");
        message._CancelBtn = LobbyButton(message.gameObject, "CancelButton", popup, "Cancel", "CANCEL");
        message._Audio = Kit.Clip("popup");
        CommonPopupLevelup levelup = LobbySub<CommonPopupLevelup>(popup, "Levelup");
        popup._LevelupPopup = levelup.gameObject;
        levelup._CurrentLv = Kit.Label(levelup.gameObject, "Level");
        levelup._EffectPopup = Kit.Sprite(levelup.gameObject, "Effect", "levelup_effect").gameObject;
        // The level-up HP and mental labels sit inside an Info object that starts hidden.
        levelup._InfoPopup = Kit.Go("Info", levelup.gameObject, null, false);
        levelup._HPFrom = Kit.Label(levelup._InfoPopup, "HPFrom");
        levelup._HPTo = Kit.Label(levelup._InfoPopup, "HPTo");
        levelup._MentalFrom = Kit.Label(levelup._InfoPopup, "MentalFrom");
        levelup._MentalTo = Kit.Label(levelup._InfoPopup, "MentalTo");
        CommonPopupBoardMaster master = LobbySub<CommonPopupBoardMaster>(popup, "BoardMaster");
        popup._BoardMasteredPopup = master.gameObject;
        master._BoardName = Kit.Label(master.gameObject, "BoardName");
        master._BoardItem = Kit.Child<UITexture>(master.gameObject, "BoardIcon");
        master._Effect = Kit.Go("Effect", master.gameObject);
        // Five stars named Star0 to Star4 go under Effect, all with the sprite star.
        master._EffectStars = new UISprite[5];
        for (int i = 0; i < 5; ++i) master._EffectStars[i] = Kit.Sprite(master._Effect, "Star" + i, "star");
        master._EffectBonusRate = Kit.Label(master._Effect, "BonusRate");
        master._EffectMaster = Kit.Sprite(master._Effect, "Master", "icon_master");
        master._ShineEffect = Kit.Sprite(master._Effect, "Shine", "shine").gameObject;
        // The master info and its icon pack also start hidden.
        master._InfoPopup = Kit.Go("Info", master.gameObject, null, false);
        master._MasterIcon = LobbyMasterIcons(master._InfoPopup);
        master._StarAppearance = Kit.Clip("star_appear");
        master._InfoPopupAudio = Kit.Clip("master_info");
        CommonPopupRubyObtained ruby = LobbySub<CommonPopupRubyObtained>(popup, "RubyObtained");
        popup._RubyObtainedPopup = ruby.gameObject;
        ruby._Message = Kit.Label(ruby.gameObject, "Message");
        ruby._RubyObtainedNum = Kit.Label(ruby.gameObject, "RubyNum");
        popup._ShopUnlockPopup = LobbySub<CommonPopupShopUnlock>(popup, "ShopUnlock").gameObject;
        popup._ChampionShipPopup = LobbySub<CommonPopupChampionShipUnlock>(popup, "ChampionShipUnlock").gameObject;
        return popup;
    }

    private static UIButton LobbyButton(GameObject parent, string name, MonoBehaviour target, string method, string text)
    {
        // The result is a wired button with a Label child carrying the given text.
        UIButton button = Kit.Button(parent, name, target, method);
        Kit.Label(button.gameObject, "Label", text);
        return button;
    }

    /* a sub-popup with its frame and, but for the message popup, an OK button to the panel's Close */
    private static T LobbySub<T>(CommonPopupPanel popup, string name) where T : CommonPopupSubBase
    {
        // Each sub-panel is made inactive under popup._Popup, so _Popup must be set first; each
        // also gets a Frame sprite.
        T sub = Kit.Child<T>(popup._Popup, name, null, false);
        Kit.Sprite(sub.gameObject, "Frame", "popup_frame");
        // The check compares exact types, so only CommonPopupJustMessage itself goes without the
        // close button.
        if (typeof(T) != typeof(CommonPopupJustMessage)) LobbyButton(sub.gameObject, "CloseButton", popup, "Close", "OK");
        return sub;
    }

    private static MasterIconPack LobbyMasterIcons(GameObject parent)
    {
        // The star array is sized in init, and the loop numbers stars from 1, from Stars1 with
        // stars_1 up to Stars5 with stars_5.
        MasterIconPack pack = Kit.Child<MasterIconPack>(parent, "MasterIcons", p => p._Stars = new GameObject[5]);
        pack._MasterIcon = Kit.Sprite(pack.gameObject, "Master", "icon_master").gameObject;
        for (int i = 0; i < 5; ++i) pack._Stars[i] = Kit.Sprite(pack.gameObject, "Stars" + (i + 1), "stars_" + (i + 1)).gameObject;
        return pack;
    }

    /* a bag tab: UIItemStorage with six slots, each a button with its icon, marks and grade */
    private static BagItemStorage LobbyStorage<T>(GameObject bag, string name) where T : BagItemSlot
    {
        GameObject go = Kit.Go(name, bag);
        // Two rows times three columns gives the six items the loop makes.
        Kit.Add<UIItemStorage>(go, s => { s.maxItemCount = 6; s.maxRows = 2; s.maxColumns = 3; });
        for (int i = 0; i < 6; ++i)
        {
            T slot = Kit.Child<T>(go, "Slot" + i);
            slot.gameObject.AddComponent<UIButton>();
            // Each slot's TweenScale starts disabled and is set to grow to 1.1 in x and y over 0.3
            // seconds.
            Kit.Add<TweenScale>(slot.gameObject, t => { t.to = new Vector3(1.1f, 1.1f, 1f); t.duration = 0.3f; t.enabled = false; });
            slot._EquipSound = Kit.Clip("equip");
            slot._ChildsHolder = Kit.Go("Holder", slot.gameObject);
            slot._ItemTexture = Kit.Child<UITexture>(slot._ChildsHolder, "Icon");
            slot.NewIcon = Kit.Label(slot._ChildsHolder, "New", "NEW");
            slot._EquipIcon = Kit.Sprite(slot._ChildsHolder, "Equipped", "icon_equip");
            // The as-casts pick extras by slot kind: deck slots add a grade pack and master icons,
            // rider slots add a Level label, and the others get neither.
            BagDeckItemSlot deck = slot as BagDeckItemSlot;
            if (deck != null)
            {
                deck._GradeIconPack = Prefabs.LobbyGrades(slot._ChildsHolder, "Grade");
                deck._MasterIconPack = LobbyMasterIcons(slot._ChildsHolder);
            }
            BagRiderItemSlot rider = slot as BagRiderItemSlot;
            if (rider != null) rider._Level = Kit.Label(slot._ChildsHolder, "Level");
        }
        // BagItemStorage is added last, after the six slots exist as children.
        return go.AddComponent<BagItemStorage>();
    }
}
