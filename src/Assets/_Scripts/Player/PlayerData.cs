/*
 * Keeps the player's two save objects, a status record and a game record, and writes each with
 * BinaryFormatter to its own file under Application.persistentDataPath. Loading replaces the held
 * object with the one read from disk, and the binder accepts only the two save classes. Level
 * caps, next-level exp and coupon caps come from DataManager's UserCsvDataManager, so its CSV
 * tables need to be loaded before these calls.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/* the class stores everything for player */
public class PlayerData
{
    public PlayerData ()
    {

    }
    /* Player status saved on the device */
    private PlayerStatusData _StatusData = new PlayerStatusData();
    
    /* Game status saved on the device */
    private PlayerGameStatusData _GameStatusData = new PlayerGameStatusData();

    /* only the save data classes may be read back from the files */
    private sealed class StatusDataBinder : SerializationBinder
    {
        /// <summary>
        /// Only the full type name is compared, not the assembly name, so these two classes resolve
        /// whatever assembly name is recorded in the file. Any other name throws, and that aborts
        /// Deserialize.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == typeof(PlayerStatusData).FullName)
            {
                return typeof(PlayerStatusData);
            }
            if (typeName == typeof(PlayerGameStatusData).FullName)
            {
                return typeof(PlayerGameStatusData);
            }
            throw new SerializationException("Unexpected type in save data: " + typeName);
        }
    }

    /* file I/O */
    private void SaveStatus()
    {
        // File.Create overwrites any earlier save. It doesn't create folders, so the Data
        // subfolder needs to exist first.
        FileStream file = File.Create(_StatusData._FileName);
        BinaryFormatter bf = new BinaryFormatter();
        bf.Serialize(file, _StatusData);
        file.Close();
    }
	
	public void SaveGameStatus()
	{
		FileStream file = File.Create(_GameStatusData._FileName);
        BinaryFormatter bf = new BinaryFormatter();
        bf.Serialize(file, _GameStatusData);
        file.Close();
	}
	public void SaveAllStatus()
	{
		// Status is written first and game status second. If the first write throws, the second
		// doesn't run.
		SaveStatus();
		SaveGameStatus();
	}
	
	/// <summary>
	/// With no file, this returns false and keeps the default object. On success the held object is
	/// replaced, so a reference taken earlier from GetStatusData still points at the old instance.
	/// _FileName is then set to the path that was actually opened, so later saves go there rather
	/// than to the path stored in the file.
	/// </summary>
	public bool LoadStatus()
	{
		if(File.Exists(_StatusData._FileName))
        {
            BinaryFormatter bf = new BinaryFormatter ();
            bf.Binder = new StatusDataBinder ();
            FileStream file = File.Open (_StatusData._FileName, FileMode.Open);
            _StatusData = (PlayerStatusData)bf.Deserialize (file);
            _StatusData._FileName = file.Name;
            file.Close ();
			return true;
		}
		return false;
	}
	
	public bool LoadGameStatus()
	{
	    // Works the same way as LoadStatus, but for the game record and its own file.
	    if(File.Exists(_GameStatusData._FileName))
        {
            BinaryFormatter bf = new BinaryFormatter ();
            bf.Binder = new StatusDataBinder ();
            FileStream file = File.Open (_GameStatusData._FileName, FileMode.Open);
            _GameStatusData = (PlayerGameStatusData)bf.Deserialize (file);
            _GameStatusData._FileName = file.Name;
            file.Close ();
			return true;
		}
		return false;
	}
	/* read & write function */
    public PlayerData.PlayerStatusData GetStatusData()
    {
        // This returns the live object, so changes made through it are what the next SaveStatus
        // writes.
        return _StatusData;
    }
    public PlayerData.PlayerGameStatusData GetGameStatusData()
    {
        return _GameStatusData;
    }


    public float GetExpRatioToNextLv()
    {
        float ratio = 0f;
    
        // GetLevel is one below the displayed level, and the row index is GetLevel plus one. For
        // example, level 2 reads row 3; with exp 45 and NeedExp 90, the ratio is 0.5. The ratio is
        // 0 at the last level or when exp is 0 or less.
        UserCsvDataLv userCsvData = DataManager.GetInstance().GetUserCsvDataManager().GetUserCsvDataLv(_StatusData.GetLevel() + 1);
        if (userCsvData != null && _StatusData.GetExp() > 0)
        {
            ratio = (float)(_StatusData.GetExp()) / userCsvData.GetNeedExp();
        }
        return ratio;
    }
    
    public int GetNextExp()
    {
        // This uses the same row as GetExpRatioToNextLv and returns 0 when no row exists past the
        // current level.
        UserCsvDataLv userCsvData = DataManager.GetInstance().GetUserCsvDataManager().GetUserCsvDataLv(_StatusData.GetLevel() + 1);
        if (userCsvData != null)
        {
            return userCsvData.GetNeedExp();
        }
        return 0;
    }

    [System.SerializableAttribute]
    public class PlayerGameStatusData
    {
		/// <summary>
		/// The path is built when the object is created and is serialized along with it.
		/// </summary>
		public string _FileName = Application.persistentDataPath + "/Data/PlayerGameStatusData.dat";

        private int _PlayCouponNum;
        
        /* the time stamp of the last coupon recharging time */
        private DateTime _lastCouponRechargeTime;

        public PlayerGameStatusData ()
        {
        }
        /* count */
        public void SetPlayCouponNum(int couponNum)
        {
            // Clamps the count to the range 0 to the cap. For example, with a cap of 5, -3 becomes
            // 0 and 8 becomes 5.
            _PlayCouponNum = couponNum;
            if (_PlayCouponNum < 0)
            {
                _PlayCouponNum  = 0;
            }
            int maxCouponNum = GetMaxPlayCouponNumByGamePlayTimes();
            if (maxCouponNum < _PlayCouponNum)
            {
                _PlayCouponNum  = maxCouponNum;
            }
        }

        public void IncreasePlayCouponNum()
        {
            // Goes through SetPlayCouponNum, so the cap still applies.
            AddPlayCouponNum(1);
        }
        
        public void AddPlayCouponNum(int addCoupon)
        {
            SetPlayCouponNum(_PlayCouponNum + addCoupon);
        }
        

        public int GetMaxPlayCouponNumByGamePlayTimes()
        {
            // No play count is passed in, so this always reads the coupon count from the first
            // play-times row. GetMaxCouponNumByCurrentPlayTimes reads the same value.
            return DataManager.GetInstance().GetUserCsvDataManager().GetUserCsvDataPlayTimes().GetPlayCouponNum();
        }

        public int GetPlayCouponNum()
        {
            return _PlayCouponNum;
        }
        
        private PlayerStatusData GetStatusData()
        {
            return DataManager.GetInstance().GetPlayerData().GetStatusData();
        }
        
        public void FullyChargeCouponNum()
        {
            // Assigns the cap directly, without going through SetPlayCouponNum.
            _PlayCouponNum = GetMaxCouponNumByCurrentPlayTimes();
        }

        public int GetMaxCouponNumByCurrentPlayTimes()
        {
            return DataManager.GetInstance().GetUserCsvDataManager().GetUserCsvDataPlayTimes().GetPlayCouponNum();
        }

        public bool HasMaximumOfCoupons()
        {
            // Uses equality. A count restored from disk is not clamped, so a count above a lowered
            // cap reports false.
            return GetMaxCouponNumByCurrentPlayTimes() == GetPlayCouponNum();
        }

        public void SetLastCouponRechargeTime(DateTime dateTime)
        {
            // Until this is set, the value is DateTime.MinValue.
            _lastCouponRechargeTime = dateTime;
        }

        public DateTime GetLastCouponRechargeTime()
        {
            return _lastCouponRechargeTime;
        }
	}
	
	[System.SerializableAttribute]
	public class PlayerStatusData
	{
		/// <summary>
		/// The path is built when the object is created and is serialized along with it.
		/// </summary>
		public string _FileName = Application.persistentDataPath + "/Data/PlayerStatus.dat";
        
        /* Level */
        private int _Level;
        
        /* Experience */
        private int _UserExp;
        
        /* the total number of game played */
        private int _GamePlayTimes;
        
        /* the record of score */
        private int _BestScore;
        private int _BestContestScore;
        
        
        /* remember the last time the player get log in */
        private DateTime _LastConnectionTime;
        private int _playDays;
        
        private int _HighestCombo;
        
        /// <summary>
        /// Read and written through GetLastUnlockBoardIndex and SetLastUnlockBoardIndex.
        /// </summary>
        private int _lastUnlockRewardIndex;
        
        /* achivement */
        private bool _UnlockShop;
        private bool _UnlockChampionShip;
        private bool _SelectFirstCharacter;
        private int _CouponRechargeTimer;

        public PlayerStatusData ()
        {

        }

        public void SetCouponRechargeTimer(int Seconds)
        {
            _CouponRechargeTimer = Seconds;
        }
        
        public int GetCouponRechargeTimer()
        {
            return _CouponRechargeTimer;
        }
        


        public void SetSelectFirstCharacter(bool val)
        {
            _SelectFirstCharacter = val;
        }
        public bool HasSelectedFirstCharacter()
        {
            return _SelectFirstCharacter;
        }

        public void SetHighestCombo(int Combo)
        {
            _HighestCombo = Combo;
        }
        public int GetHighestCombo()
        {
            return _HighestCombo;
        }

        public void SetUnlockShop(bool val)
        {
            _UnlockShop = val;
        }
		public bool IsShopUnlock()
        {
            return _UnlockShop;
        }

        public void SetChampionShipUnlock(bool val)
        {
            _UnlockChampionShip = val;
        }
		public bool IsChampionShipUnlock()
        {
            return _UnlockChampionShip;
        }
        
        public void SetLastConnectionTime(DateTime val)
        {
            _LastConnectionTime = val;
        }
        public DateTime GetLastConnectionTime()
        {
            return _LastConnectionTime;
        }
        public void SaveLastConnectionTimeInfo()
        {
            // Stores local time in memory only; it reaches disk at the next SaveStatus or
            // SaveAllStatus.
            SetLastConnectionTime(System.DateTime.Now);   
        }
        

        public void SetPlayDays(int playDays)
        {
            _playDays = playDays;
        }
        public int GetPlayDays()
        {
            return _playDays;
        }

        /* set and get best score */
        public bool UpdateBestScore(int Score)
        {
            // Only a strictly higher score replaces the record, so a tie returns false. The return
            // value tells whether the record changed.
            if (Score > _BestScore)
            {
                _BestScore = Score;
                return true;
            }
            return false;
        }
        
        public void SetBestScore(int Score)
        {
            // Overwrites the record without comparing, unlike UpdateBestScore.
            _BestScore = Score;
        }
        public int GetBestScore()
        {
            return _BestScore;
        }
        public bool UpdateContestBestScore(int Score)
        {
            // Follows the same strictly-greater rule as UpdateBestScore, but for the contest
            // record.
            if (Score > _BestContestScore)
            {
                _BestContestScore = Score;
                return true;
            }
            return false;
        }
        
        public void SetContestBestScore(int Score)
        {
            _BestContestScore = Score;
        }
        public int GetContestBestScore()
        {
            return _BestContestScore;
        }
        
        private int GetLimitLevel ()
        {
            // This gives the zero-based value of the last level row. For example, if the last row
            // shows level 50, the cap is 49. An empty level table throws here.
            return DataManager.GetInstance().GetUserCsvDataManager().GetLastUserCsvDataLv().GetLv();
        }

		/* for handling Level */
        public void SetLevel(int lv)
		{
            int limitLevel = GetLimitLevel();
            // Only the upper bound is enforced, so negative levels are stored as given.
            if (lv <= limitLevel)
            {
                _Level = lv;
            }
            else
            {
                _Level = limitLevel;
            }
		}

		public int GetLevel()
        {
            int limitLevel = GetLimitLevel();
            // A stored level above the cap, such as one loaded from an older save, is lowered and
            // written back on read.
            if (_Level > limitLevel)
            {
                _Level = limitLevel;
            }
			return _Level;
		}

		public void AddExp(int val)
		{
			// Only the exp total changes here; the level stays as it is.
			_UserExp += val;
		}
		
		public void SetExp(int val)
		{
			_UserExp = val;
		}

		public int GetExp()
		{
            return _UserExp;
		}
		
		/* total number of games */
		public void IncreaseGamePlayTimes()
		{
            ++_GamePlayTimes;
		}
		public int GetGamePlayTimes()
		{
			return _GamePlayTimes;
		}

        public int GetLastUnlockBoardIndex()
        {
            return _lastUnlockRewardIndex;
        }

        public void SetLastUnlockBoardIndex(int itemID)
        {
            _lastUnlockRewardIndex = itemID;
        }
	}
}
