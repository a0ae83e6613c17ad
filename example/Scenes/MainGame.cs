/*
 * Builds the ride scene: the in-game menu, HUD and command UI under Common(), a main camera and
 * light, the rider hierarchy, and a GameWorld that takes the rider and the pipe's jump trigger
 * sets. Later sections reuse earlier objects. The rider's CommandPlayer is handed the viewer, the
 * controller gets that CommandPlayer, and PlayerControl receives the trigger sets made last. The
 * prefabs come from Prefabs.Items and Prefabs.Ride, which must run first.
 */
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
    /* the ride: a pipe 24 wide (edges at x -12 and 12, the jump trigger sets), the rider at its left edge, the start line ahead.
       Built in the order the scripts start in: the UI, then the rider, then the GameWorld that starts the tutorial. */
    public static void MainGame()
    {
        GameObject ui = Common();
        // Mark makes a sprite whose sprite name is the object name in lowercase, so FinishSuccess
        // gives finishsuccess, and it returns the sprite's GameObject.
        GameObject Mark(GameObject parent, string name) { return Kit.Sprite(parent, name, name.ToLower()).gameObject; }
        // The UI root from Common() needs a direct child named Camera; otherwise FindChild returns
        // null and the chained GetComponent throws.
        Camera uiCamera = ui.transform.FindChild("Camera").GetComponent<Camera>();
        GameObject mainCamera = Kit.Go("Main Camera", null, "MainCamera");
        // The point (-12, 4, -8) is the rider's position plus CameraTarget's offset, so the camera
        // starts on its target.
        mainCamera.transform.position = new Vector3(-12, 4, -8);
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<FallowCamera>();
        Kit.Go("Directional Light", null, SnowboardDefinitions.TAG_MAIN_LIGHT).AddComponent<Light>();

        InGameUI inGame = Kit.Child<InGameUI>(ui, "InGameUI");
        InGameMenuPanel menu = Kit.Child<InGameMenuPanel>(inGame.gameObject, "InGameMenuPanel");
        GameObject resume = Kit.Go("Pop_Continue", menu.gameObject, null, false);
        // Three countdown sprites, img_1 to img_3, go under the hidden resume popup.
        for (int i = 1; i <= 3; ++i) Kit.Sprite(resume, "img_" + i, "count_" + i);
        GameObject pause = Kit.Go("Pause_PopUP", menu.gameObject, null, false);
        Kit.Label(pause, "Label", "PAUSE");
        Kit.Button(pause, "ResumeButton", menu, "HidePauseMenu");
        // QuitButton is wired by EventDelegate directly, so Kit.Wire's method check is not applied
        // to ShowQuitMenu.
        Kit.Child<UIButton>(pause, "QuitButton").onClick.Add(new EventDelegate(menu, "ShowQuitMenu"));
        GameObject stop = Kit.Go("Pause_Stop", menu.gameObject, null, false);
        Kit.Label(stop, "Label", "QUIT THE GAME?");
        Kit.Button(stop, "YesButton", menu, "GoToLobby");
        Kit.Button(stop, "NoButton", menu, "HideQuitMenu");
        GameObject hud = Kit.Go("Menu", menu.gameObject);
        menu._PauseButton = Kit.Button(hud, "PauseButton", menu, "ShowPauseMenu");
        menu._BestScore = Kit.Label(hud, "BestScore");
        // The best-score effect starts inactive.
        menu._BestScoreEffect = Kit.Child<MovementEffector>(hud, "BestScoreEffect", null, false);
        Kit.Label(menu._BestScoreEffect.gameObject, "Label", "NEW BEST SCORE");
        InGameStandardMenu standard = Kit.Child<InGameStandardMenu>(hud, "StandardMenu");
        standard.RemainTitleLabel = Kit.Label(standard.gameObject, "RemainTitle", "TRIES LEFT");
        standard.MasterIconSprite = Kit.Sprite(standard.gameObject, "MasterIcon", "icon_master");
        standard.CurrentTry = Kit.Label(standard.gameObject, "CurrentTry");
        // The menu keeps the standard menu's GameObject, while the viewer below keeps the
        // component.
        menu._StandardMenu = standard.gameObject;
        menu._Ready = Mark(menu.gameObject, "Ready");
        menu._Start = Mark(menu.gameObject, "Start");
        menu.Finish = Kit.Go("Finish", menu.gameObject);
        menu.FinishSuccess = Mark(menu.Finish, "FinishSuccess");
        menu.FinishFail = Mark(menu.Finish, "FinishFail");
        InGameSpeechBubble bubble = inGame._SpeechBubble = Kit.Child<InGameSpeechBubble>(inGame.gameObject, "SpeechBubble");
        bubble._Label = Kit.Label(bubble.gameObject, "Label");
        bubble._Finger1 = Mark(bubble.gameObject, "RightFinger");
        bubble._Finger2 = Mark(bubble.gameObject, "LeftFinger");
        bubble._Finger3 = Mark(bubble.gameObject, "JumpFinger");
        TutorialUI tutorial = Kit.Child<TutorialUI>(inGame.gameObject, "TutorialUI");
        // Type.GetFields returns public fields, and each one of type GameObject gets a child named
        // after the field with its first nine characters cut. A 12-character field name therefore
        // gives a 3-character child name, and a name shorter than nine characters throws.
        foreach (FieldInfo f in typeof(TutorialUI).GetFields())
            if (f.FieldType == typeof(GameObject)) f.SetValue(tutorial, Kit.Go(f.Name.Substring(9), tutorial.gameObject));

        UIManager manager = Kit.Child<UIManager>(ui, "HUD");
        // Setting tag through the component sets its GameObject's tag.
        manager.tag = SnowboardDefinitions.TAG_UI_MANAGER;
        manager._InGameUI = inGame;
        manager._NGUICamera = uiCamera;
        manager._TotalScoreLabel = Kit.Label(manager.gameObject, "TotalScore", "0").gameObject;
        manager.AddScoreInfoObject = Kit.Go("AddScoreInfo", manager.gameObject);
        manager._ObtainedScoreTitle = Kit.Label(manager.AddScoreInfoObject, "Title");
        manager._ObtainedScore = Kit.Label(manager.AddScoreInfoObject, "Score");
        manager._BoosterSlider = Kit.Child<UISlider>(manager.gameObject, "BoosterSlider").gameObject;
        manager._BoosterIcon = Mark(manager.gameObject, "BoosterIcon");
        manager._TrickSprite = Mark(manager.gameObject, "Trick");

        CommandViewer viewer = Kit.Child<CommandViewer>(ui, "CommandViewer");
        GameObject v = viewer.gameObject;
        v.AddComponent<Animator>();
        viewer._CommandsBackGround = Kit.Go("Commands", v);
        viewer._CommandsBackGround.AddComponent<Animation>();
        Kit.Sprite(viewer._CommandsBackGround, "Back", "command_back");
        viewer._EffectItemsParent = Kit.Go("CommandEffects", v);
        viewer._CommandEffectType = Prefabs.RideCommandEffect;
        viewer._StandardMenu = standard;
        viewer._ComboMoveEffector = Kit.Child<MovementEffector>(v, "Combo");
        viewer._ComboCount = Kit.Label(viewer._ComboMoveEffector.gameObject, "Count");
        viewer._ComboCount.gameObject.AddComponent<TweenScale>();
        viewer._ComboBounusRate = Kit.Label(v, "ComboBonusRate");
        viewer.CountdownGauge = Kit.Child<UISlider>(v, "CountdownGauge");
        viewer.JumpPowerUI = Kit.Go("JumpPower", v);
        viewer.RemainCommandKeyCountLabel = Kit.Label(viewer.JumpPowerUI, "Label");
        viewer.JumpPowerGauge = Kit.Child<UISlider>(viewer.JumpPowerUI, "Gauge");
        CommandController controller = Kit.Child<CommandController>(v, "CommandController", c => c._SkillCommandType = Prefabs.RideCommandItem);
        GameObject keys = Kit.Go("CommandButtons", controller.gameObject);
        // The key buttons sit at x -500 and the jump button at x 500, both at y -250 under the
        // controller.
        keys.transform.localPosition = new Vector3(-500, -250, 0);
        // K_1 becomes LeftKey and K_2 becomes RightKey. Each button's handler is its own
        // ClickEvent, wired to the UIButton added just before.
        foreach (ECommandKeyType key in new[] { ECommandKeyType.K_1, ECommandKeyType.K_2 })
        {
            CommandButton button = Kit.Child<CommandButton>(keys, key == ECommandKeyType.K_1 ? "LeftKey" : "RightKey", b => b._KeyType = key);
            Kit.Wire(button.gameObject.AddComponent<UIButton>(), button, "ClickEvent");
        }
        GameObject confirms = Kit.Go("ConfirmButtons", controller.gameObject);
        confirms.transform.localPosition = new Vector3(500, -250, 0);
        CommandConfirmButton confirm = Kit.Child<CommandConfirmButton>(confirms, "JumpButton");
        Kit.Wire(confirm.gameObject.AddComponent<UIButton>(), confirm, "OnClickEvent");
        CommandTimingIndicator indicator = Kit.Child<CommandTimingIndicator>(controller.gameObject, "Indicator");
        indicator._Indicator = Mark(indicator.gameObject, "Ring");
        indicator._Circle = Mark(indicator.gameObject, "Circle");
        // The Cool animation plays 30 frames once; its UISprite is added afterwards, with the
        // sprite cool.
        indicator._Cool = Kit.Child<UISpriteAnimation>(indicator.gameObject, "Cool", a => { a.loop = false; a.frameCount = 30; });
        indicator._Cool.gameObject.AddComponent<UISprite>().spriteName = "cool";
        CommandEffectPlayer judge = Kit.Child<CommandEffectPlayer>(v, "JudgeEffects");
        judge._Great = Mark(judge.gameObject, "Great");
        judge._Good = Mark(judge.gameObject, "Good");
        judge._NotBad = Mark(judge.gameObject, "NotBad");
        judge._Failed = Mark(judge.gameObject, "Failed");

        /* the rider: its children as PlayerControl finds them; the roll (collider) holds the yaw (character, board effects) */
        GameObject rider = Kit.Go("PlayerController", null, SnowboardDefinitions.TAG_PLAYERCONTROLLER);
        rider.transform.position = new Vector3(-12, 0, 0);
        rider.AddComponent<PlayerInfoSystem>();
        StylishCommandSystem stylish = rider.AddComponent<StylishCommandSystem>();
        // The CommandPlayer links the viewer and the stylish system made above, and it is handed
        // back to the controller built with the UI.
        controller._CommandPlayer = Kit.Add<CommandPlayer>(rider, c => { c._CommandViewer = viewer; c._StylishSystem = stylish; });
        PlayerControl pc = rider.AddComponent<PlayerControl>();
        pc._EffectSoundPlayerType = Prefabs.RideSoundPlayer;
        pc._HorizontalMaxSpeed = 4;
        pc._BGMPlayer = Kit.Add<BGMPlayer>(Kit.Go("BGMPlayer"), b => b._BGMs = new[] { Kit.Clip("bgm_ride_1"), Kit.Clip("bgm_ride_2") });
        Kit.Child<CameraTarget>(rider, "CameraTarget").transform.localPosition = new Vector3(0, 4, -8);
        Kit.Go("CameraLookTarget", rider).transform.localPosition = new Vector3(0, 1, 4);
        // These are three ground probe points: 1 above the rider's origin, 0.3 below and 20 below.
        Kit.Go("GroundCheckerBegin", rider).transform.localPosition = new Vector3(0, 1, 0);
        Kit.Go("GroundChecker", rider).transform.localPosition = new Vector3(0, -0.3f, 0);
        Kit.Go("GroundStickingChecker", rider).transform.localPosition = new Vector3(0, -20, 0);
        GameObject roll = Kit.Go("Roll", rider, SnowboardDefinitions.TAG_CHARACTER_ROLL_CONTROLLER);
        // The roll's box is centred 0.5 above its origin, and its Rigidbody is made kinematic.
        roll.AddComponent<BoxCollider>().center = new Vector3(0, 0.5f, 0);
        roll.AddComponent<Rigidbody>().isKinematic = true;
        GameObject yaw = Kit.Go("Yaw", roll, SnowboardDefinitions.TAG_CHARACTER_YAW_CONTROLLER);
        // Yaw holds the character controller with the CharacterSet prefab and the in-air tails,
        // using the same hand bone names as the lobby.
        Kit.Add<GameCharacterController>(yaw, c => c._CharacterBoardObject = Prefabs.Characters.gameObject);
        Kit.Add<CharacterInAirEffect>(yaw, e => { e._TailPackage = Prefabs.TailEffects; e._LHandName = "Bip001 L Hand"; e._RHandName = "Bip001 R Hand"; });
        Kit.Go("SkillAnimObject", yaw, SnowboardDefinitions.TAG_SKILLANIM_OBJECT).AddComponent<Animator>();
        // The chained assignment gives landing and grinding boost the same particle prefab.
        Kit.Child<BoardCenterEffector>(yaw, "BoardCenter", e => { e._LandingEffectType = e._GrindingBoostEffectType = Prefabs.RideParticle; e._LandingAudio = Kit.Clip("board_landing"); });
        // Side names come from the enum's ToString: BoardSide followed by the member name.
        foreach (eDirection side in new[] { eDirection.DIR_LEFT, eDirection.DIR_RIGHT })
            Kit.Child<BoardSideEffector>(yaw, "BoardSide" + side, e => { e._WhichSide = side; e._BoardingEffectType = Prefabs.RideParticle; e._BoardingEffectAudio = Kit.Clip("board_carving"); });

        GameObject world = Kit.Go("GameWorld", null, SnowboardDefinitions.TAG_GAMEWORLD);
        Kit.Add<GameWorld>(world, w => w._StageMakerType = Prefabs.RideStageMaker);
        // SetParent keeps world position by default and GameWorld sits at the origin, so the rider
        // stays at (-12, 0, 0).
        rider.transform.SetParent(world.transform);
        GameObject center = Kit.Child<JumpTriggerCenter>(world, "JumpTriggerCenter").gameObject;
        center.transform.position = new Vector3(0, 3.3f, 0);
        // Both sides share the center, and each set is handed to PlayerControl by side.
        pc._JumpTriggerSetLeft = RideTriggerSet(center, eSide.LEFT_SIDE);
        pc._JumpTriggerSetRight = RideTriggerSet(center, eSide.RIGHT_SIDE);
    }

    /* a pipe edge, following the rider along z with the center 3.3 above the track: the side trigger inside the edge,
       and the lip's boundaries by level, from the track up */
    private static GameObject RideTriggerSet(GameObject center, eSide side)
    {
        GameObject set = Kit.Child<JumpTriggerSet>(center, "JumpTriggerSet" + side, s => s._Side = side).gameObject;
        // x is the side's integer value times 12, so for the edges at -12 and 12 the two sides
        // must convert to -1 and 1.
        set.transform.localPosition = new Vector3((int)side * 12, 0, 0);
        // With the center at y 3.3, the local y of -2.3 puts the side trigger at world y 1,
        // spanning -1 to 3. For the left edge, at x -12 with side -1, the box is centred at -9 and
        // spans -13 to -5.
        RideTrigger(Kit.Child<JumpTrigger>(set, "JumpTrigger").gameObject, new Vector3(-(int)side * 3, -2.3f, 0), new Vector3(8, 4, 20));
        // In world height, boundary 1 spans 0 to 6, boundary 2 spans 6 to 9 and boundary 3 spans 9
        // to 14. Each is centred at the midpoint minus 3.3, so boundary 1 sits at local -0.3, and
        // each takes the gap as its height.
        float[] floors = { 0, 6, 9, 14 };
        for (int i = 0; i < 3; ++i)
        {
            // Adding i to eJumpLevel.LEVEL1 gives the values LEVEL1, LEVEL1 + 1 and LEVEL1 + 2.
            GameObject boundary = Kit.Child<JumpTriggerBoundary>(set, "Boundary" + (i + 1), b => b._Level = eJumpLevel.LEVEL1 + i).gameObject;
            RideTrigger(boundary, new Vector3(0, (floors[i] + floors[i + 1]) / 2 - 3.3f, 0), new Vector3(3, floors[i + 1] - floors[i], 20));
        }
        return set;
    }

    private static void RideTrigger(GameObject go, Vector3 center, Vector3 size)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        // Each box is a trigger, so it reports overlaps without blocking the rider.
        box.isTrigger = true;
        box.center = center;
        box.size = size;
    }
}
