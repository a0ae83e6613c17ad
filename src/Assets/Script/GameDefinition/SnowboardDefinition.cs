/*
 * Collects scene tag and layer names and static getters for scene objects. The common popup,
 * player controller, character controller, game world and UI camera are found by tag on first use
 * and cached in static fields. The main camera, main character animator, lobby character
 * controller and lobby UI are searched again on every call. The board set prefab is loaded from
 * Resources and instantiated once. The frame delta is stored by SetDeltaTime and read back by
 * GetDeltaTime.
 */
using UnityEngine;

public class SnowboardDefinitions
{
	/// <summary>
	/// Starts at zero and holds only what the last SetDeltaTime call gave it.
	/// </summary>
	private static float _DeltaTime;

	/// <summary>
	/// These caches outlive scene loads. A destroyed Unity object compares equal to null, so after
	/// a scene change the next getter call searches again.
	/// </summary>
	private static CommonPopupPanel _CommonPopup;
	private static PlayerControl _PlayerController;
	private static GameCharacterController _CharacterController;
	private static GameWorld _GameWorld;
	private static Camera _UICamera;
	private static BoardSet _BoardSet;

	public SnowboardDefinitions(){}
	
	/// <summary>
	/// Each value must match a tag or layer defined in the Unity project; FindGameObjectWithTag
	/// throws for a tag that is not defined.
	/// </summary>
	public static string LAYER_IGNORE_RAYCAST = "Ignore Raycast";
	public static string TAG_MAIN_LIGHT = "MainLight";
	public static string TAG_GAMEWORLD = "GameWorld";
	public static string TAG_STAGE_MAKER = "StageMaker";
	public static string TAG_ITEM = "Item";
	public static string TAG_DROP_ITEM = "DropItem";
	public static string TAG_PLAYERCONTROLLER = "PlayerController";
	public static string TAG_TRACK = "TRACK";
	public static string TAG_MAINCHARACTER = "MainCharacter";

	public static string TAG_JUMPTRIGGER = "JumpTrigger";
	public static string TAG_JUMPTRIGGER_LEFT = "JumpTriggerLeft";
	public static string TAG_JUMPTRIGGER_RIGHT = "JumpTriggerRight";


	public static string TAG_TRIGGER_FIRST_FLOOR = "TriggerFirstFloor";
	public static string TAG_TRIGGER_SECOND_FLOOR = "TriggerSecondFloor";
	public static string TAG_TRIGGER_THIRD_FLOOR = "TriggerThirdFloor";

	public static string TAG_CHARACTER_YAW_CONTROLLER = "MainActorYaw";
	public static string TAG_CHARACTER_ROLL_CONTROLLER = "MainActorRoll";
	public static string TAG_ITEMSLOT = "ItemSlot";
	public static string TAG_UI_MANAGER = "UIManager";
	public static string TAG_SOUND_MANAGER = "SoundManager";	
	public static string TAG_ITEM_BATCHER = "ItemBatcher";

	public static string TAG_START_POINT = "StartPoint";
	public static string TAG_END_POINT = "EndPoint";
	public static string TAG_MAP_CREATOR = "MapCreator";
	
	public static string TAG_CHARACTER_MESH = "CharacterMesh";
	public static string TAG_LOBBYMANAGER = "LobbyManager";
	public static string TAG_LOBBYUI = "LobbyUI";
	public static string TAG_CURSOROBJECT = "CursorObject";
	
	public static string TAG_STAGE_OBJECT = "StageObject";
	public static string TAG_WORLD_MAP_OBJECT = "WorldMapObject";
	public static string TAG_SKILLANIM_OBJECT = "SkillAnimObject";
	public static string TAG_UICAMERA = "UICamera";


	public static string LAYER_3D_UI = "Lobby 3D back";
	public static string LAYER_ITEMS = "Items";
	public static string LAYER_TRACK = "Track";

	public static string LAYER_JUMPTRIGGER = "JumpTrigger";

	public static float GetDeltaTime()
	{
		return _DeltaTime;
	}

	public static void SetDeltaTime(float time)
	{
		_DeltaTime = time;
	}


	public static CommonPopupPanel GetCommonPopup()
	{
		// This getter and GetPlayerController first check that the tagged object exists, so they
		// return null instead of throwing when it is absent. Here the tag is written as a literal.
		if(null == _CommonPopup && null != GameObject.FindGameObjectWithTag("CommonPopup"))
		{
			_CommonPopup = GameObject.FindGameObjectWithTag("CommonPopup").GetComponent<CommonPopupPanel>();
		}
		
		return _CommonPopup;
	}

	public static PlayerControl GetPlayerController()
	{
		if(null == _PlayerController && null != GameObject.FindGameObjectWithTag(TAG_PLAYERCONTROLLER))
		{
			_PlayerController = GameObject.FindGameObjectWithTag(TAG_PLAYERCONTROLLER).GetComponent<PlayerControl>();
		}
		
		return _PlayerController;
	}

	public static GameCharacterController GetCharacterController()
	{
		// There is no existence check here, so with no object carrying the tag, GetComponent is
		// called on null and throws.
		if(null == _CharacterController)
		{
			_CharacterController = GameObject.FindGameObjectWithTag(TAG_CHARACTER_YAW_CONTROLLER).GetComponent<GameCharacterController>();
		}
		
		return _CharacterController;
	}
	
	public static GameWorld GetGameWorld()
	{
		if(null == _GameWorld)
		{
			_GameWorld = GameObject.FindGameObjectWithTag(TAG_GAMEWORLD).GetComponent<GameWorld>();
		}
		
		return _GameWorld;
	}

	public static Camera GetUICamera()
	{
		if(null == _UICamera)
		{
			_UICamera = GameObject.FindGameObjectWithTag(TAG_UICAMERA).GetComponent<Camera>();
		}

		return _UICamera;
	}

	public static FallowCamera GetMainCamera()
	{
		// Not cached: each call searches the scene by tag.
		return GameObject.FindGameObjectWithTag("MainCamera").GetComponent<FallowCamera>();
	}

	public static Animator GetAnimatorFromMainCharacter()
	{
		return GameObject.FindGameObjectWithTag("MainCharacter").GetComponent<Animator>();
	}

	public static LobbyCharacterController GetLobbyCharacterController()
	{
		return GameObject.FindGameObjectWithTag("LobbyCharacterController").GetComponent<LobbyCharacterController>();
	}

	public static BadgePackage GetBadgePackage()
	{
		return BadgePackage.GetInstance();
	}

	public static BoardSet GetBoardPackage()
	{
		if(null == _BoardSet)
		{
			GameObject originalObj = null;
			if(null == originalObj)
			{
				// Loads the prefab at Resources path Item/Board/BoardSet.
				originalObj = (GameObject)Resources.Load("Item/Board/BoardSet");
			}
			
			// The instance is created once and reused until it is destroyed, after which the next
			// call creates another one.
			_BoardSet = GameObject.Instantiate(originalObj).GetComponent<BoardSet>();
		}
		
		return _BoardSet;
	}

	public static LobbyUISystem GetLobbyUISystem()
	{
		// Returns the first active LobbyUISystem found, or null if the scene has none.
		return GameObject.FindObjectOfType(typeof(LobbyUISystem)) as LobbyUISystem;
	}
}
