/*
 * Keeps the player's running integer score and an infinite-life flag, fetching the player
 * controller and equipped board once at Start.
 */
using UnityEngine;

public class PlayerInfoSystem : MonoBehaviour
{
	private PlayerControl _PC;
	private SnowboardItemData _MyBoard;
	private int _totalScore;
	private bool _InfinityLife;

	// Use this for initialization
	void Start () {
		_PC		= SnowboardDefinitions.GetPlayerController();
		_MyBoard	= DataManager.GetInstance().GetMyInventory().GetEquippedBoard();
	}

	// Update is called once per frame
	void Update () {

	}
	public void AddTotalScore(float fPoint)
	{
		// The cast truncates toward zero, so 2.9 adds 2 and -1.5 adds -1; fractions are never
		// carried over.
		_totalScore += (int)fPoint;
	}
	public int GetTotalScore()
	{
		return _totalScore;
	}

	public void SetInfinityLife()
	{
		_InfinityLife	= true;	
	}
}
