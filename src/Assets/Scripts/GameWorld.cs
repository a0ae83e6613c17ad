/*
 * Sets up a play session: on Start it adds the game mode, finds the player controller among its
 * children, sets up the tutorial, and builds a randomly chosen stage from the stage maker prefab.
 * ClearStage ends the session by recording the score and loading the result scene, and PauseGame
 * flips the pause state through the player controller.
 */
using UnityEngine;

public class GameWorld : MonoBehaviour {

    public GameObject _StageMakerType;

    private StageMaker _stageMaker;

    private PlayerControl       _playerControl;
    private TutorialSystem      _tutorialSystem;

    private bool                    _isClearStage;

    public bool _EnableItemMovingSpawner;
    //
    /***************************************************************
     * Functions
     */
    //
    private void Start()
    {
        Shader.WarmupAllShaders();

        InitGameMode();

        // Player control must be found before the tutorial, since TutorialSystem.Init receives it.
        InitPlayerControl();
        InitTutorialSystem();

        CreateStage();
    }

    private void Update()
    {
    }

    private void InitGameMode()
    {
        gameObject.AddComponent<StandardGameMode>();
    }

    //-------------------[ Stage ]------------------------

    /// <summary>
    /// create stage
    /// </summary>
    private void CreateStage()
    {
        // Stage one of random select
        int stageIdx = Random.Range(0, 2);
        // Random.Range with ints excludes the upper bound, so the index is 0 or 1.
        CreateStage(stageIdx);
    }

    private void CreateStage(int stageIndex)
    {
        if (null == _StageMakerType)
        {
            // With no prefab assigned, no stage is built and GetStageMaker keeps returning null.
            return;
        }

        GameObject stageMaker = (GameObject)GameObject.Instantiate(_StageMakerType, Vector3.zero, Quaternion.identity);
        stageMaker.transform.parent = this.transform;

        bool isLightOn = false;
        if (stageIndex == 1)
        {
            // special task only for second stage
            int dice = Random.Range(0, 100);
            // dice is 0 to 99, so the light is on in 70 of 100 cases, and it is always off on
            // stage 0.
            if (dice < 70)
            {
                isLightOn = true;
            }
        }

        _stageMaker = stageMaker.GetComponent<StageMaker>();
        _stageMaker.CreateStage(stageIndex, isLightOn);
    }

    public StageMaker GetStageMaker()
    {
        return _stageMaker;
    }

    //-------------------[ PlayerControl ]------------------------

    private void InitPlayerControl()
    {
        _playerControl = gameObject.GetComponentInChildren<PlayerControl>();
    }

    public PlayerControl GetPlayerControl()
    {
        return _playerControl;
    }

    //-------------------[ Tutorial ]------------------------

    private void InitTutorialSystem()
    {
        // create Tutorial
        _tutorialSystem = gameObject.AddComponent<TutorialSystem>();
        _tutorialSystem.Init(_playerControl);

        // The basic tutorial is switched on only for a player with no recorded plays.
        if (DataManager.GetInstance().GetPlayerData().GetStatusData().GetGamePlayTimes() == 0)
        {
            this.GetTutorialSystem().SetEnabled(true);
            this.GetTutorialSystem().SetTutorial(TutorialSystem.BASIC_TUTORIAL);
        }
    }

    public TutorialSystem GetTutorialSystem()
    {
        return _tutorialSystem;
    }
    
    /***************************************************************
     * Methods of GameState
     */

    public void ClearStage()
    {
        // The flag makes the score save and scene change happen only once, even if ClearStage is
        // called again.
        if (!_isClearStage)
        {
            _isClearStage = true;
            DataManager.GetInstance().SetLastGameScore(SnowboardDefinitions.GetPlayerController().GetPlayerInfoSystem().GetTotalScore());
            DataManager.GetInstance().ChangeScene("Result");
        }
    }

    public void PauseGame()
    {
        // Both arguments are read before the call: a paused game passes false then true, a running
        // one true then false.
        _playerControl.Pause(!_playerControl.IsPaused(), _playerControl.IsPaused());
    }
}
