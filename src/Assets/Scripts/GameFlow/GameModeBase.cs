/*
 * Base component for game modes. Subclasses call Setup, which caches the GameWorld on the same
 * GameObject and its PlayerControl for the protected getters; those getters return null until
 * Setup runs.
 */
using UnityEngine;

public class GameModeBase : MonoBehaviour {
	GameWorld _gameWorld;
	
	PlayerControl _playerControl;
    
    void Start()
    {

    }
    // Update is called once per frame
    void Update () {
	    
	}
    

	protected GameWorld GetGameWorld()
	{
		return _gameWorld;
	}

	protected PlayerControl GetPlayerControl()
	{
		return _playerControl;
	}

	protected void Setup()
	{
		_gameWorld = gameObject.GetComponent<GameWorld>();
		_playerControl = _gameWorld.GetPlayerControl();

	}
}
