/*
 * Fills a lobby panel with the player's name and best score, the equipped board's bonus rates, the
 * last unlocked and next reward boards, a board-count title, and a play-coupon count with a
 * recharge countdown. OnEnable rereads everything from DataManager each time the panel is shown.
 * Update then advances _couponChargeTimer every frame, granting one coupon whenever a full
 * recharge period elapses. The rewarded-ad helper is given this GameObject as owner, and the
 * charge button appears only while an ad is ready and coupons are below the maximum.
 */
using UnityEngine;
using System;

public class StandardPanel : MonoBehaviour
{
	//>>> 플레이어 정보.
	public UILabel _PlayerName;
	public UILabel _BestScore;
	//<<<

	//>>> 장비된 보드 정보
	public UILabel EquippedBoardName;
	public GradeIconPack EquippedBoardGradeIconPack;
	public UILabel GradeBonusScoreRate;
	public UILabel BoardBonusScoreRate;
	//<<<

	//>>> 다음 보상 정보.
	public UITexture LastRewardBoardIcon;
	public GradeIconPack LastRewardBoardGradeIconPack;
	public UILabel LastRewardBoardClearPercent;

	public UITexture NextRewardBoardIcon;
	public GradeIconPack NextRewardBoardGradeIconPack;
	//<<<

	//>>> 보드 타이틀
	public UILabel MyBoardsCountLabel;
	public UILabel BoardTitleLabel;
	//<<<

	//>>> 사행성겜 같은 느낌 ㅋ
	public UILabel PlayCouponNumLabel;
	public UILabel RemainTimeLabel;

	/// <summary>
	/// Seconds accumulated toward the next coupon, with the fraction kept. UpdateRechargeTime
	/// compares only its whole-second part, and ChargeCouponBySeconds overwrites it with the
	/// leftover seconds.
	/// </summary>
	private float _couponChargeTimer;

	//>>> 광고 및 복귀 요소.

	public GameObject ChargeButtonObject;
	public UnityAdsHelper UnitAds;

	//<<<
	//<<<

	//>>> 탈진 시스템 관련 세팅.
	private int _playCouponRechargeSeconds = 300; // 코인 회복 시간(초단위). 기본 값은 5분.
	//<<<

	// Use this for initialization
	void Start ()
	{
		// 기본 보상형 광고 루틴.
		InitUnityAds();
	}
	
	// Update is called once per frame
	void Update ()
	{
		UpdateRechargeTime();
	}

	private void OnEnable()
	{
		//>>> 매니저를 통하여 보드 갱신하기.
		InitInfo();
		//<<<

		//>>> 다음 리워드 데이터 갱신.
		SetNextRewardInfo();
		//<<<

		SetBoardTitleInfo();

		SetCouponInfo();

		// 보상형 광고 초기화.
		InitUnityAds();
	}

	//>>> 플레이어 정보 갱신.
	private void InitInfo()
	{
		_BestScore.text = DataManager.GetInstance().GetPlayerData().GetStatusData().GetBestScore().ToString();

		//>>> 자신을 대표하는 녀석과 장비된 보드를 표시해주고 끝낸다.
		_PlayerName.text = DataManager.GetInstance().GetMyInventory().GetEquippedCharacter()._Name;

		ApplyInventory();
		//<<<
	}

	/// <summary>
	/// 변경된 장비사항이 있으면 갱신해줄 녀석.
	/// </summary>
	public void ApplyInventory()
	{
		SnowboardItemData equippedBoardData = DataManager.GetInstance().GetMyInventory().GetEquippedBoard();
		EquippedBoardName.text = equippedBoardData.GetCsv()._BaseProperties._ItemName;
		EquippedBoardGradeIconPack.ShowGrade(equippedBoardData.GetCsv()._BoardProperties._BoardGrade);
		float gradeRate = DataManager.GetInstance().GetBonusScoreRateByBoardGrade(equippedBoardData.GetCsv()._BoardProperties._BoardGrade);
		// The rate is a fraction, so it is scaled and truncated for display; for example, 0.25
		// becomes "25 %".
		int gradeBonusScore = (int)(gradeRate * 100f);
		GradeBonusScoreRate.text = (gradeBonusScore).ToString() + " %";

		float boardScoreRate = equippedBoardData.GetCsv()._BoardProperties.BonusScoreRate;
		int boardBonusScoreRate = (int)(boardScoreRate * 100f);
		BoardBonusScoreRate.text = (boardBonusScoreRate).ToString() + " %";
	}
	//<<<

	//>>> 다음 리워드 보드 데이터 갱신
	private void SetNextRewardInfo()
	{
		int lastUnlockBoardID = DataManager.GetInstance().GetPlayerData().GetStatusData().GetLastUnlockBoardIndex();
		// The next reward is looked up by the ID one past the last unlocked board. If no reward
		// info or board CSV exists for that ID, both next-board widgets are hidden.
		int nextBoardID = lastUnlockBoardID + 1;
		SetLastUnlockBoardInfo(lastUnlockBoardID);
		SetNextUnlockBoardInfo(nextBoardID);
	}

	private void SetLastUnlockBoardInfo(int boardID)
	{
		SnowboardItemData itemData = DataManager.GetInstance().GetMyInventory().GetBoard(boardID);
		if (itemData != null)
		{
			LastRewardBoardIcon.mainTexture = SnowboardUtil.LoadBoardItemTexture(itemData.GetCsv()._BaseProperties._IconName);
			NGUITools.SetActive(LastRewardBoardIcon.gameObject, true);

			LastRewardBoardGradeIconPack.ShowGrade(itemData.GetCsv()._BoardProperties._BoardGrade);
			NGUITools.SetActive(LastRewardBoardGradeIconPack.gameObject, true);

			// Progress is the played command index divided by the board's total combo count; for
			// example, 30 of 120 gives 0.25, shown as "CLEAR 25%".
			float clearPercent = (float)itemData.GetClearPlayedCommandIndex() / itemData.GetCommandList().GetAllComboList().Count;
			int intClearPercent = (int)(clearPercent * 100.0f);
			LastRewardBoardClearPercent.text = "CLEAR " + intClearPercent + "%";

		}
		else
		{
			NGUITools.SetActive(LastRewardBoardIcon.gameObject, false);
			NGUITools.SetActive(LastRewardBoardGradeIconPack.gameObject, false);
		}
	}
	private void SetNextUnlockBoardInfo(int boardID)
	{
		RewardItemInfo itemInfo = DataManager.GetInstance().GetRewardItemInfoByID(boardID);
		if (itemInfo != null)
		{
			BoardItemCsv csv = DataManager.GetInstance().GetCsvManager().GetBoardCsv(itemInfo.itemID);
			if (csv != null)
			{
				NextRewardBoardIcon.mainTexture = SnowboardUtil.LoadBoardItemTexture(csv._BaseProperties._IconName);
				NGUITools.SetActive(NextRewardBoardIcon.gameObject, true);

				NextRewardBoardGradeIconPack.ShowGrade(csv._BoardProperties._BoardGrade);
				NGUITools.SetActive(NextRewardBoardGradeIconPack.gameObject, true);
			}
			else
			{
				NGUITools.SetActive(NextRewardBoardIcon.gameObject, false);
				NGUITools.SetActive(NextRewardBoardGradeIconPack.gameObject, false);
			}
		}
		else
		{
			NGUITools.SetActive(NextRewardBoardIcon.gameObject, false);
			NGUITools.SetActive(NextRewardBoardGradeIconPack.gameObject, false);
		}
	}
	//<<<

	private void SetBoardTitleInfo()
	{
		int boardNum = DataManager.GetInstance().GetMyInventory().GetBoardNum();
		MyBoardsCountLabel.text = "MY BOARDS " + boardNum.ToString();
		BoardTitleLabel.text = DataManager.GetInstance().GetBoardTitle();

		// 조건상 타이틀이 달라졌으면.. (이벤트 신호 보내기.)
		string currentTitle = DataManager.GetInstance().CheckBoardTitle(boardNum);
		// The stored title is compared with the one derived from the current board count. Only
		// when they differ is the new title saved and the "NewBoardTitle" trigger fired, so
		// reopening the panel without a change plays no animation. This needs an Animator on the
		// same GameObject.
		if (!BoardTitleLabel.text.Equals(currentTitle))
		{
			BoardTitleLabel.text = currentTitle;
			DataManager.GetInstance().SetBoardTitle(currentTitle);
			gameObject.GetComponent<Animator>().SetTrigger("NewBoardTitle");
		}
	}

	//>>> 사행성겜 같은 느낌 ㅋ

	private void SetCouponInfo()
	{
		UpdatePlayCouponNum();
		UpdateRechargeTime();
	}
	
	public void ChargeCouponBySeconds(double seconds)
	{
		// Fractional seconds are dropped and a negative span is made positive before the span is
		// split into coupons.
		int intSeconds = (int)seconds;

		if (intSeconds != 0)
		{
			intSeconds = Mathf.Abs(intSeconds);
		}

		// With 750 seconds and a 300-second period, two coupons are added and 150 seconds carry
		// over, so the countdown resumes at "2 : 30".
		int addCouponNum = intSeconds / _playCouponRechargeSeconds;
		DataManager.GetInstance().GetPlayerData().GetGameStatusData().AddPlayCouponNum(addCouponNum);
		_couponChargeTimer = (intSeconds % _playCouponRechargeSeconds);

		Debug.Log("ChargeCouponBySeconds : " + intSeconds + " : " + addCouponNum);
	}

	public void UpdatePlayCouponNum()
	{
		int couponNum = DataManager.GetInstance().GetPlayerData().GetGameStatusData().GetPlayCouponNum();
		PlayCouponNumLabel.text = couponNum.ToString();
	}

	private void UpdateRechargeTime()
	{
		// At the coupon maximum the timer is zeroed both locally and in the saved status data, so
		// a full 300-second countdown starts once a coupon is spent.
		if (DataManager.GetInstance().GetPlayerData().GetGameStatusData().HasMaximumOfCoupons() == true)
		{
			RemainTimeLabel.text = "FULL";
			_couponChargeTimer = 0;
			DataManager.GetInstance().GetPlayerData().GetStatusData().SetCouponRechargeTimer(0);
		}
		else
		{
			int oldChargeTimer = (int)_couponChargeTimer;
			_couponChargeTimer += Time.deltaTime;
			int newChargeTimer = (int)_couponChargeTimer;
			// The label is redrawn only when the whole-second value changes, which is about once
			// per second.
			if (oldChargeTimer != newChargeTimer)
			{
				int remainTime = _playCouponRechargeSeconds - newChargeTimer;
				// remainTime turns negative once the timer reaches 301 whole seconds; the
				// countdown shows "0 : 0" at 300 first. Then one coupon is added, the timer
				// restarts, and the button visibility is rechecked.
				if (remainTime < 0)
				{
					_couponChargeTimer = 0;
					remainTime = 0;
					DataManager.GetInstance().GetPlayerData().GetGameStatusData().IncreasePlayCouponNum();
					DataManager.GetInstance().GetPlayerData().GetStatusData().SetCouponRechargeTimer(0);
					UpdatePlayCouponNum();
					CheckChargeButton();
				}
				else
				{
					int minute = remainTime / 60;
					int second = remainTime % 60;
					// Seconds are not zero-padded; for example, 65 seconds remaining shows "1 :
					// 5".
					RemainTimeLabel.text = minute.ToString() + " : " + second.ToString();
				}
			}
		}
	}

	public int GetCouponChargeTime()
	{
		return (int)_couponChargeTimer;
	}

	// 탈진 회복용 버튼.
	public void OnChargeCoupon()
	{
		// Adds exactly one coupon and refreshes the count label, leaving the recharge timer
		// untouched.
		DataManager.GetInstance().GetPlayerData().GetGameStatusData().IncreasePlayCouponNum();
		UpdatePlayCouponNum();
	}
	//<<<

	//>>> 보상형 광고 보여지기 루틴 수행.

	/// <summary>
	/// 보상형 광고 초기화 루틴 수행
	/// </summary>
	private void InitUnityAds()
	{
		// The owner is registered before the button check, so the check sees the helper already
		// set up; this runs on both Start and OnEnable.
		UnitAds.SetOwnerObject(this.gameObject);

		// 기본적으로 보상형 초기화하고 나면, 창은 꺼져있기 때문에..
		CheckChargeButton();
	}

	/// <summary>
	/// 보상형 버튼 컨트롤.
	/// </summary>
	public void CheckChargeButton()
	{
		// 탈진 게이지앞에 " 컨티뉴 버튼 " 컨트롤
		if (UnitAds.IsReadRewardedAd() == true && 
		    !DataManager.GetInstance().GetPlayerData().GetGameStatusData().HasMaximumOfCoupons() ) // 코인이 꽉 차 있지 않을 경우에만 표시.
		{
			// The button shows only when a rewarded ad is ready and coupons are below the maximum.
			ChargeButtonObject.SetActive(true);
		}
		else
		{
			ChargeButtonObject.SetActive(false);
		}
	}

	/// <summary>
	/// 유니티 광고 생성!!!
	/// </summary>
	public void OnShowUnitAds()
	{
		UnitAds.ShowRewardedAd();
	}

	/// <summary>
	/// 광고 성공!요청!
	/// </summary>
	private void OnSuccessShownRewardedAd()
	{
		//>>> 누적된 코인 수 증가
		Debug.Log("OnSuccessShownRewardedAd");
		// A fully watched ad grants 5 coupons, while the skip handler below grants 3.
		DataManager.GetInstance().GetPlayerData().GetGameStatusData().AddPlayCouponNum(5);

		// 최신화.
		UpdatePlayCouponNum();
	}

	/// <summary>
	/// 광고 건너뜀..
	/// </summary>
	private void OnSuccessShownSkipAd()
	{
		//>>> 누적된 코인 수 증가
		Debug.Log("OnSuccessShownSkipAd");
		DataManager.GetInstance().GetPlayerData().GetGameStatusData().AddPlayCouponNum(3);
		
		// 최신화.
		UpdatePlayCouponNum();
	}

	//<<<


}
