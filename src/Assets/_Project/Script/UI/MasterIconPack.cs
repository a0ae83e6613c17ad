/*
 * Shows a star rating or a master icon for a bonus rate. RefreshBonusRate only records the rate
 * and raises a flag. The next Update converts the rate with GetMasterGrade and calls ShowStars,
 * which hides everything and then activates a single star object or the master icon.
 */
using UnityEngine;

public class MasterIconPack : MonoBehaviour 
{
	public const int ONE_STAR_THRESHOLD = 50;
	public const int TWO_STAR_THRESHOLD = 60;
	public const int THREE_STAR_THRESHOLD = 70;
	public const int FOUR_STAR_THRESHOLD = 80;
	public const int FIVE_STAR_THRESHOLD = 90;
	public const int MASTER_STAR_THRESHOLD = 100;

	public GameObject	_MasterIcon;
	public GameObject[]	_Stars;

	private int			_BonusRate;
	private bool		_NeedToUpdate;

	// Use this for initialization
	void Start ()
	{
		ShowStars(0);
	}

	public void RefreshBonusRate(int val)
	{
		_NeedToUpdate = true;
		_BonusRate = val;
	}

	public static int GetMasterGrade(int BonusRate)
	{
		// Only exactly 100 gives grade 6; e.g. 85 returns 4, 49 returns 0, and 105 falls through
		// to grade 5.
		if(BonusRate == MASTER_STAR_THRESHOLD)
			return 6;
		if(BonusRate >= FIVE_STAR_THRESHOLD)
			return 5;
		if(BonusRate >= FOUR_STAR_THRESHOLD)
			return 4;
		if(BonusRate >= THREE_STAR_THRESHOLD)
			return 3;
		if(BonusRate >= TWO_STAR_THRESHOLD)
			return 2;
		if(BonusRate >= ONE_STAR_THRESHOLD)
			return 1;
		return 0;
	}

	// Update is called once per frame
	void Update ()
	{
		if (_NeedToUpdate)
		{
			_NeedToUpdate = false;
			ShowStars(GetMasterGrade(_BonusRate));
		}
	}

	private void ShowMaster(bool val)
	{
		NGUITools.SetActive(_MasterIcon, val);
	}

	public void ShowStars(int Num)
	{
		ShowMaster(false);

		for (int i = 0; i < _Stars.Length; i++)
		{
			NGUITools.SetActive(_Stars[i], false);
		}

		if (Num > 0 && Num < 6)
		{
			// Grade n activates only _Stars[n-1], one object per grade, so grades 1 to 5 need
			// _Stars to hold at least five entries.
			NGUITools.SetActive(_Stars[Num-1], true);
		}
		else if (Num == 6)
		{
			ShowMaster(true);
		}
	}
}
