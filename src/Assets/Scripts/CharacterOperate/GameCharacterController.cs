/*
 * Spawns the selected character under the skill animation object, gives it a badge and the chosen
 * board, and hooks up the in-air hand effects. SetCharacterAndBoard must run before Setup, since
 * Setup reads the stored character type and board index to pick prefabs. The skill Animator found
 * during Setup is then served by GetSkillAnimator.
 */
using UnityEngine;

public class GameCharacterController : MonoBehaviour {
	// Character
	private eCharacterType		_CharacterTypeIndex;
	private int					_boardResourceIndex;
	private SkinnedMeshRenderer _MeshRenderer = null;
	public GameObject				_CharacterBoardObject;
	private CharacterSet		_CharacterSet;
	
	private Animator			_SkillAnimator;

	private CharacterInAirEffect	_InAirEffector;
	
	public Animator GetSkillAnimator() {
		return _SkillAnimator;
	}


	public void SetCharacterAndBoard (eCharacterType characterType, int boardResourceIndex) {
		_CharacterTypeIndex = characterType;
		_boardResourceIndex = boardResourceIndex;
	}

	public void Setup () {
		_CharacterSet = _CharacterBoardObject.GetComponent<CharacterSet>();
		
		GameObject mainCharacterObject = GameObject.FindGameObjectWithTag(SnowboardDefinitions.TAG_MAINCHARACTER);
		// DestroyImmediate removes the previous main character at once rather than at frame end,
		// so it does not linger beside the new instance that gets the same tag.
		if( null != mainCharacterObject )
			DestroyImmediate( mainCharacterObject );
		
		// Find Skill Animator Object
		GameObject skillAnimObject = GameObject.FindGameObjectWithTag(SnowboardDefinitions.TAG_SKILLANIM_OBJECT);
		_SkillAnimator = skillAnimObject.GetComponent<Animator>();
		
		GameObject mainCharacterInstance = (GameObject)GameObject.Instantiate(_CharacterSet.GetCharacter((int)_CharacterTypeIndex));
		mainCharacterInstance.tag = SnowboardDefinitions.TAG_MAINCHARACTER;

		// Parenting at the local origin makes the character follow the skill animation object's
		// movement.
		mainCharacterInstance.transform.parent = skillAnimObject.transform;
		mainCharacterInstance.transform.localPosition = Vector3.zero;

		GameObject									characterMesh = SnowboardUtil.FindCharacterMesh(mainCharacterInstance.transform);
		_MeshRenderer = characterMesh.GetComponent<SkinnedMeshRenderer>();
		_MeshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		// The mesh and the board are put in the Ignore Raycast layer, which raycasts using the
		// default layer mask skip.
		characterMesh.layer = LayerMask.NameToLayer( SnowboardDefinitions.LAYER_IGNORE_RAYCAST );

		// Get Board bone
		Transform boardBoneTransform = SnowboardUtil.SearchHierarchyForBone(mainCharacterInstance.transform, "board");	

		// Add Badge
		SnowboardUtil.AddBadgeToCharacter(0, mainCharacterInstance);

		// Create Board
		GameObject board = (GameObject)GameObject.Instantiate(SnowboardDefinitions.GetBoardPackage().GetBoard(_boardResourceIndex));
		board.tag = "Board";
		board.transform.parent = boardBoneTransform;						
		board.transform.localPosition = Vector3.zero;
		board.transform.localRotation = Quaternion.Euler( 180f, 90f, 90f );
		board.layer = LayerMask.NameToLayer( SnowboardDefinitions.LAYER_IGNORE_RAYCAST );

		// Add Effector
		_InAirEffector = gameObject.GetComponent<CharacterInAirEffect>();
		// Needs a CharacterInAirEffect on this same object.
		_InAirEffector.Setup(mainCharacterInstance);
	}

	// Use this for initialization
	private void Start () {
	}
	
	// Update is called once per frame
	private void Update () {
	}
	
}
