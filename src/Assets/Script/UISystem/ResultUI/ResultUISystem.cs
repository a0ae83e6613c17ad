/*
 * Result screen: on start it shows the standard result panel and records that a game was played.
 * GoToNextScene loads the GiftItem scene.
 */
using UnityEngine;

public class ResultUISystem : MonoBehaviour
{
	public StandardResultPanel _StandardPanel;
		
	void Start ()
	{
		_StandardPanel.gameObject.SetActive(true);
		DataManager.GetInstance().SetHasBeenPlayingGame(true);
	}
	
	void Update ()
	{
	}

	public void GoToNextScene()
	{
		DataManager.GetInstance().ChangeScene("GiftItem");
	}
}
