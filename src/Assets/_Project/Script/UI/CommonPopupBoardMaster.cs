/*
 * Popup shown for a mastered equipped board. Each time it is enabled, it looks up the equipped
 * board, shows its name and icon, shows the effect view with the info panel hidden, and sets the
 * data manager's last-game-mastered flag to true. ShowInfoPopup plays a sound and swaps the effect
 * view for the info panel.
 */
using UnityEngine;

public class CommonPopupBoardMaster : CommonPopupSubBase
{
	public UILabel				_BoardName;
	public GameObject			_InfoPopup;
	public GameObject			_Effect;
	public UITexture			_BoardItem;

	public MasterIconPack		_MasterIcon;
	public UISprite[]			_EffectStars;
	public UILabel				_EffectBonusRate;
	public UISprite				_EffectMaster;
	public GameObject			_ShineEffect;
	public AudioClip			_StarAppearance;

	public AudioClip			_InfoPopupAudio;

	private float				_ElapsedTime;
	private bool				_EffectFinished;

	void Start()
	{
	}

	void OnEnable()
	{
		SnowboardItemData BoardData = DataManager.GetInstance().GetMyInventory().GetEquippedBoard();
		BoardItemCsv DataRef = DataManager.GetInstance().GetCsvManager().GetBoardCsv(BoardData._ID);

		_BoardName.text = BoardData.GetCsv()._BaseProperties._ItemName;
		NGUITools.SetActive(_InfoPopup.gameObject, false);
		NGUITools.SetActive(_Effect.gameObject, true);
		_BoardItem.mainTexture = SnowboardUtil.LoadBoardItemTexture(DataRef._BaseProperties._IconName);
		DataManager.GetInstance().SetLastGameYouMasteredBoard(true);
	}

	void Update()
	{
	}

	private void ShowInfoPopup()
	{
		NGUITools.PlaySound(_InfoPopupAudio);
		NGUITools.SetActive(_Effect.gameObject, false);
		NGUITools.SetActive(_InfoPopup.gameObject, true);
	}
}
