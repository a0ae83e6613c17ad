using UnityEngine;

public class CommandEffectPlayer : MonoBehaviour {

	public GameObject _Great;
	public GameObject _Good;
	public GameObject _NotBad;
	public GameObject _Failed;
	private GameObject _LastPlayedEffect = null;
	private PlayerControl _PC;

	// Use this for initialization
	void Start () {
		_PC = SnowboardDefinitions.GetPlayerController();

		EnableObject(_Great, false);
		EnableObject(_Good, false);
		EnableObject(_NotBad, false);
		EnableObject(_Failed, false);
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Hides whatever effect was shown last before taking this one, so at most one effect stays
	/// active at a time.
	/// </summary>
	void EnableObject(GameObject GameObj, bool val)
	{
		AutoHide();
		_LastPlayedEffect = GameObj;
		GameObj.SetActive(val);

		// 스프라이트 애니메이션을 강제로 다시 위치 시키기.
		UISpriteAnimation spriteAni;
		if (spriteAni = GameObj.GetComponent<UISpriteAnimation>()) {
			spriteAni.Reset();
		}

		// 닫히는 시간은 임의로 지정해줌. 넉넉하니까.. 큰 상관없음. 그리고 심플 타입의 애니메이션 효과 안먹는 구조임...
		CancelInvoke("AutoHide");
		// Cancelling first restarts the one-second timer, so a quick second effect is not hidden
		// by the first one's timer.
		Invoke("AutoHide", 1.0f);
	}

	void AutoHide()
	{
		if (null != _LastPlayedEffect) {
			_LastPlayedEffect.SetActive(false);
			_LastPlayedEffect = null;
		}
	}

	public void PlayEffect(EConfirmJudgeResult Type)
	{
		switch(Type)
		{
		case EConfirmJudgeResult.JUDGE_GREAT:
			EnableObject(_Great, true);
			break;
		case EConfirmJudgeResult.JUDGE_GOOD:
			EnableObject(_Good, true);
			break;
		case EConfirmJudgeResult.JUDGE_NOT_BAD:
			EnableObject(_NotBad, true);
			break;
		case EConfirmJudgeResult.JUDGE_FAILURE:
			EnableObject(_Failed, true);
            // A failure also plays the spectator sound, which the other results do not.
            _PC.GetEffectSoundPlayer().PlayNotDuplicatedSound(eEffectSound.EFFECT_SPECTATORS_1, 1f);
			break;
		}
	}
}
