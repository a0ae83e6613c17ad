/*
 * Runs the in-game pause and quit menus, the resume countdown, the ready, start and finish
 * banners, and the best-score alert. Start finds the continue popup and its three count images by
 * child name and reads the stored best score once. Closing the pause or quit menu sets
 * _ResumeGame. Update then counts three seconds down above the player before calling PauseGame on
 * the game world.
 */
using UnityEngine;
using System.Collections.Generic;

public class InGameMenuPanel : MonoBehaviour {

	bool _ResumeGame = false;
	GameObject _Continue;
	float _ResumeCounter = 3.0f;
	List<GameObject> _ResumeCountImg = new List<GameObject>();

	public UIButton _PauseButton;
	public GameObject _StandardMenu;
	public GameObject _Ready;
	public GameObject _Start;
	public UILabel _BestScore;

	public MovementEffector _BestScoreEffect;
	PlayerControl _PC;
	GameWorld _GameWorld;

	int _LastBestScore;

	// Use this for initialization
	void Start () {

		_Continue = transform.FindChild("Pop_Continue").gameObject;

			
		_PC = SnowboardDefinitions.GetPlayerController();
		_GameWorld = SnowboardDefinitions.GetGameWorld();

		_ResumeCountImg.Add(transform.FindChild("Pop_Continue").FindChild("img_1").gameObject);
		_ResumeCountImg.Add(transform.FindChild("Pop_Continue").FindChild("img_2").gameObject);
		_ResumeCountImg.Add(transform.FindChild("Pop_Continue").FindChild("img_3").gameObject);

		ShowPauseButton(false);
		NGUITools.SetActive(_StandardMenu, false);

		_LastBestScore = DataManager.GetInstance().GetPlayerData().GetStatusData().GetBestScore();
		NGUITools.SetActive(_StandardMenu, true);
		_BestScore.text = _LastBestScore.ToString();
	}
	
	// NGUI..
	void OnEnable () {
	}
	
	// Update is called once per frame
	void Update () {
		if (_ResumeGame) {
			_ResumeCounter -= Time.deltaTime;
			// Clamping lets the counter land on exactly 0, which the equality check below needs to
			// end the countdown.
			_ResumeCounter = Mathf.Clamp(_ResumeCounter, 0f, 3f);

			_Continue.SetActive(true);

			// Truncation picks the image: 2.7 shows img_3, 1.5 shows img_2 and 0.4 shows img_1.
			ShowResumeCount((int)_ResumeCounter);
			if (_ResumeCounter == 0) {
				_Continue.SetActive(false);
				_ResumeGame = false;
				_ResumeCounter = 3.0f;
				SnowboardDefinitions.GetGameWorld().PauseGame();
			}
		}

		UpdateStandardGameUI();
	}

	void UpdateStandardGameUI()
	{
		// _LastBestScore is read only in Start, so once the total passes it this block runs on
		// every frame; the sound plays only when effects are on.
		if (_PC.GetPlayerInfoSystem().GetTotalScore() > _LastBestScore) {
			if(DataManager.GetInstance().GetLocalGameData().IsEffectOn()){
				_PC.GetEffectSoundPlayer().PlayNotDuplicatedSound(eEffectSound.EFFECT_SPECTATORS_BEST_SCORE, 1);
			}
			_BestScoreEffect.Play();
		}
	}

	void ShowResumeCount(int iSecond)
	{
		for (int i = 0; i < _ResumeCountImg.Count; i++) {
			NGUITools.SetActive(_ResumeCountImg[i].gameObject, false);
		}
		// An iSecond beyond the three images leaves them all hidden.
		if (iSecond < _ResumeCountImg.Count) {
			NGUITools.SetActive(_ResumeCountImg[iSecond].gameObject, true);

			Vector3 locatePos = SnowboardUtil.GetScreenPosFromNGUICamera(
				SnowboardDefinitions.GetUICamera(), 
				SnowboardDefinitions.GetPlayerController().transform.position);
			// Raises the popup half a unit above the player's screen point.
			locatePos.y += 0.5f;

			_Continue.transform.position = locatePos;
		}
	}

	public void EnablePauseMenu(bool val)
	{
		NGUITools.SetActive(transform.FindChild("Pause_PopUP").gameObject, val);
	}

	public void ShowPauseButton(bool val)
	{
		_PauseButton.isEnabled = val;
	}

	public void ShowPauseMenu()
	{
		SnowboardDefinitions.GetGameWorld().PauseGame();
		EnablePauseMenu(true);
	}

	public void HidePauseMenu()
	{
		// This only starts the countdown; the game world is called when the countdown reaches zero
		// in Update.
		_ResumeGame = true;
		EnablePauseMenu(false);
	}

	public void ShowQuitMenu()
	{
		EnablePauseMenu(false);
		ShowQuitMenu(true);
	}

	public void HideQuitMenu()
	{
		_ResumeGame = true;
		ShowQuitMenu(false);
	}

	void ShowQuitMenu(bool val)
	{
		NGUITools.SetActive(transform.FindChild("Pause_Stop").gameObject, val);
	}

	public void GoToLobby()
	{
		DataManager.GetInstance().ChangeScene("Lobby");
	}

	public void ShowReady(bool val)
	{
		NGUITools.SetActive(_Ready, val);
	}

	public void ShowStart(bool val)
	{
		NGUITools.SetActive(_Start, val);
	}

	public GameObject Finish;
	public GameObject FinishSuccess;
	public GameObject FinishFail;
	public void ShowFinish(bool val, bool isClear)
	{
		// The success and fail children follow isClear even when val hides the parent.
		NGUITools.SetActive(FinishSuccess, isClear);
		NGUITools.SetActive(FinishFail, !isClear);
		
		NGUITools.SetActive(Finish, val);
	}
}
