/*
 * Holds game state shared across scenes behind one lazily created instance: the logged-in user,
 * inventory, player data, item and user tables, and values handed from one scene to the next. init
 * loads options, tables, inventory and saved player status in dependency order, then writes the
 * status back. Many one-shot values use a Set/Consume pair where Consume returns the value and
 * resets it, so a result passed from a game scene is acted on only once. It also holds fixed
 * reward tables, per-grade score bonuses and a board-count title ladder.
 */
using LitJson;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plain holder for a user's profile, currency and ranking counts; it has no behaviour of its own.
/// </summary>
public class UserInfo
{
	public string ID;
	public int money;
	public int ruby;
	public int championshipCouponCount;
	public string comment;
	public int championshipRank1Count;
	public int championshipRank2Count;
	public int championshipRank3Count;
	public int freestyleRank1Count;
	public int freestyleRank2Count;
	public int freestyleRank3Count;
	public string theTitle;
	public int BonusPercent;
	public int SocialPoint;
}

/// 게임정보. 씬끼리 데이타 공유 
public class DataManager
{
    private static DataManager _instance = null;
    /// <summary>
    /// Created and initialised on first use, so whichever scene starts first gets fully loaded
    /// data.
    /// </summary>
    public static DataManager GetInstance()
    {
        // 로비로 돌아가지 않았는데 부팅할 때가 있음.
        if (null == _instance)
        {
            _instance = new DataManager();
            _instance.init();
        }
        return _instance;
    }
    /// <summary>
    /// Replaces the instance with a fresh one and re-runs init, so all cached state is discarded
    /// and reloaded from disk.
    /// </summary>
    public static void ResetInstance()
    {
        _instance = new DataManager();
        _instance.init();
    }
    /// 로그인한 유저 정보
    private UserInfo _MyInfo;   
    public void SetMyUserInfo( UserInfo info ) { _MyInfo = info; }
    public UserInfo GetMyUserInfo() { return _MyInfo; }

    // 이전 게임 신에서 날아온 점수 
    private int _LastGameScore = 0; 

    // 저장한 기록 지우기 
    public void DeleteSaveData()
    {
        // Only files directly in the data directory are deleted; subfolders are left, and a
        // missing directory makes this a no-op.
        if ( false == Directory.Exists( _DataDirectory ) )
        {
            return;
        }
        DirectoryInfo targetDirectory = new DirectoryInfo( _DataDirectory );

        if ( null != targetDirectory )
        {
            FileInfo[] Info = targetDirectory.GetFiles();
            if ( null != Info )
            {
                for ( int i = 0; i < Info.Length; i++ )
                {
                    Info[i].Delete();
                }
            }
        }
    }

    private void CreateDataDirectory()
    {
        if ( false == Directory.Exists( _DataDirectory ) )
        {
            Directory.CreateDirectory( _DataDirectory );
        }
    }

    public void SetLastGameScore( int score )
    {
        _LastGameScore = score;
    }
    public int GetLastGameScore() { return _LastGameScore; } 

    // currentScene은 BootStrap이 로딩되어도 불변임.
    // 그래서 ChangeScene 함수로 받아서 변경하도록 함.
    private string _PrevSceneName = null; 
    private string _CurrentSceneName = null;
    /// <summary>
    /// The old current name must move to the previous slot before it is overwritten. After the load
    /// is requested, a GC pass and unused-asset unload run to free memory from the scene being
    /// left.
    /// </summary>
    public void ChangeScene( string sceneName )
    {
        _PrevSceneName = _CurrentSceneName;
        _CurrentSceneName = sceneName;
        SceneManager.LoadScene(sceneName);
        System.GC.Collect();
        Resources.UnloadUnusedAssets();
    }
    public string GetCurrentScene(){ return _CurrentSceneName; }
    public string GetPrevScene() { return _PrevSceneName; }

    private bool _TutorialCleared = true; // 튜토리얼 클리어. 
    public void SetTutorialCleared( bool val ) { _TutorialCleared = val; }
    /// <summary>
    /// Defaults to true, so unless a false value was set it reads as cleared; reading resets it to
    /// true.
    /// </summary>
    public bool ConsumeTutorialCleared()
    {
        bool ret = _TutorialCleared;
        _TutorialCleared = true; 
        return ret; 
    }

    /// <summary>
    /// Evaluated when the instance is constructed, from the platform's persistent data path.
    /// </summary>
    private string _DataDirectory = Application.persistentDataPath + "/Data";

    private LocalGameData _LocalGameData;
    public LocalGameData GetLocalGameData() { return _LocalGameData; }

    private int _SkillComboScore = 0;
    public void SetSkillComboScore( int iScore ) { _SkillComboScore = iScore; }
    /// <summary>
    /// Returns the pending combo score and resets it to 0 so it is only counted once.
    /// </summary>
    public int ConsumeSkillComboScore()
    {
        int ret = _SkillComboScore;
        _SkillComboScore = 0;
        return ret; 
    }

    private MyInventory _MyInventory = new MyInventory();
    public MyInventory GetMyInventory() { return _MyInventory; }

    private PlayerData _PlayerData = new PlayerData();
    public PlayerData GetPlayerData() { return _PlayerData; }

    private ItemCsvManager _CsvManager = new ItemCsvManager();
    public ItemCsvManager GetCsvManager()
    {
        return _CsvManager;
    }

    private UserCsvDataManager _UserCsvManager = new UserCsvDataManager();
    public UserCsvDataManager GetUserCsvDataManager() { return _UserCsvManager;  }


    /// <summary>
    /// When saved status cannot be loaded the level starts at 0; when saved game status cannot be
    /// loaded the play coupon count comes from the user table, which must already be initialised.
    /// </summary>
    public void ReloadData()
    {
        if (!GetPlayerData().LoadStatus())
        {
            GetPlayerData().GetStatusData().SetLevel( 0 );
        }

        if (!GetPlayerData().LoadGameStatus())
        {
            PlayerData.PlayerGameStatusData status = GetPlayerData().GetGameStatusData();
            status.SetPlayCouponNum(  _UserCsvManager.GetUserCsvDataPlayTimes().GetPlayCouponNum() );
        }
    }

    /// <summary>
    /// Order matters: the user table is read by ReloadData, the inventory must be loaded before the
    /// board title counts boards, and the status is saved last so defaults chosen in ReloadData are
    /// persisted.
    /// </summary>
    private void init()
    {
        InitRewardItem();

        _LocalGameData = new LocalGameData();
        _LocalGameData.LoadOption();
        _CsvManager.Init();
        _UserCsvManager.Init();
        CreateDataDirectory();
        GetMyInventory().Init();
        ReloadData();
        InitBoardTitle();
        GetPlayerData().SaveAllStatus();
    }

    private List<int> _JudgementCounter = new List<int>();

    /// <summary>
    /// Must run before AddJudgementCount, which indexes the list directly; it makes four zeroed
    /// slots, one per judgement value 0 to 3.
    /// </summary>
    public void ResetJudgementCount()
    {
        _JudgementCounter.Clear();
        for ( int i = 0; i < 4; i++ )
        {
            _JudgementCounter.Add(0);
        }
    }
    public void AddJudgementCount(EConfirmJudgeResult Judgement)
    {
        _JudgementCounter[(int)Judgement]++;
    }
    /// <summary>
    /// Values past the list length, for example before any reset, read as 0 instead of failing.
    /// </summary>
    public int GetJudgementCount( EConfirmJudgeResult Judgement)
    {
        if ( (int)Judgement < _JudgementCounter.Count )
        {
            return _JudgementCounter[(int)Judgement];
        }
        return 0;
    }

    // 이번 판 최대 콤보 
    private int _MaxCombo = 0; 
    public void SetMaxCombo( int Combo ) { _MaxCombo = Combo; }
    public int GetMaxCombo() { return _MaxCombo; }

    // 방금 보드를 얻었는지.
    bool _JustGotMasteredBoard = false;
    public void SetJustGotMasteredBoard( bool val ) { _JustGotMasteredBoard = val; }
    public bool ConsumeJustGotMasteredBoard() 
    {
        bool ret = _JustGotMasteredBoard;
        _JustGotMasteredBoard = false;
        return ret;
    } 

    // 친구 목록 들어가서 보는 놈.
    private UserInfo _LastQueriedUserInfo = null;
    public void SetQueriedUserInfo( UserInfo info ) { _LastQueriedUserInfo = info; }
    public UserInfo ConsumeQueriedUserInfo() 
    {
        UserInfo tmp = _LastQueriedUserInfo;
        _LastQueriedUserInfo = null;
        return tmp;
    }

    /// <summary>
    /// Each owned board adds 1 percent: with 12 boards, 12 × 0.01 = 0.12, scaled by 100 to return
    /// 12.
    /// </summary>
    public float GetTotalBonusPercent()
    {
        float TotalBonusPercent = 0.0f;

        // 보드 보유 개수가 늘어날같고 지분이 늘어남. 
        int boardNum = GetMyInventory().GetBoardNum();
        TotalBonusPercent += boardNum * 0.01f; // 보유 보드 개수만큼 1%씩 증가함.

        return TotalBonusPercent * 100;
    }

    // 이번 플레이로 획득한 루비. 
    private int _ObtainedRubyNum = 0;
    public void IncreaseObtainedRubyNum(int iNum)
    {
        _ObtainedRubyNum += iNum;
    }
    /// <summary>
    /// Returns the ruby total gathered so far and resets it; GetObtainedRubyNum reads it without
    /// resetting.
    /// </summary>
    public int ConsumeObtainedRubyNum()
    {
        int iRetVal = _ObtainedRubyNum;
        _ObtainedRubyNum = 0;
        return iRetVal;
    }

    bool _LastGameYouMasteredBoard = false; 
    public void SetLastGameYouMasteredBoard( bool val )
    {
        _LastGameYouMasteredBoard = val;
    }
    public bool ConsumeLastGameYouMasteredBoard()
    {
        bool ret = _LastGameYouMasteredBoard;
        _LastGameYouMasteredBoard = false;
        return ret;
    }

    public int GetObtainedRubyNum()
    {
        return _ObtainedRubyNum;
    }

    // 게임을 한번이라도 했는지 
    private bool _HasBeenPlayingGame = false; 
    public void SetHasBeenPlayingGame( bool val )
    {
        _HasBeenPlayingGame = val;
    }
    public bool ConsumeHasBeenPlayingGame()
    {
        bool ret = _HasBeenPlayingGame;
        _HasBeenPlayingGame = false;
        return ret;
    }

    #region RewardItem창
    public class sPlayCountRewardInfo
        {
        public int RewardPlayCount = 0;
        public ERewardItemType ItemType = ERewardItemType.REWARD_NONE;
        public int ItemID = 0;
    }

    public class sPlayDayRewardInfo
    {
        public int PlayDays = 0;
        public ERewardItemType ItemType = ERewardItemType.REWARD_NONE;
        public int ItemID = 0;
    }

    /// <summary>
    /// 보상 리스트.
    /// </summary>
    private void InitRewardItem()
    {
        CreateUnlockRewardList();
        CreatePlayDayRewardList();
    }

    /// <summary>
    /// Looks the ID up in the inventory list for the given type; any other type is reported as not
    /// owned.
    /// </summary>
    public  bool IsExistItem(ERewardItemType itemType, int itemID)
    {
        switch (itemType)
        {
            case ERewardItemType.REWARD_BOARD:
                if (GetMyInventory().GetBoard( itemID ) != null)
                {
                    return true;
                }
                break;

            case ERewardItemType.REWARD_CHARACTER:
                if (GetMyInventory().GetCharacter( itemID) != null)
                {
                    return true;
                }
                break;
            case ERewardItemType.REWARD_TAIL:
                if (GetMyInventory().GetTail(itemID) != null)
                {
                    return true;
                }
                break;
        }
        return false;
    }

    /// <summary>
    ///  해제한 보드의 일련번호로 아이템 정보를 리턴한다.
    /// </summary>
    public RewardItemInfo GetRewardItemInfoByID(int itemID)
    {
        // Only board IDs are checked; a descriptor is returned for a board not yet owned, and null
        // when it is already owned.
        ERewardItemType itemType = ERewardItemType.REWARD_BOARD;
     
        if (IsExistItem(itemType, itemID) == false)
        {
            return new RewardItemInfo() { itemType = itemType, itemID = itemID };
        }
        return null;
    }

    /// <summary>
    /// 마지막으로 얻은 보드 인덱스를 내부 변수로 저장한다
    /// </summary>
    public void SetLastUnlockBoardIndex(int itemID)
    {
        GetPlayerData().GetStatusData().SetLastUnlockBoardIndex(itemID);
    }

    /// <summary>
    /// 플레이 일 수에 따라 획득하는 보상 획득하는 아이템 정보
    /// </summary>
    public sPlayDayRewardInfo GetNextPlayDayRewardInfo()
    {
        PlayerData.PlayerStatusData status = GetPlayerData().GetStatusData();
        int nowPlayDays = status.GetPlayDays(); //현재 플레이 시간

        // Entries are in ascending PlayDays order, so the first entry whose day count is at least
        // the current play days, has a positive ID and is not owned wins. With 5 play days, the
        // day-2 entry is skipped and the day-10 tail with ID 1 is returned if not owned.
        for (int i = 0; i < _playDayRewardList.Count; ++i)
        {
            var itemInfo = _playDayRewardList[i];

            if (nowPlayDays <= itemInfo.PlayDays)
            {
                if (0 >= itemInfo.ItemID) continue;

                if (!IsExistItem(itemInfo.ItemType, itemInfo.ItemID))
                {
                    return itemInfo;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 보드 해금 리스트
    /// </summary>
    private List<RewardItemInfo> _unlockRewardList = new List<RewardItemInfo>();
    /// <summary>
    /// Fills the list with eleven board rewards, IDs 1 to 11, cleared first so a repeat call does
    /// not duplicate them.
    /// </summary>
    private void CreateUnlockRewardList()
    {
        _unlockRewardList.Clear();
        for (int i = 0; i < 11; ++i)
        {
            RewardItemInfo info = new RewardItemInfo();
            info.itemType = ERewardItemType.REWARD_BOARD;
            info.itemID = i + 1;
            _unlockRewardList.Add(info);
        }
    }

    /// <summary>
    /// 플레이 일 수에 따라 획득하는 보상 리스트
    /// </summary>
    private List<sPlayDayRewardInfo> _playDayRewardList = new List<sPlayDayRewardInfo>();
    /// <summary>
    /// Builds the play-day table in ascending day order, which GetNextPlayDayRewardInfo depends on.
    /// </summary>
    private void CreatePlayDayRewardList()
    {
        _playDayRewardList.Clear();


        sPlayDayRewardInfo itemInfo = new sPlayDayRewardInfo();
        itemInfo.PlayDays = 2;
        itemInfo.ItemType = ERewardItemType.REWARD_CHARACTER;
        itemInfo.ItemID = 7;
        _playDayRewardList.Add(itemInfo);

        sPlayDayRewardInfo itemInfo2 = new sPlayDayRewardInfo();
        itemInfo2.PlayDays = 10;
        itemInfo2.ItemType = ERewardItemType.REWARD_TAIL;
        itemInfo2.ItemID = 1;
        _playDayRewardList.Add(itemInfo2);

        sPlayDayRewardInfo itemInfo4 = new sPlayDayRewardInfo();
        itemInfo4.PlayDays = 30;
        itemInfo4.ItemType = ERewardItemType.REWARD_TAIL;
        itemInfo4.ItemID = 2;
        _playDayRewardList.Add(itemInfo4);

        sPlayDayRewardInfo itemInfo5 = new sPlayDayRewardInfo();
        itemInfo5.PlayDays = 40;
        itemInfo5.ItemType = ERewardItemType.REWARD_TAIL;
        itemInfo5.ItemID = 3;
        _playDayRewardList.Add(itemInfo5);

        sPlayDayRewardInfo itemInfo6 = new sPlayDayRewardInfo();
        itemInfo6.PlayDays = 50;
        itemInfo6.ItemType = ERewardItemType.REWARD_TAIL;
        itemInfo6.ItemID = 4;
        _playDayRewardList.Add(itemInfo6);

        sPlayDayRewardInfo itemInfo7 = new sPlayDayRewardInfo();
        itemInfo7.PlayDays = 60;
        itemInfo7.ItemType = ERewardItemType.REWARD_TAIL;
        itemInfo7.ItemID = 5;
        _playDayRewardList.Add(itemInfo7);

        sPlayDayRewardInfo itemInfo8 = new sPlayDayRewardInfo();
        itemInfo8.PlayDays = 70;
        itemInfo8.ItemType = ERewardItemType.REWARD_TAIL;
        itemInfo8.ItemID = 6;
        _playDayRewardList.Add(itemInfo8);
    }
#endregion

    /// 보드 등급별 점수 획득확률 보정  
    public float GetBonusScoreRateByBoardGrade( EBoardGrade boardGrade )
    {
        // The bonus rises by 0.5 per grade step, from 0 at C to 6.5 at SSSSS; any grade not listed
        // gets 0.
        switch( boardGrade )
        {
            case EBoardGrade.C : return 0.0f; 
            case EBoardGrade.B : return 0.5f;
            case EBoardGrade.B_PLUS: return 1.0f;
            case EBoardGrade.A: return 1.5f;
            case EBoardGrade.A_PLUS: return 2.0f;
            case EBoardGrade.S: return 2.5f;
            case EBoardGrade.S_PLUS: return 3.0f;
            case EBoardGrade.SS: return 3.5f;
            case EBoardGrade.SS_PLUS: return 4.0f;
            case EBoardGrade.SSS: return 4.5f;
            case EBoardGrade.SSS_PLUS: return 5.0f;
            case EBoardGrade.SSSS: return 5.5f;
            case EBoardGrade.SSSS_PLUS: return 6.0f;
            case EBoardGrade.SSSSS: return 6.5f;
        }
        return 0.0f;
    }

    // 보드 칭호 관련
    string _boardTitle;
    /// <summary>
    /// Computed once at start-up from the current board count; later changes go through
    /// SetBoardTitle.
    /// </summary>
    void InitBoardTitle()
    {
        _boardTitle = CheckBoardTitle( GetMyInventory().GetBoardNum() );
    }
    public string GetBoardTitle()
    {
        return _boardTitle;
    }
    public void SetBoardTitle( string boardTitle ) { _boardTitle = boardTitle; }

    /// <summary>
    /// Thresholds are tested from highest to lowest and the first match wins: 12 boards gives
    /// EXPERT, while 0 or 1 boards falls through to TRAINEE.
    /// </summary>
    public string CheckBoardTitle( int boardCount )
    {
        if ( 150 <= boardCount ) return "BOARD MACHINA";
        if ( 140 <= boardCount ) return "BOARD AWAKENS";
        if ( 130 <= boardCount ) return "RETURN OF BOARDER";
        if ( 120 <= boardCount ) return "BOARDER STRIKES BACK";
        if ( 110 <= boardCount ) return "HOPE OF BOARDER";
        if ( 100 <= boardCount ) return "BOARD BADER";
        if ( 90 <= boardCount ) return "BOARD SLAYER";
        if ( 80 <= boardCount ) return "GOD";
        if ( 70 <= boardCount ) return "GURU";
        if ( 60 <= boardCount ) return "EMPEROR";
        if ( 50 <= boardCount ) return "CONQUEROR";
        if ( 40 <= boardCount ) return "MASTER";
        if ( 30 <= boardCount ) return "HOLIC";
        if ( 20 <= boardCount ) return "MANIA";
        if ( 15 <= boardCount ) return "TEACHER";
        if ( 10 <= boardCount ) return "EXPERT";
        if ( 5 <= boardCount ) return "BEGINNER";
        if ( 2 <= boardCount ) return "STARTER";

        return "TRAINEE";
    }

}
