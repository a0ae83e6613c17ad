/*
 * Sets up the title screen. On Start it touches the data manager, shows the MiviVo object, hides
 * the language picker and opens the daily check popup. Other public methods open or hide the
 * language picker and move to the Lobby scene.
 */
using UnityEngine;

public class TitleUISystem : MonoBehaviour
{
    public GameObject MiviVo;

    public GameObject LanguageSelection;

    public GameObject DailyCheckPopup;

    // Use this for initialization
    void Start()
    {
        // The return value is discarded, so only the call's side effects matter here.
        DataManager.GetInstance();
        NGUITools.SetActive(MiviVo, true);
        HideLanguageSelection();
        // The daily check popup opens every time this component starts.
        OpenDailyCheckPopup();
    }

    void Awake()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void GoToLobby()
    {
        DataManager.GetInstance().ChangeScene("Lobby");
    }

    public void HideLanguageSelection()
    {
        NGUITools.SetActive(LanguageSelection, false);
    }

    public void OpenLanguageSelection()
    {
        NGUITools.SetActive(LanguageSelection, true);
    }

    private void ReceiveSelectLanguage(string error)
    {
    }

    private void OpenDailyCheckPopup()
    {
        // This calls GameObject.SetActive directly, while the other objects are toggled through
        // NGUITools.SetActive.
        DailyCheckPopup.SetActive(true);
    }
}
