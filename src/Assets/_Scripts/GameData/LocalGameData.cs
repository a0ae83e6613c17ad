/*
 * Keeps local option toggles in memory and mirrors them to PlayerPrefs as ints, 1 for true and 0
 * for false. Each Save method updates its field, then writes and flushes its key at once.
 * LoadOption reads back only the keys that exist, so options never saved keep their field
 * defaults.
 */
using UnityEngine;

/* the class stores local option */
public class LocalGameData
{
	/// <summary>
	/// BGM, effects and push start on, and lefty hand and recommendation start off, until
	/// LoadOption finds a stored key.
	/// </summary>
	bool _BgmOn = true;
	bool _EffectOn = true;
	bool _PushOn = true;
	bool _LeftyHand;
    bool _UseRecommendation;

    private static string BGM               = "BGM";
    private static string EFFECT            = "EFFECT";
    private static string PUSH              = "PUSH";
    private static string LEFTY_HAND        = "LEFTY_HAND";
    private static string USE_RECOMMENDATION        = "USE_RECOMMENDATION";

    private void SaveBoolData(string name, bool val)
    {
        PlayerPrefs.SetInt(name, val ? 1 : 0);
        // Saving right away writes the change to disk immediately, without waiting for the
        // application to quit.
        PlayerPrefs.Save();
    }

	public void SaveBgmOn(bool bgmOn)
	{
		_BgmOn = bgmOn;
        SaveBoolData(BGM, _BgmOn);
	}

	public void SaveEffectOn(bool effectOn)
	{
		_EffectOn = effectOn;
        SaveBoolData(EFFECT, effectOn);
	}
    
    public void SavePushOn(bool pushOn)
	{
		_PushOn = pushOn;
        SaveBoolData(PUSH, pushOn);
	}

    public void SaveLeftHand(bool NewState)
    {
        _LeftyHand = NewState;
        SaveBoolData(LEFTY_HAND, NewState);
  	}

    public void SaveUseRecommendation(bool NewState)
    {
        _UseRecommendation = NewState;
        SaveBoolData(USE_RECOMMENDATION, NewState);
    }

	public void LoadOption()
	{
	    // Any stored value other than 1 reads as false.
	    if (PlayerPrefs.HasKey(BGM)) 		{_BgmOn		    = PlayerPrefs.GetInt(BGM) == 1;}
        if (PlayerPrefs.HasKey(EFFECT)) 	{_EffectOn	    = PlayerPrefs.GetInt(EFFECT) == 1;}
        if (PlayerPrefs.HasKey(PUSH))   	{_PushOn	    = PlayerPrefs.GetInt(PUSH) == 1;}
        if (PlayerPrefs.HasKey(LEFTY_HAND)) {_LeftyHand	    = PlayerPrefs.GetInt(LEFTY_HAND) == 1;}
        if (PlayerPrefs.HasKey(USE_RECOMMENDATION)) {_UseRecommendation = PlayerPrefs.GetInt(USE_RECOMMENDATION) == 1;}


	}

	public bool IsBgmOn()
	{
		return _BgmOn;
	}

	public bool IsEffectOn()
	{
		return  _EffectOn;
	}
	
	public bool IsPushOn()
	{
		return _PushOn;
	}
    
    public bool IsLeftHand()
    {
        return _LeftyHand;
    }

    public bool HasRecommendation()
    {
        return _UseRecommendation;
    }
}
