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
        panel._CommonPopupPanel = ResultPopupPanel(ui);
    }

    /* the common popup: a back holding one sub-panel per message type, each closed by its buttons */
    private static CommonPopupPanel ResultPopupPanel(GameObject parent)
    {
        CommonPopupPanel popup = Kit.Child<CommonPopupPanel>(parent, "CommonPopupPanel");
        popup._Popup = Kit.Go("Popup", popup.gameObject, null, false);
        UIButton ok = null;
        GameObject Sub<T>(string name, System.Action<T, GameObject> init = null) where T : CommonPopupSubBase
        {
            T sub = Kit.Child<T>(popup._Popup, name, null, false);
            ok = Kit.Button(sub.gameObject, "OkButton", popup, "Close");
            if (init != null) init(sub, sub.gameObject);
            return sub.gameObject;
        }
        popup._CommonPopup = Sub<CommonPopupJustMessage>("CommonPopup", (s, go) =>
        {
            s._Message = Kit.Label(go, "Message");
            s._OkBtn = ok;
            s._CancelBtn = Kit.Button(go, "CancelButton", popup, "Cancel");
            s._Audio = Kit.Clip("popup");
        });
        popup._LevelupPopup = Sub<CommonPopupLevelup>("LevelupPopup", (s, go) =>
        {
            s._CurrentLv = Kit.Label(go, "CurrentLv");
            s._EffectPopup = Kit.Go("Effect", go);
            s._InfoPopup = Kit.Go("Info", go);
        });
        popup._ShopUnlockPopup = Sub<CommonPopupShopUnlock>("ShopUnlockPopup");
        popup._ChampionShipPopup = Sub<CommonPopupChampionShipUnlock>("ChampionShipPopup");
        popup._BoardMasteredPopup = Sub<CommonPopupBoardMaster>("BoardMasteredPopup", (s, go) =>
        {
            s._BoardName = Kit.Label(go, "BoardName");
            s._Effect = Kit.Go("Effect", go);
            s._InfoPopup = Kit.Go("Info", go);
            s._BoardItem = Kit.Child<UITexture>(s._InfoPopup, "BoardItem");
        });
        popup._RubyObtainedPopup = Sub<CommonPopupRubyObtained>("RubyObtainedPopup", (s, go) =>
        {
            s._Message = Kit.Label(go, "Message");
            s._RubyObtainedNum = Kit.Label(go, "RubyNum");
        });
        return popup;
    }
}
