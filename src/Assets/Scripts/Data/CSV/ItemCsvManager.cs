/*
 * Loads item definition tables from CSV text assets into lookup dictionaries and row-indexed
 * lists, and keeps the player's owned boards, characters, tails and badges. Each owned category is
 * a dictionary inside a serializable container. That container is written to and read from its own
 * binary file under the persistent data path with BinaryFormatter. MyInventory drives the four
 * collections: Init loads each one, and any category whose load fails gets a default item that is
 * added, equipped and saved. Owned items reach their CSV definitions through the csv manager
 * returned by DataManager, so ItemCsvManager.Init must have run before items are added or their
 * definitions read. Equipped state lives both as the _Equipped flag on each item and as a cached
 * reference in each collection, which is rebuilt from the flags after loading.
 */
using System.Text;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class ItemCsvManager
{

    /// <summary>
    /// Item definitions keyed by the item ID parsed from each row, filled by indexer assignment, so
    /// a later row with the same ID replaces an earlier one.
    /// </summary>
    Dictionary<int, ItemCsvBase> _DefaultSnowBoards = new Dictionary<int, ItemCsvBase>();
    Dictionary<int, ItemCsvBase> _DefaultCharacters = new Dictionary<int, ItemCsvBase>();
    Dictionary<int, ItemCsvBase> _DefaultTails = new Dictionary<int, ItemCsvBase>();
    /// <summary>
    /// Badge definitions are keyed by SKU name instead of item ID, and GetBadgeCsvByID must scan
    /// the values to look one up by ID.
    /// </summary>
    Dictionary<string, ItemCsvBase> _DefaultBadges = new Dictionary<string, ItemCsvBase>();

    /// <summary>
    /// These lists are appended in file order, so index i holds the i-th data row after the header;
    /// the grade and level lookups below treat that index as the grade or level number.
    /// </summary>
    List<BoardGradeCsv> _BoardGradeCsvData = new List<BoardGradeCsv>();
    List<SkillScoreByLvCsv> _SkillLvCsvData = new List<SkillScoreByLvCsv>();
    List<RubyConsumeByGradeCsv> _RubyConsumeByGradeCsv = new List<RubyConsumeByGradeCsv>();

    /// <summary>
    /// Keyed by the resource ID in the first column and filled with Add, so a duplicate ID in the
    /// file throws ArgumentException during Init.
    /// </summary>
    Dictionary<int, CommandListData> _boardCommandDictionary = new Dictionary<int, CommandListData>();

    public ItemCsvManager()
    {
    }

    /// <summary>
    /// Every loader appends to its own collection, so calling Init a second time would duplicate
    /// list rows and make LoadBoardCommands throw on its already-present keys.
    /// </summary>
    public void Init()
    {
        LoadBoardCommands();
        LoadCharacters();
        LoadBoards();
        LoadTails();
        LoadBoardGradeCsvData();
        LoadSkillLvCsvData();
        LoadRubyConsumeByGradeData();
        LoadBadges();
    }

    /// <summary>
    /// The path is relative to a Resources folder and has no extension, and the asset's raw bytes
    /// are decoded as UTF-8. When the asset is missing, Resources.Load gives null and reading
    /// .bytes throws, so a missing file shows up here as an exception rather than as a null reader.
    /// </summary>
    public static TextReader GetTextReaderToFile(string path)
    {
        string text = Encoding.UTF8.GetString((Resources.Load(path) as TextAsset).bytes);
        return new StringReader(text);
    }

    void LoadSkillLvCsvData()
    {
        TextReader reader = GetTextReaderToFile("Data/SkillScoreTable");
        if (reader != null)
        {
            string line;

            int count = 0;
            while ((line = reader.ReadLine()) != null)
            {
                if (count != 0)
                {
                    SkillScoreByLvCsv csv = new SkillScoreByLvCsv();
                    csv.LoadDataFromLine(line);
                    // Appended in file order, so the list index equals the skill level it is
                    // looked up by.
                    _SkillLvCsvData.Add(csv);
                }
                count++;
            }

        }

    }

    void LoadBoardGradeCsvData()
    {
        TextReader reader = GetTextReaderToFile("Data/BoardGradeData");
        if (reader != null)
        {
            string line;

            int count = 0;
            while ((line = reader.ReadLine()) != null)
            {
                if (count != 0)
                {
                    BoardGradeCsv csv = new BoardGradeCsv();
                    csv.LoadDataFromLine(line);
                    _BoardGradeCsvData.Add(csv);
                }
                count++;
            }

        }
    }

    void LoadBadges()
    {
        TextReader reader = GetTextReaderToFile("Data/DefaultBadgeDataList");
        string line;
        int count = 0;
        if (reader != null)
        {
            while ((line = reader.ReadLine()) != null)
            {
                if (count != 0)
                {
                    BadgeItemCsv item = new BadgeItemCsv();
                    item.LoadPropertiesFromLine(line);
                    // Indexer assignment, so a repeated SKU keeps the last row read.
                    _DefaultBadges[item._BadgeProperties._SkuName] = item;
                }
                count++;
            }
        }
    }
    
    void LoadTails()
    {
        TextReader reader = GetTextReaderToFile("Data/DefaultTailDataList");
        string line;
        int count = 0;
        if (reader != null)
        {
            while ((line = reader.ReadLine()) != null)
            {
                if (count != 0)
                {
                    TailItemCsv item = new TailItemCsv();
                    item.LoadPropertiesFromLine(line);
                    _DefaultTails[item._BaseProperties._ItemID] = item;
                }
                count++;
            }
        }
    }

    void LoadBoards()
    {
        TextReader reader = GetTextReaderToFile("Data/DefaultBoardDataList");
        string line;
        int count = 0;
        if (reader != null)
        {
            while ((line = reader.ReadLine()) != null)
            {
                if (count != 0)
                {
                    BoardItemCsv item = new BoardItemCsv();
                    item.LoadPropertiesFromLine(line);
                    // The row's own parsed item ID becomes the key, which is why GetBoardCsv(id)
                    // finds rows by that column rather than by line position.
                    _DefaultSnowBoards[item._BaseProperties._ItemID] = item;

                  
                }
                count++;
            }
        }

    }

    void LoadBoardCommands()
    {
        TextReader reader = GetTextReaderToFile("Data/BoardCommandsList");
        if(reader != null)
        {
            string line;
            int count = 0;
            while((line = reader.ReadLine()) != null)
            {
                if(count != 0)
                {
                    // A row is resource ID, board name, a third numeric column, then the command
                    // IDs. For example "3,Name,2,10,11" stores key 3 with command sets 10 and 11,
                    // because the loop takes every column after the third.
                    string[] stringArray = line.Split(',');
                    int index = 0;
                    // Convert.ToInt32 throws FormatException on non-numeric text, including the
                    // empty string a trailing comma would produce.
                    int resourceID = System.Convert.ToInt32(stringArray[index++]);
                    string boardName = stringArray[index++];
                    CommandListData commandData = new CommandListData();
                    int maxIndex = System.Convert.ToInt32(stringArray[index++]);
                    for(;index<stringArray.Length;index++)
                    {
                        commandData.CreateCommandSet(System.Convert.ToInt32(stringArray[index]));

                    }
                    // Add rather than indexer assignment, so two rows with the same resource ID
                    // throw instead of overwriting.
                    _boardCommandDictionary.Add(resourceID, commandData);
                }
                count++;

            }
        }



    }

    /// <summary>
    /// Returns null for a board ID with no row in the commands file.
    /// </summary>
    public CommandListData FindBoardCommandList(int boardID)
    {
        if (_boardCommandDictionary.ContainsKey(boardID))
            return _boardCommandDictionary[boardID];
        return null;
    }

    void LoadCharacters()
    {
        TextReader reader = GetTextReaderToFile("Data/DefaultCharacterDataList");
        string line;
        int count = 0;
        if (reader != null)
        {
            while ((line = reader.ReadLine()) != null)
            {
                if (count != 0)
                {
                    CharacterItemCsv item = new CharacterItemCsv();
                    item.LoadPropertiesFromLine(line);
                    _DefaultCharacters[item._BaseProperties._ItemID] = item;


                }
                count++;
            }
        }
    }

    /// <summary>
    /// TryGetValue leaves csv null when the ID is missing, and casting null gives null, so an
    /// unknown ID returns null rather than throwing.
    /// </summary>
    public BoardItemCsv GetBoardCsv(int id)
    {
        ItemCsvBase csv = null;
        _DefaultSnowBoards.TryGetValue(id, out csv);
        return (BoardItemCsv)csv;
    }

    /// <summary>
    /// Builds a new list on each call in dictionary enumeration order, so callers can modify it
    /// without touching the loaded definitions.
    /// </summary>
    public List<ItemCsvBase> GetAllBoards(bool IncludeNotForSale = true)
    {
        List<ItemCsvBase> ret = new List<ItemCsvBase>();
        foreach (var itemCsv in _DefaultSnowBoards)
        {
            ret.Add(itemCsv.Value);
        }
        return ret;
    }

    public List<ItemCsvBase> GetAllTails()
    {
        List<ItemCsvBase> ret = new List<ItemCsvBase>();
        foreach (var itemCsv in _DefaultTails)
        {
            ret.Add(itemCsv.Value);
        }
        return ret;
    }

    /// <summary>
    /// With IncludeNotForSale false, only characters whose _ForSale flag is true are returned;
    /// otherwise every loaded character is returned.
    /// </summary>
    public List<ItemCsvBase> GetAllCharacters(bool IncludeNotForSale = true)
    {
        List<ItemCsvBase> ret = new List<ItemCsvBase>();
        foreach (var itemCsv in _DefaultCharacters)
        {
            if (IncludeNotForSale == false)
            {
                if ((itemCsv.Value as CharacterItemCsv)._CharacterProperties._ForSale == true)
                {
                    ret.Add(itemCsv.Value);
                }
            }else
            {
                ret.Add(itemCsv.Value);
            }
        }
        return ret;
    }

    public CharacterItemCsv GetCharacterCsv(int id)
    {
        ItemCsvBase csv = null;
        _DefaultCharacters.TryGetValue(id, out csv);
        return (CharacterItemCsv)csv;
    }

    /// <summary>
    /// The grade's enum value is the row index and is clamped at both ends. For example, with 5
    /// rows, grade 7 returns row 4 and grade -1 returns row 0. With no rows loaded, the fallback
    /// index is -1 and the list indexer throws.
    /// </summary>
    public BoardGradeCsv GetBoardGradeInfo(EBoardGrade Grade)
    {
        int Lv = (int)Grade;

        if(Lv < 0)
        {
            Lv = 0;
        }

        if (Lv < _BoardGradeCsvData.Count)
        {
            return _BoardGradeCsvData[Lv];
        }
        else

        {
            return _BoardGradeCsvData[_BoardGradeCsvData.Count-1];
        }
    }

    /// <summary>
    /// Levels past the last row return the last row. Lv must be non-negative, because there is no
    /// lower clamp here.
    /// </summary>
    public SkillScoreByLvCsv GetSkillScore(int Lv)
    {
        if (Lv < _SkillLvCsvData.Count)
        {
            return _SkillLvCsvData[Lv];
        }
        else
        {
            return _SkillLvCsvData[_SkillLvCsvData.Count -1];
        }
    }

    public TailItemCsv GetTailCsv(int itemID)
    {
        ItemCsvBase csv = null;
        _DefaultTails.TryGetValue(itemID, out csv);
        return (TailItemCsv)csv;

    }

    public BadgeItemCsv GetBadgeCsv(string skuName)
    {
        ItemCsvBase csv = null;
        _DefaultBadges.TryGetValue(skuName, out csv);
        return (BadgeItemCsv)csv;
    }


    void LoadRubyConsumeByGradeData()
    {
        TextReader reader = GetTextReaderToFile("Data/RubyConsumeByGrade");
        if (reader != null)
        {
            string line;

            int count = 0;
            while ((line = reader.ReadLine()) != null)
            {
                if (count != 0)
                {
                    RubyConsumeByGradeCsv csv = new RubyConsumeByGradeCsv();
                    csv.LoadDataFromLine(line);
                    _RubyConsumeByGradeCsv.Add(csv);
                }
                count++;
            }

        }

    }

    /// <summary>
    /// The grade's enum value indexes the list directly, with no clamping, so it must be below the
    /// number of rows loaded.
    /// </summary>
    public RubyConsumeByGradeCsv GetRubyConsumeCsv(EBoardGrade Grade)
    {
        return _RubyConsumeByGradeCsv[(int)Grade];
    }

    /// <summary>
    /// Returns the first badge whose item ID matches, in dictionary enumeration order, or null if
    /// none matches.
    /// </summary>
    public BadgeItemCsv GetBadgeCsvByID(int itemID)
    {
        foreach (var badgeCsv in _DefaultBadges)
        {
            if(badgeCsv.Value._BaseProperties._ItemID == itemID)
            {
                return (BadgeItemCsv)(badgeCsv.Value);
            }
        }

        return null;
    }

}



[System.Serializable]
public class ItemDataBase
{
    /// <summary>
    /// Saved with the item. The owning collection scans for this flag after Load to find the
    /// equipped item again.
    /// </summary>
    public bool _Equipped = false;
    /// <summary>
    /// MyInventory sets this to true whenever it creates a newly owned item.
    /// </summary>
    public bool IsNew = false; //UI用の情報。商品が新商品かどうか
}


[System.Serializable]
public class MyBadgeItemData : ItemDataBase
{
    public int _ItemID = 0;//csv識別用ID
    public string _SkuName = string.Empty;

    public MyBadgeItemData()
    {
    }

    /// <summary>
    /// Looks the definition up by SKU name, not by _ItemID.
    /// </summary>
    public BadgeItemCsv GetCsv()
    {
        return DataManager.GetInstance().GetCsvManager().GetBadgeCsv(_SkuName);
    }
}




public class MyBadgeData
{
    /// <summary>
    /// Cached equipped badge. It is not part of the saved container and is null after construction,
    /// so GetEquippedBadge fills it from the _Equipped flags.
    /// </summary>
    private MyBadgeItemData _EquippedBadge;
    private BadgeItemDataContainer _Container = new BadgeItemDataContainer();

    /// <summary>
    /// The Data subfolder must exist before Save, since File.Create does not create directories.
    /// </summary>
    public string _FileName = Application.persistentDataPath + "/Data/MyBadges.dat";

    /// <summary>
    /// Only this container is serialized, so the file holds the badge dictionary and each badge's
    /// fields but not the equipped cache.
    /// </summary>
    [System.Serializable]
    public class BadgeItemDataContainer
    {
        public Dictionary<string, MyBadgeItemData> _Badges = new Dictionary<string, MyBadgeItemData>();
    }

    public MyBadgeData()
    {
    }

    public void AddBadge(MyBadgeItemData ownedBadge)
    {
        // Dictionary.Add throws on a SKU already owned; MyInventory.AddNewBadge checks GetBadge
        // first to avoid this.
        _Container._Badges.Add(ownedBadge._SkuName, ownedBadge);
    }

    /// <summary>
    /// Clears the flag on the cached badge before flagging the new one. An unowned name returns
    /// null and leaves the equipment unchanged.
    /// </summary>
    public MyBadgeItemData EquipBadge(string BadgeName)
    {
        MyBadgeItemData retBadge;
        if (_Container._Badges.TryGetValue(BadgeName, out retBadge) == true)
        {
            if(_EquippedBadge != null)
            {
                _EquippedBadge._Equipped = false;
            }
            
            _EquippedBadge = retBadge;
            _EquippedBadge._Equipped = true;
            return retBadge;
        }

        return null;
    }

    public MyBadgeItemData GetBadge(string skuName)
    {
        MyBadgeItemData retBadge = null;
        if (_Container._Badges.TryGetValue(skuName, out retBadge) == true)
        {
            return retBadge;
        }
        return null;
    }

    /// <summary>
    /// On the first call after load, picks the first badge whose flag is set, in enumeration order.
    /// Returns null when no badge is flagged.
    /// </summary>
    public MyBadgeItemData GetEquippedBadge()
    {
        if (_EquippedBadge == null)
        {
            foreach (var badgePair in _Container._Badges)
            {
                if (badgePair.Value._Equipped == true)
                {
                    _EquippedBadge = badgePair.Value;
                    break;
                }
            }
        }
        return _EquippedBadge;
    }

    /// <summary>
    /// File.Create truncates any existing file, so each Save rewrites the whole container.
    /// </summary>
    public void Save()
    {
        FileStream file = File.Create(_FileName);

        var bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

        bf.Serialize(file, _Container);
        file.Close();
    }

    /// <summary>
    /// Returns true only when the file exists and deserializes. A missing file, or any exception
    /// including a bad cast, returns false and keeps the current container; MyInventory.Init treats
    /// false as a reason to seed a default badge.
    /// </summary>
    public bool Load()
    {
        if (System.IO.File.Exists(_FileName))
        {
            var bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            FileStream file = File.Open(_FileName, FileMode.Open);

            try
            {
                _Container = (BadgeItemDataContainer)bf.Deserialize(file);
                file.Close();
                return true;
            }
            catch
            {
                file.Close();
                return false;
            }
        }
        return false;
    }



    /// <summary>
    /// Returns a copy of the owned badges, so adding or removing from it does not change the
    /// collection.
    /// </summary>
    public List<MyBadgeItemData> GetBadges()
    {
        return new List<MyBadgeItemData>(_Container._Badges.Values);
    }


}


[System.Serializable]
public class CharacterItemData : ItemDataBase
{
    public int _ID = 0;
    public string _Name = string.Empty;
    /// <summary>
    /// Set from the CSV default level when the character is first added, and raised by one per
    /// LevelUp call with no upper bound here.
    /// </summary>
    public int _Level;

    public CharacterItemData()
    {
    }

    public CharacterItemCsv GetCsvData()
    {
        return DataManager.GetInstance().GetCsvManager().GetCharacterCsv(_ID);
    }

    public void LevelUp()
    {
        _Level++;
    }
}


public class MyCharacterData
{
    private CharacterItemData _EquippedCharacter;
    private CharacterItemDataContainer _CharacterContainer = new CharacterItemDataContainer();

    public string _FileName = Application.persistentDataPath + "/Data/MyCharacters.dat";

    [System.Serializable]
    public class CharacterItemDataContainer
    {
        public Dictionary<int, CharacterItemData> _Characters = new Dictionary<int, CharacterItemData>();
    }

    public MyCharacterData()
    {
    }

    public void AddCharacter(CharacterItemData data)
    {
        // Indexer assignment, so adding a character ID already owned replaces the stored entry
        // instead of throwing.
        _CharacterContainer._Characters[data._ID] = data;
    }

    public CharacterItemData GetCharacter(int id)
    {
        CharacterItemData ret = null;

        if (_CharacterContainer._Characters.TryGetValue(id, out ret))
        {
            return ret;
        }

        return null;
    }

   //プレゼント配布の仮処置用。キャラクターのデータをすべて消す
    public void Reset()
    {
        // Only the dictionary is cleared; a character already cached in _EquippedCharacter is
        // still returned by FindEquippedCharacter afterwards.
        _CharacterContainer._Characters.Clear();
    }

    /// <summary>
    /// Returns the cached character, or on first use the first one flagged as equipped, or null
    /// when none is flagged.
    /// </summary>
    public CharacterItemData FindEquippedCharacter()
    {

        if (_EquippedCharacter == null)
        {
            foreach (var characterDataPair in _CharacterContainer._Characters)
            {
                if (characterDataPair.Value._Equipped == true)
                {
                    _EquippedCharacter = characterDataPair.Value;
                    break;
                }
            }
        }
        return _EquippedCharacter;
    }

    /// <summary>
    /// id must already be owned. GetCharacter returns null otherwise, and setting the flag on that
    /// null result throws.
    /// </summary>
    public void EquipCharacter(int id)
    {
        if (_EquippedCharacter != null)
        {
            _EquippedCharacter._Equipped = false;
        }

        _EquippedCharacter = GetCharacter(id);
        _EquippedCharacter._Equipped = true;
    }


    /// <summary>
    /// Same scheme as the other collections: the whole character container is written to its own
    /// file.
    /// </summary>
    public void Save()
    {
        FileStream file = File.Create(_FileName);

        var bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

        bf.Serialize(file, _CharacterContainer);
        file.Close();
    }

    /// <summary>
    /// A missing or unreadable file returns false and leaves the current characters in place.
    /// </summary>
    public bool Load()
    {
        if (System.IO.File.Exists(_FileName))
        {
            var bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            FileStream file = File.Open(_FileName, FileMode.Open);

            try
            {
                _CharacterContainer = (CharacterItemDataContainer)bf.Deserialize(file);
                file.Close();
                return true;
            }
            catch
            {
                file.Close();
                return false;
            }
        }
        
            return false;
    }

    public List<CharacterItemData> GetCharacters()
    {
        return new List<CharacterItemData>(_CharacterContainer._Characters.Values);
    }

}



public class MyInventory
{
    private MySnowboardData _SnowBoards = new MySnowboardData();
    private MyCharacterData _Characters = new MyCharacterData();
    private MyTailData _Tails = new MyTailData();
    private MyBadgeData _Badges = new MyBadgeData();

    /// <summary>
    /// Each category loads on its own, so one corrupt file only resets that category. The default
    /// IDs must exist in the CSV tables, because a missing board or character row makes AddNew*
    /// return null and the ._ID access throw.
    /// </summary>
    public void Init()
    {
        bool boardLoaded = _SnowBoards.Load();
        bool characterLoaded = _Characters.Load();
        bool tailLoaded = _Tails.Load();
        bool badgeLoaded = _Badges.Load();
        if (boardLoaded == false)
        {
            const int DEFAULT_BOARD_ID = 0;
            EquipBoard(AddNewBoard(DEFAULT_BOARD_ID)._ID);
            // AddNewBoard already saved before the board was equipped, so this second save is what
            // writes its _Equipped flag to disk.
            SaveBoardData();
        }

        if (characterLoaded == false)
        {
            const int DEFAULT_CHARACTER_ID = 1;
            EquipCharacter(AddNewCharacter(DEFAULT_CHARACTER_ID)._ID);
            SaveCharacterData();
        }

        if (tailLoaded == false)
        {
            const int DEFAULT_TAIL_ID = 0;
            EquipTail(AddNewTail(DEFAULT_TAIL_ID)._ItemID);
            SaveTailData();
        }

        if (badgeLoaded == false)
        {
            const string DEFAULT_BADGE_SKU_NAME = "badge_type_0";
            EquipBadge(AddNewBadge(DEFAULT_BADGE_SKU_NAME)._SkuName);
            SaveBadgeData();
        }
    }

    public SnowboardItemData GetBoard(int id)
    {
        return _SnowBoards.GetBoard(id);
    }

    public List<SnowboardItemData> GetBoards()
    {
        return _SnowBoards.GetList();
    }

    public int GetBoardNum()
    {
        return _SnowBoards.GetBoardNum();
    }

    /// <summary>
    /// The definition is fetched before the ownership check, so an unknown ID throws only when the
    /// tail is not yet owned. Unlike AddNewBoard, an already-owned tail returns null rather than
    /// the existing item.
    /// </summary>
    public MyTailItemData AddNewTail(int itemID)
    {
        TailItemCsv csv = DataManager.GetInstance().GetCsvManager().GetTailCsv(itemID);

        if (_Tails.GetTail(itemID) == null)
        {
            MyTailItemData unlockedTail = new MyTailItemData();
            unlockedTail._ItemID = csv._BaseProperties._ItemID;
            unlockedTail.IsNew = true;
            _Tails.AddTail(unlockedTail);

            SaveTailData();
            return unlockedTail;
        }
        return null;
    }

    /// <summary>
    /// The SKU comes from the argument and the item ID from the CSV row. An already-owned badge
    /// returns null, and an unknown SKU that is not owned throws on csv access.
    /// </summary>
    public MyBadgeItemData AddNewBadge(string skuName)
    {
        BadgeItemCsv csv = DataManager.GetInstance().GetCsvManager().GetBadgeCsv(skuName);

        if (_Badges.GetBadge(skuName) == null)
        {
            MyBadgeItemData unlockedBadge = new MyBadgeItemData();
            unlockedBadge._SkuName = skuName;
            unlockedBadge._ItemID = csv._BaseProperties._ItemID;
            unlockedBadge.IsNew = true;
            _Badges.AddBadge(unlockedBadge);

            SaveBadgeData();
            return unlockedBadge;
        }
        return null;
    }

    /// <summary>
    /// Returns null when the board has no CSV row, returns the existing item when it is already
    /// owned, and otherwise creates, stores and saves a new one.
    /// </summary>
    public SnowboardItemData AddNewBoard(int boardID)
    {
        BoardItemCsv csv = DataManager.GetInstance().GetCsvManager().GetBoardCsv(boardID);
        if (csv == null)
        {
            return null;
        }

        SnowboardItemData unlockedBoard = _SnowBoards.GetBoard(boardID);
        if (unlockedBoard == null)
        {
            unlockedBoard = new SnowboardItemData();
            unlockedBoard._ID = csv._BaseProperties._ItemID;
            unlockedBoard._Equipped = false;
            unlockedBoard.IsNew = true;
            _SnowBoards.AddBoard(unlockedBoard);

            //セーブするぞ
            SaveBoardData();
        }

        return unlockedBoard;
    }

    public CharacterItemData GetCharacter(int id)
    {
        return _Characters.GetCharacter(id);
    }

    /// <summary>
    /// Returns null for IDs with no CSV row and the existing item when already owned. A new
    /// character copies its name and starting level from the CSV.
    /// </summary>
    public CharacterItemData AddNewCharacter(int id)
    {
        CharacterItemCsv csv = DataManager.GetInstance().GetCsvManager().GetCharacterCsv(id);
        if (csv == null)
        {
            return null;
        }

        CharacterItemData unlockedChar = _Characters.GetCharacter(id);

        if (unlockedChar != null)
        {
            return unlockedChar;
        }


        unlockedChar = new CharacterItemData();
        unlockedChar._ID = csv._BaseProperties._ItemID;
        unlockedChar._Name = csv._BaseProperties._ItemName;
        unlockedChar._Level = csv._CharacterProperties._DefaultLv;
        unlockedChar._Equipped = false;
        unlockedChar.IsNew = true;
        _Characters.AddCharacter(unlockedChar);

        //セーブするぞ
        SaveCharacterData();

        return unlockedChar;
    }

    public void SaveBoardData()
    {
        _SnowBoards.Save();
    }

    public void SaveCharacterData()
    {
        _Characters.Save();
    }

    /// <summary>
    /// Has no ownership check, unlike EquipTail and EquipBadge; MySnowboardData.EquipBoard requires
    /// the ID to be owned.
    /// </summary>
    public void EquipBoard(int id)
    {
        _SnowBoards.EquipBoard(id);
    }

    public SnowboardItemData GetEquippedBoard()
    {
        return _SnowBoards.FindEquippedBoard();
    }

    public MyTailItemData GetEquippedTail()
    {
        return _Tails.GetEquippedTail();
    }

    public MyTailItemData GetTail(int itemID)
    {
        return _Tails.GetTail(itemID);
    }

    public MyBadgeItemData GetBadge(string skuName)
    {
        return _Badges.GetBadge(skuName);
    }

    public MyBadgeItemData GetEquippedBadge()
    {
        return _Badges.GetEquippedBadge();
    }

    /// <summary>
    /// Unowned IDs are ignored, because the equip is only forwarded after GetTail finds the item.
    /// </summary>
    public void EquipTail(int itemID)
    {
        MyTailItemData tailData = GetTail(itemID);
        if (tailData != null)
        {
            _Tails.EquipTail(itemID);
        }
    }

    public void EquipBadge(string skuName)
    {
        MyBadgeItemData badgeData = GetBadge(skuName);
        if (badgeData != null)
        {
            _Badges.EquipBadge(badgeData._SkuName);
        }
    }

    public void EquipCharacter(int id)
    {
        _Characters.EquipCharacter(id);
    }

    public CharacterItemData GetEquippedCharacter()
    {
        return _Characters.FindEquippedCharacter();
    }

    public void RemoveCharacters()
    {
        _Characters.Reset();
    }

    /// <summary>
    /// Rewrites all four save files.
    /// </summary>
    public void Save()
    {
        SaveBoardData();
        SaveCharacterData();
        SaveTailData();
        SaveBadgeData();
    }

    public void SaveTailData()
    {
        _Tails.Save();
    }

    public void SaveBadgeData()
    {
        _Badges.Save();
    }

    public List<MyTailItemData> GetTails()
    {
        return _Tails.GetTails();
    }

    public List<CharacterItemData> GetCharacters()
    {
        return _Characters.GetCharacters();
    }

    public List<MyBadgeItemData> GetBadges()
    {
        return _Badges.GetBadges();
    }

    /// <summary>
    /// CurrentEquipments is filled field by field without new, so it is a value type and the caller
    /// receives a copy. Reading the board can equip or add a board as a side effect of
    /// FindEquippedBoard.
    /// </summary>
    public CurrentEquipments GetCurrentEquipments()
    {
        CurrentEquipments equipments;
        equipments._CharacterItem = GetEquippedCharacter();
        equipments._BoardItem = GetEquippedBoard();
        equipments._BadgeItem = GetEquippedBadge();
        equipments._TailItem = GetEquippedTail();
        return equipments;
    }
}


public class MySnowboardData
{
    private SnowboardItemData _EquippedBoard;
    private SnowboardItemDataContainer _BoardContainer = new SnowboardItemDataContainer();

    /// <summary>
    /// Board ownership is saved to its own file, separate from the other categories.
    /// </summary>
    public string _FileName = Application.persistentDataPath + "/Data/MyBoards.dat";

    [System.Serializable]
    public class SnowboardItemDataContainer
    {
        public Dictionary<int, SnowboardItemData> _Boards = new Dictionary<int, SnowboardItemData>();
    }

    public MySnowboardData()
    {
    }

    public void AddBoard(SnowboardItemData data)
    {
        // Indexer assignment, so re-adding an owned board ID replaces the stored item.
        _BoardContainer._Boards[data._ID] = data;
    }

    public SnowboardItemData GetBoard(int id)
    {
        SnowboardItemData ret = null;

        if (_BoardContainer._Boards.TryGetValue(id, out ret))
        {
            return ret;
        }

        return null;
    }

    public void Save()
    {
        FileStream file = File.Create(_FileName);

        var bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

        bf.Serialize(file, _BoardContainer);
        file.Close();
    }

    public bool Load()
    {
        if (System.IO.File.Exists(_FileName))
        {
            var bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            FileStream file = File.Open(_FileName, FileMode.Open);

            try
            {
                _BoardContainer = (SnowboardItemDataContainer)bf.Deserialize(file);
                file.Close();
                return true;
            }
            catch
            {
                file.Close();
                return false;
            }
        }
        return false;
    }

    /// <summary>
    /// Resolves the equipped board in three stages: the cached reference, then the first board
    /// whose flag is set, then a fallback. The fallback equips the first owned board in enumeration
    /// order, or adds and equips board 0 when none is owned. The fallback changes flags without
    /// saving them.
    /// </summary>
    public SnowboardItemData FindEquippedBoard()
    {
        if (_EquippedBoard == null)
        {
            foreach (var boardDataPair in _BoardContainer._Boards)
            {
                if (boardDataPair.Value._Equipped == true)
                {
                    _EquippedBoard = boardDataPair.Value;
                    break;
                }
            }
        }

        if (_EquippedBoard == null)
        {

            if (_BoardContainer._Boards.Count > 0)
            {
                foreach (var boardInfo in _BoardContainer._Boards)
                {
                    EquipBoard(boardInfo.Value._ID);
                    break;
                }

            }
            else
            {
                // Board 0 is added through the inventory returned by DataManager, so the following
                // EquipBoard(0) finds it only when that inventory holds this same MySnowboardData.
                DataManager.GetInstance().GetMyInventory().AddNewBoard(0);
                EquipBoard(0);
            }
        }
        return _EquippedBoard;
    }

    /// <summary>
    /// id must be owned. GetBoard returns null otherwise, and setting the flag on that null result
    /// throws.
    /// </summary>
    public void EquipBoard(int id)
    {
        if (_EquippedBoard != null)
        {
            _EquippedBoard._Equipped = false;
        }

        _EquippedBoard = GetBoard(id);
        _EquippedBoard._Equipped = true;
    }

    public int GetBoardNum()
    {
        return _BoardContainer._Boards.Count;
    }

    public List<SnowboardItemData> GetList()
    {
        return new List<SnowboardItemData>(_BoardContainer._Boards.Values);
    }
}

[System.Serializable]
public class SnowboardItemData : ItemDataBase
{
    public int _ID = 0;
    public bool IsMaster = false;

    /// <summary>
    /// BinaryFormatter writes private fields of a serializable class too, so this index is saved
    /// with the board.
    /// </summary>
    private int _clearPlayedCommandIndex = 0;

    public SnowboardItemData()
    {
    }

    public BoardItemCsv GetCsv()
    {
        return DataManager.GetInstance().GetCsvManager().GetBoardCsv(_ID);
    }

    //ボードのコマンドリストの取得
    public CommandListData GetCommandList()
    {
        // GetCsv returns null for a board ID with no CSV row, so this throws for such a board. The
        // list comes from the board's CSV properties, not from
        // ItemCsvManager.FindBoardCommandList.
        return GetCsv()._BoardProperties._CommandListData;
    }

    public int GetClearPlayedCommandIndex()
    {
        return _clearPlayedCommandIndex;
    }

    public void SetClearPlayedCommandIndex(int index)
    {
        _clearPlayedCommandIndex = index;
    }
}





[System.Serializable]
public class MyTailItemData : ItemDataBase
{
    public int _ItemID = 0;//csv識別用ID

    public MyTailItemData()
    {
    }

    public TailItemCsv GetCsv()
    {
        return DataManager.GetInstance().GetCsvManager().GetTailCsv(_ItemID);
    }
}




public class MyTailData
{
    /// <summary>
    /// Cached equipped tail. It is not saved and is rebuilt from the _Equipped flags by
    /// GetEquippedTail.
    /// </summary>
    private MyTailItemData _EquippedTail;
    private TailItemDataContainer _TailContainer = new TailItemDataContainer();

    public string _FileName = Application.persistentDataPath + "/Data/MyTails.dat";

    [System.Serializable]
    public class TailItemDataContainer
    {
        public Dictionary<int, MyTailItemData> _Tails = new Dictionary<int, MyTailItemData>();
    }

    public MyTailData()
    {
    }

    /// <summary>
    /// Dictionary.Add throws when the tail ID is already owned.
    /// </summary>
    public void AddTail(MyTailItemData ownedTail)
    {
        _TailContainer._Tails.Add(ownedTail._ItemID, ownedTail);
    }

    /// <summary>
    /// Clears the flag on the previously cached tail before flagging this one. An unowned ID
    /// returns null and leaves the equipment unchanged.
    /// </summary>
    public MyTailItemData EquipTail(int itemID)
    {
        MyTailItemData retTail;
        if (_TailContainer._Tails.TryGetValue(itemID, out retTail) == true)
        {
            if (_EquippedTail != null)
            {
                _EquippedTail._Equipped = false;
            }

            _EquippedTail = retTail;
            _EquippedTail._Equipped = true;
            return retTail;
        }

        return null;
    }

    public MyTailItemData GetTail(int itemID)
    {
        MyTailItemData retTail = null;
        if (_TailContainer._Tails.TryGetValue(itemID, out retTail) == true)
        {
            return retTail;
        }
        return null;
    }

    /// <summary>
    /// Returns the cached tail, or on first use the first one flagged as equipped, in enumeration
    /// order.
    /// </summary>
    public MyTailItemData GetEquippedTail()
    {
        if (_EquippedTail == null)
        {
            foreach (var tailPair in _TailContainer._Tails)
            {
                if (tailPair.Value._Equipped == true)
                {
                    _EquippedTail = tailPair.Value;
                    break;
                }
            }
        }
        return _EquippedTail;
    }

    public void Save()
    {
        FileStream file = File.Create(_FileName);

        var bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

        bf.Serialize(file, _TailContainer);
        file.Close();

    }

    /// <summary>
    /// A missing file, or any deserialization or cast failure, returns false; MyInventory then
    /// seeds default tail 0.
    /// </summary>
    public bool Load()
    {
        if (System.IO.File.Exists(_FileName))
        {
            var bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            FileStream file = File.Open(_FileName, FileMode.Open);
            try
            {
                _TailContainer = (TailItemDataContainer)bf.Deserialize(file);
                file.Close();
                return true;
            }
            catch
            {
                file.Close();
                
                return false;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns a copy of the owned tails, so changing the list does not change the collection.
    /// </summary>
    public List<MyTailItemData> GetTails()
    {
        return new List<MyTailItemData>(_TailContainer._Tails.Values);
    }

}
