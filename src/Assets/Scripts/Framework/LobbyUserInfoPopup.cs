/*
 * On each enable, takes the queried user info from DataManager and writes its comment, ID, bonus
 * percent, social point and title into the popup labels. Nothing updates while it stays open.
 */
using UnityEngine;

public class LobbyUserInfoPopup : MonoBehaviour 
{
    public UILabel _Name;
    public UILabel _SaySomething;
    public UITexture _CharacterTexture;
    public LobbyCharacterController _LobbyController;

    public UILabel _BonusRate;
    public UILabel _SocialPoint;
    public UILabel _TheTitle;
    
    private UserInfo _QueriedUserInfo;

    // Use this for initialization
    void Start () 
    { 
    }

    // Update is called once per frame
    void Update () 
    {
    }

    private void OnEnable()
    {
        _QueriedUserInfo = DataManager.GetInstance().ConsumeQueriedUserInfo();
        _SaySomething.text = _QueriedUserInfo.comment;
        _Name.text = _QueriedUserInfo.ID;

        // Numbers are shown with plain ToString, with no percent sign or formatting.
        _BonusRate.text = _QueriedUserInfo.BonusPercent.ToString();

        _SocialPoint.text = _QueriedUserInfo.SocialPoint.ToString();
        _TheTitle.text = _QueriedUserInfo.theTitle;
    }
}
