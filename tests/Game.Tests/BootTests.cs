/*
 * Follows one save through its life cycle. The first DataManager creates default inventory,
 * coupons and PlayerStatus.dat, and saved changes return after ResetInstance. A status saved after
 * the data folder moves is read back from the new folder, and unreadable board and character files
 * fall back to the defaults.
 */
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
    [Fact]
    public void FirstStartMakesDefaultsAndNextStartLoadsThem()
    {
        DataManager data = DataManager.GetInstance();
        MyInventory inventory = data.GetMyInventory();
        Assert.Equal(0, inventory.GetEquippedBoard()._ID);
        Assert.Equal(1, inventory.GetEquippedCharacter()._ID);
        Assert.Equal(0, inventory.GetEquippedTail()._ItemID);
        Assert.Equal("badge_type_0", inventory.GetEquippedBadge()._SkuName);
        int coupons = data.GetUserCsvDataManager().GetUserCsvDataPlayTimes().GetPlayCouponNum();
        Assert.True(coupons > 0);
        Assert.Equal(coupons, data.GetPlayerData().GetGameStatusData().GetPlayCouponNum());
        Assert.True(System.IO.File.Exists(Dir + "/Data/PlayerStatus.dat"));

        // Board 3 plus the default board 0 make the two boards counted after the reload.
        inventory.AddNewBoard(3);
        inventory.EquipBoard(3);
        inventory.SaveBoardData();
        data.GetPlayerData().GetStatusData().SetBestScore(1234);
        data.GetPlayerData().SaveAllStatus();

        // ResetInstance drops the singleton, so the next GetInstance reads the saved files again,
        // as an app restart would.
        DataManager.ResetInstance();
        DataManager again = DataManager.GetInstance();
        Assert.NotSame(data, again);
        Assert.Equal(3, again.GetMyInventory().GetEquippedBoard()._ID);
        Assert.Equal(2, again.GetMyInventory().GetBoardNum());
        Assert.Equal(1234, again.GetPlayerData().GetStatusData().GetBestScore());
        Assert.Equal("STARTER", again.GetBoardTitle());

        /* the app's folder moves with an update: the loaded status saves to the new folder */
        string moved = Dir + "-moved";
        System.IO.Directory.Move(Dir, moved);
        // Only persistentDataPath changes, so the reset DataManager must find and write its files
        // under the moved folder.
        Application.persistentDataPath = moved;
        DataManager.ResetInstance();
        DataManager.GetInstance().GetPlayerData().GetStatusData().SetBestScore(5678);
        DataManager.GetInstance().GetPlayerData().SaveAllStatus();
        DataManager.ResetInstance();
        Assert.Equal(5678, DataManager.GetInstance().GetPlayerData().GetStatusData().GetBestScore());
        // The folder goes back to Dir so the next step and Dispose work on the expected path.
        System.IO.Directory.Move(moved, Dir);

        /* corrupt boards and characters files: the defaults are made again */
        Application.persistentDataPath = Dir;
        // Only the boards and characters files are overwritten; the expected single board and
        // character 1 match the first-start defaults checked above.
        System.IO.File.WriteAllText(Dir + "/Data/MyBoards.dat", "corrupt");
        System.IO.File.WriteAllText(Dir + "/Data/MyCharacters.dat", "corrupt");
        DataManager.ResetInstance();
        Assert.Equal(1, DataManager.GetInstance().GetMyInventory().GetBoardNum());
        Assert.Equal(1, DataManager.GetInstance().GetMyInventory().GetEquippedCharacter()._ID);
    }
}
