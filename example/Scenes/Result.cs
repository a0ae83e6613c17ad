/*
 * Builds the Result scene: the shared objects from Common, a Result object with a ResultUISystem,
 * and under it a StandardResultPanel with an Animator. As each of the panel's widgets is made
 * (score, best score, experience and board clear), it is stored in one of the panel's fields, as
 * are the best-score clip and the common popup. The Next button is wired to the system's
 * GoToNextScene by name.
 */
using UnityEngine;

public static partial class Scenes
{
    public static void Result()
    {
        GameObject ui = Common();
        ResultUISystem result = Kit.Go("Result", ui).AddComponent<ResultUISystem>();
        GameObject panelGo = Kit.Go("StandardResultPanel", result.gameObject, null, false);
        panelGo.AddComponent<Animator>();
        StandardResultPanel panel = result._StandardPanel = panelGo.AddComponent<StandardResultPanel>();
        panel._ScoreLabel = Kit.Label(panelGo, "Score", "0");
        panel._BestScoreLabel = Kit.Label(panelGo, "BestScore", "0");
        panel._BestScoreMark = Kit.Sprite(panelGo, "BestScoreMark", "best_score");
        panel._ExpSlider = Kit.Child<UISlider>(panelGo, "ExpSlider");
        panel._CurrentExp = Kit.Label(panel._ExpSlider.gameObject, "Exp");
        panel.BoardMasterIcon = Kit.Sprite(panelGo, "BoardMasterIcon", "board_master");
        panel.BoardClearInfoObject = Kit.Go("BoardClearInfo", panelGo);
        panel.BoardClearPercentLabel = Kit.Label(panel.BoardClearInfoObject, "Percent");
        panel._ObtainedBestScore = Kit.Clip("obtained_best_score");
        Kit.Button(panelGo, "NextButton", result, "GoToNextScene");
        panel._CommonPopupPanel = CommonPopup(ui);
    }
}
