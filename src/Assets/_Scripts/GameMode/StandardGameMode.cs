/*
 * Ends the standard mode once PlayerControl reports game over, and does nothing while paused.
 * MakeGameEnd sets a flag so the ending runs once. It then records the played command index on the
 * equipped board and tells PlayerControl to stop and mark the end line passed.
 */
using UnityEngine;

public class StandardGameMode : GameModeBase {
	bool _gameFinished;
    
    void Start()
    {
        Setup();
	}

    void Update()
	{
        if (GetPlayerControl().IsPaused()) return;

        if (!_gameFinished && GetPlayerControl().IsGameOver())
		{
			MakeGameEnd();
            GetPlayerControl().GetEffectSoundPlayer().PlayNotDuplicatedSound(eEffectSound.EFFECT_BOARD_MASTER, 1f);
		}
	
	}
    
    void MakeGameEnd()
    {
        _gameFinished = true;
        
        SnowboardItemData tmpSnowboardItemData = DataManager.GetInstance().GetMyInventory().GetEquippedBoard();
        
        // For example, a GetPlayedCommandIndex of 5 gives 4, which is stored only if the board's
        // saved value is below 4, so the saved value never decreases.
        int playedCommandIndex = GetPlayerControl().GetCommandPlayer().GetPlayedCommandIndex() - 1;
        if (tmpSnowboardItemData.GetClearPlayedCommandIndex() < playedCommandIndex)
        {
            tmpSnowboardItemData.SetClearPlayedCommandIndex(playedCommandIndex);
        }
        
        GetPlayerControl().PreparingToStop();
        
        GetPlayerControl().SetPassedEndLine(true);
    }
}
