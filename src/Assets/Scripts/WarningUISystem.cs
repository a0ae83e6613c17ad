using UnityEngine;

public class WarningUISystem : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        this.Invoke("NextScene", 2f);
    }
    
    // Update is called once per frame
    void Update()
    {
    }

    private void NextScene()
    {
        DataManager.GetInstance().ChangeScene("Title");
    }
}
