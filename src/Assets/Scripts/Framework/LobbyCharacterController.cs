/*
 * Builds the lobby's display character from the equipped inventory. ApplyInventory reads the
 * current equipment and passes it to CreateCharacter. That method destroys any previous model and
 * instantiates the character prefab under this object. It puts the mesh and head meshes on the 3D
 * UI layer, mounts the board on the "board" bone, attaches tail effects to the named hands and
 * adds the badge. Update pins the model to the set local position and rotation every frame.
 */
using UnityEngine;

public class LobbyCharacterController : MonoBehaviour
{
    public GameObject _CharacterBoardSetObject;
    /// <summary>
    /// The current character model; replaced on each CreateCharacter and null before the first.
    /// </summary>
    private GameObject _CreatedCharacterInstance;

    public TailEffectPackage _TailEffectPackage;

    public string _LHandName;
    public string _RHandName;

    public Vector3 _CharacterPosition;
    public Vector3 _CharacterRotation;

    public eCharacterType _CharacterType;
    private int _boardResourceIndex;
    /// <summary>
    /// Tail effect index; -1 means no tail, and larger values are clamped to the last effect set.
    /// </summary>
    public int _TailType;

    public int _BadgeID;

    // Use this for initialization
    void Start ()
    {
        if (DataManager.GetInstance().GetCurrentScene() != "SelectCharacter")
        {
            // 캐릭터셀렉트 씬에서는 하지 않는다.
            ApplyInventory();
        }

    }

    // 캐릭터의 transfrom값을 강제로 고정한다.
    void Update()
    {
        if (null != _CreatedCharacterInstance)
        {
            _CreatedCharacterInstance.transform.localPosition = _CharacterPosition;
            _CreatedCharacterInstance.transform.localRotation = Quaternion.Euler(_CharacterRotation);
        }
    }

    // characterset을 가져온다.
    private CharacterSet GetCharacterSet()
    {
        return _CharacterBoardSetObject.GetComponent<CharacterSet>();
    }

    // 캐릭터보드셋
    private BoardSet GetBoardSet()
    {
        return SnowboardDefinitions.GetBoardPackage();
    }

    public GameObject GetCharacterInstance()
    {
        return _CreatedCharacterInstance;
    }

    public void CreateCharacter(eCharacterType characterType, int boardResourceIndex, 
        int tailID, int badgeID)
    {
        // The old model is destroyed first so only one character sits under this object.
        HideCharacter();

        _CharacterType = characterType;
        _boardResourceIndex = boardResourceIndex;
        _TailType = tailID;

        // _CharacterBoardSetObject에 들어가있는 캐릭터셋중 characterType으로 캐릭터 인스턴스 생성
        _CreatedCharacterInstance = (GameObject)Instantiate(GetCharacterSet().GetCharacter((int)characterType));
        _CreatedCharacterInstance.tag = SnowboardDefinitions.TAG_MAINCHARACTER;
        _CreatedCharacterInstance.transform.parent = this.transform;
        _CreatedCharacterInstance.transform.localPosition = _CharacterPosition;
        _CreatedCharacterInstance.transform.localRotation = Quaternion.Euler(_CharacterRotation);
        // Fires the animator's "Ready" trigger once on creation.
        _CreatedCharacterInstance.GetComponent<Animator>().SetTrigger("Ready");

        GameObject characterMesh = SnowboardUtil.FindCharacterMesh(_CreatedCharacterInstance.transform);
        // The mesh and any head child with a MeshRenderer move to the 3D UI layer; other head
        // children keep their layer.
        characterMesh.layer = LayerMask.NameToLayer(SnowboardDefinitions.LAYER_3D_UI);

        Transform head = SnowboardUtil.SearchHierarchyForBone(_CreatedCharacterInstance.transform, "Bip001 Head");

        if (null != head)
        {
            for (int i = 0; i < head.childCount; ++i)
            {
                GameObject headGo = head.GetChild(i).gameObject;

                if (null != headGo.GetComponent<MeshRenderer>())
                {
                    headGo.layer = LayerMask.NameToLayer(SnowboardDefinitions.LAYER_3D_UI);
                }
            }
        }
        
        Transform boardSearchedTransform = SnowboardUtil.SearchHierarchyForBone(_CreatedCharacterInstance.transform, "board");

        GameObject board = (GameObject)Instantiate(GetBoardSet().GetBoard(_boardResourceIndex));
        board.tag = "Board";
        board.transform.parent = boardSearchedTransform;
        board.transform.localPosition = Vector3.zero;
        // This rotation is set after parenting, so it is relative to the board bone.
        board.transform.localRotation = Quaternion.Euler(new Vector3(180f, 90f, 90f));
        board.layer = LayerMask.NameToLayer( SnowboardDefinitions.LAYER_3D_UI);

        // Turns the built model 180 degrees about the up axis.
        _CreatedCharacterInstance.transform.Rotate(Vector3.up, 180.0f);

        // 테일 추가
        if (_TailType != -1)
        {
            if (_TailType > _TailEffectPackage._EffectsSet.Length - 1)
            {
                // With 4 effect sets, a tail type of 6 becomes 3.
                _TailType = _TailEffectPackage._EffectsSet.Length - 1;
            }            

            EffectObjectBase lEffect = _TailEffectPackage.GetLHandEffect(_TailType);
            EffectObjectBase rEffect = _TailEffectPackage.GetRHandEffect(_TailType);

            // An empty hand name skips that hand's effect.
            if (_LHandName.Length > 0)
            {
                EffectObjectBase newEff = SnowboardUtil.CreateEffectAndAttachToHand(_CreatedCharacterInstance.transform, _LHandName, lEffect);
                // Effects take the mesh's layer so they sit on the same 3D UI layer.
                newEff.SetLayer(characterMesh.layer);
            }

            if (_RHandName.Length > 0)
            {
                EffectObjectBase newEff = SnowboardUtil.CreateEffectAndAttachToHand(_CreatedCharacterInstance.transform, _RHandName, rEffect);
                newEff.SetLayer(characterMesh.layer);
            }
        }


        _BadgeID = badgeID;
        SnowboardUtil.AddBadgeToCharacter(_BadgeID, _CreatedCharacterInstance);
    }

    private void HideCharacter()
    {
        if (null != _CreatedCharacterInstance)
        {
            DestroyObject(_CreatedCharacterInstance);
        }
    }

    public void ApplyInventory()
    {
        CurrentEquipments equip = DataManager.GetInstance().GetMyInventory().GetCurrentEquipments();

        // The character item ID is cast straight to the character type, and the board is chosen by
        // its CSV resource index.
        CreateCharacter((eCharacterType)equip._CharacterItem._ID, 
            equip._BoardItem.GetCsv()._BoardProperties.ResourceIndex, equip._TailItem._ItemID, equip._BadgeItem._ItemID);
    }

    public bool IsVisibleCharacter()
    {
        // True once any character has been created.
        return null != _CreatedCharacterInstance;
    }
}
