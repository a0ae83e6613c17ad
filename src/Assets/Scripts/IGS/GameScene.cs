/*
 * On start, sets the frame-rate target to 60 when DataManager reports the scene as "MainGame", and
 * to 30 otherwise.
 */
using UnityEngine;

public class GameScene : MonoBehaviour
{
    void Start()
    {
        if (DataManager.GetInstance ().GetCurrentScene() != "MainGame")
        {
            Application.targetFrameRate = 30;
        }
        else
        {
            Application.targetFrameRate = 60;
        }
    }
    
    public void ExitGame()
    {
    
    }
}
