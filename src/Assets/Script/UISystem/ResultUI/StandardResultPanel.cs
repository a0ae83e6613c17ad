/*
 * Shows the post-game result screen. Start increments the play count only when coming from
 * "MainGame", updates the best score (playing a sound on a new record), and reads target score,
 * best score and experience ratio. It then resets the displayed values to zero, shows either the
 * board-master icon or the equipped board's clear percentage, and saves. Update counts the labels
 * and the experience slider up to those targets over about one second, starting once the common
 * popup is not showing.
 */
using UnityEngine;

public class StandardResultPanel : MonoBehaviour
{
	public UILabel _ScoreLabel;
	public UILabel _BestScoreLabel;

	public UISprite _BestScoreMark;

	public UISlider _ExpSlider;
	public UILabel _CurrentExp;

	public UISprite BoardMasterIcon;
	public GameObject BoardClearInfoObject;
	public UILabel BoardClearPercentLabel;


	public AudioClip _ObtainedBestScore;
	public CommonPopupPanel _CommonPopupPanel;

	PlayerData _PlayerData;
	SnowboardItemData _equippedBoard;

	void Start ()
	{
		_PlayerData = DataManager.GetInstance().GetPlayerData();
		_equippedBoard = DataManager.GetInstance().GetMyInventory().GetEquippedBoard();

		if(DataManager.GetInstance().GetPrevScene() == "MainGame")
		{
			DataManager.GetInstance().GetPlayerData().GetStatusData().IncreaseGamePlayTimes();
		}

		// This must run before _ToBestScore is read, so the animated best score already includes
		// this game's score.
		CalculateReward();

		_ToScore = DataManager.GetInstance().GetLastGameScore();
		_ToBestScore = _PlayerData.GetStatusData().GetBestScore();
		_ToExp = _PlayerData.GetExpRatioToNextLv();



		_CurrentExp.text = _PlayerData.GetStatusData().GetExp().ToString() + "/" + _PlayerData.GetNextExp().ToString();
		_ExpSlider.value = 0f;
		_ScoreLabel.text = "0";
		_BestScoreLabel.text = "0";

		if(_equippedBoard.IsMaster)
		{
			GetComponent<Animator>().SetTrigger("BoardMaster");
			NGUITools.SetActive(BoardMasterIcon.gameObject, true);
			BoardClearInfoObject.SetActive(false);
		}
		else
		{
			NGUITools.SetActive(BoardMasterIcon.gameObject, false);
			// The float cast avoids integer division. For example, 3 of 12 combos gives 0.25,
			// which is shown as "25 %".
			float clear = (float)_equippedBoard.GetClearPlayedCommandIndex() / _equippedBoard.GetCommandList().GetAllComboList().Count;
			int percent = (int)(clear * 100);
			BoardClearPercentLabel.text = percent.ToString() + " %";
			BoardClearInfoObject.SetActive(true);
		}

		SaveChanges();
	}
	
	int _ToBestScore;
	int _ToScore;

	bool _StartAnimation;
	float _ToExp;
	float _FromExp;
	float _Lerp;
	void Update ()
	{
		if(!_CommonPopupPanel.IsShowing())
		{
			// The flag is never cleared, so once started the animation continues even if the popup
			// is shown again.
			_StartAnimation = true;
		}

		if(_StartAnimation)
		{
			// At 1 per second, and with Mathf.Lerp clamping its parameter, every value settles on
			// its target after one second. The slider starts from 0 because _FromExp keeps its
			// default.
			_Lerp += Time.deltaTime * 1f;
			_ExpSlider.value = Mathf.Lerp(_FromExp, _ToExp, _Lerp);

			// The int cast truncates, so the label shows whole numbers counting up to the target.
			int num = (int)Mathf.Lerp(0, _ToScore, _Lerp);
			_ScoreLabel.text = num.ToString();

			int best = (int)Mathf.Lerp(0, _ToBestScore, _Lerp);
			_BestScoreLabel.text = best.ToString();
		}
	}

	void OnEnable()
	{
		NGUITools.SetActive(_BestScoreMark.gameObject, false);
	}

	void ShowPopupMessage(string message, EMessageType Type)
	{
		NGUITools.SetActive(_CommonPopupPanel.gameObject, true);
		_CommonPopupPanel.AddMessage(message, Type, null, false, false);
	}

	void SaveChanges()
	{
		_PlayerData.SaveAllStatus();
		DataManager.GetInstance().GetMyInventory().SaveBoardData();
	}

	UserCsvDataLv GetNextLevel(int CurrentLevel)
	{
		return DataManager.GetInstance().GetUserCsvDataManager().GetUserCsvDataLv(CurrentLevel+1);
	}
	void CalculateReward()
	{
		// update best score
		if(_PlayerData.GetStatusData().UpdateBestScore(DataManager.GetInstance().GetLastGameScore()))
		{
			NGUITools.PlaySound(_ObtainedBestScore);
		}
	}
}
