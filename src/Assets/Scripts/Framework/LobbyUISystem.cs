/*
 * Runs the lobby screen. At start it shows the lobby panel, which rebuilds the character from the
 * inventory, and the standard game panel. It also activates the popup with its backdrop hidden,
 * and a player with zero plays goes straight into a game without a coupon. A normal start costs
 * one play coupon, saves status, plays a start sound and loads "MainGame" after a 2.5 second
 * delay. Coupon recharge carries across visits: a timestamp is saved on disable and the elapsed
 * seconds are charged on enable.
 */
using UnityEngine;

public class LobbyUISystem : MonoBehaviour 
{
    public string _CurrentVersion;
    public StandardPanel _StandardPanel;
    public LobbyPanel _MainLobby;
    public TopMenuPanel _TopMenuPanel;
    public CommonPopupPanel _CommonPopup;

    public AudioClip[] _StartSounds;

    private PlayerData _PlayerData;

    public LobbyCharacterController _LobbyCharacterController;

    /// <summary>
    /// Seconds between a successful start and the scene change.
    /// </summary>
    private float _gameStartDelay = 2.5f;


	void Start () 
    {
        ShowLobbyPanel(true);
        ShowStandardGame(true);
        NGUITools.SetActive(_CommonPopup.gameObject, true);
        ShowCommonPopupBack(false);

        // A play count of zero starts a game without using a coupon.
        if (DataManager.GetInstance().GetPlayerData().GetStatusData().GetGamePlayTimes() == 0)
        {
            ForceStartingStandardGame();
        }
	}

    void Update () 
    {
	}

    private void OnEnable()
    {
        System.DateTime lastCouponChargeTime = DataManager.GetInstance().GetPlayerData().GetGameStatusData().GetLastCouponRechargeTime();
        System.DateTime now = System.DateTime.Now;

        // The stored time was moved back by the charge time on disable, so these elapsed seconds
        // include it.
        System.TimeSpan timeGone = now.Subtract(lastCouponChargeTime);

        double secondsGone = timeGone.TotalSeconds;

        _StandardPanel.ChargeCouponBySeconds(secondsGone);
        _StandardPanel.UpdatePlayCouponNum();
    }

    private void OnDisable()
    {
        // 나갈 때 충전 시간을 저장해 놓는다.
        int couponChargeTime = _StandardPanel.GetCouponChargeTime();
        System.DateTime now = System.DateTime.Now;

        // If 30 charge seconds are recorded on leaving and the player is away 100 seconds,
        // ChargeCouponBySeconds gets 130 on return.
        now = now.AddSeconds(-couponChargeTime);

        DataManager.GetInstance().GetPlayerData().GetGameStatusData().SetLastCouponRechargeTime(now);
        DataManager.GetInstance().GetPlayerData().SaveGameStatus();
    }

    public void ApplyInventory()
    {
        _StandardPanel.ApplyInventory();
    }

    private void ShowLobbyPanel(bool val)
    {
        if (val)
        {
            LobbyCharacterController lobbyCharacterController = SnowboardDefinitions.GetLobbyCharacterController();
            lobbyCharacterController.ApplyInventory();
        }

        if (null != _MainLobby)
        {
            NGUITools.SetActive(_MainLobby.gameObject, val);
        }
    }

    private void GoToGameSceneDelayed()
    {
        DataManager.GetInstance().ChangeScene("MainGame");
    }

    private void PlayStartSound(int idx)
    {
        if (DataManager.GetInstance().GetLocalGameData().IsEffectOn())
        {
            NGUITools.PlaySound(_StartSounds[idx]);
        }
    }

    public void ForceStartingStandardGame()
    {
        ConsumePlayCouponAndGoStandardGame( true );
    }

    private bool ConsumePlayCouponAndGoStandardGame( bool noUseCoupon = false )
    {
        MyInventory inven = DataManager.GetInstance().GetMyInventory();
        PlayerData player = DataManager.GetInstance().GetPlayerData();
        SnowboardItemData board = inven.GetEquippedBoard();

        int playCoupons = player.GetGameStatusData().GetPlayCouponNum();

        bool hasEnoughCoupon = (0 < playCoupons);

        // The coupon check is bypassed when noUseCoupon is set.
        if (hasEnoughCoupon || noUseCoupon)
        {
            if( !noUseCoupon )
            {
                player.GetGameStatusData().SetPlayCouponNum(playCoupons - 1);
                _StandardPanel.UpdatePlayCouponNum();
                _StandardPanel.CheckChargeButton();

                // Board data is saved only when a coupon is spent; player status is saved in both
                // cases.
                inven.SaveBoardData();
            }
            player.SaveAllStatus();

            if (DataManager.GetInstance().GetLocalGameData().IsEffectOn())
            {
                PlayStartSound(0);
            }

            // Invoke finds the method by name, so renaming GoToGameSceneDelayed stops the scene
            // change.
            Invoke("GoToGameSceneDelayed", _gameStartDelay);
            return true;
        }
        else if (!hasEnoughCoupon)
        {
            // Reached only on a normal start with no coupons.
            ShowCommonPopupMessage(Localization.Get("DESC_YOU_HAVE_NO_COUPONS"));
        }

        return false;
    }

    public void StartStandardGame()
    {
        // Needs a current NGUI button, so a call outside a button event does nothing.
        if ( null != UIButton.current )
        {
            if( ConsumePlayCouponAndGoStandardGame(false) )
            {
                // 쿠폰 1개 소비하고 게임을 시작합니다. 딜레이가 있으니 버튼도 비활성화.
                if (null != UIButton.current)
                {
                    UIButton.current.isEnabled = false;
                }
            }
        }
    }

    private void ShowStandardGame(bool val)
    {
        if (null != _StandardPanel)
        {
            NGUITools.SetActive(_StandardPanel.gameObject, val);
        }
    }

    private void SetupMyCharacterOnLobbyController()
    {
        _LobbyCharacterController.ApplyInventory();
    }

    public void OpenStandardGame()
    {
        ShowStandardGame(true);
        SetupMyCharacterOnLobbyController();
    }

    private void ShowCommonPopupBack(bool val)
    {
        _CommonPopup.GetComponent<CommonPopupPanel>().ShowBack(val);
    }

    public void OpenCommonPopup()
    {
        ShowCommonPopupBack(true);
    }

    public void ShowCommonPopupMessage(string message)
    {
        ShowCommonPopupBack(true);
        // A message always raises the popup backdrop first.
        _CommonPopup.AddMessage(message, EMessageType.MESSAGE_COMMON, null, false, false);
    }

    public void CloseCommonPopup()
    {
        ShowCommonPopupBack(false);
    }

    private void QuitGameForAndroid(bool val)
    {
        if( val ) { Application.Quit(); }
    }
}
