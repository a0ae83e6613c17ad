/*
 * Builds the Title scene: the shared objects from Common, and a Title root with a TitleUISystem
 * that holds the logo, language-selection and daily-check objects. Its buttons are wired to that
 * system's methods by name, and an Options object then gets one check box for each listed
 * function.
 */
using UnityEngine;

public static partial class Scenes
{
    public static void Title()
    {
        GameObject ui = Common();
        GameObject root = Kit.Go("Title", ui);
        TitleUISystem title = root.AddComponent<TitleUISystem>();
        title.MiviVo = Kit.Go("MiviVo", root, null, false);
        Kit.Sprite(title.MiviVo, "Logo", "logo_mivivo");
        title.LanguageSelection = Kit.Go("LanguageSelection", root);
        Kit.Label(title.LanguageSelection, "Label", "LANGUAGE");
        Kit.Button(title.LanguageSelection, "CloseButton", title, "HideLanguageSelection");
        title.DailyCheckPopup = Kit.Go("DailyCheckPopup", root, null, false);
        Kit.Label(title.DailyCheckPopup, "Label", "DAILY CHECK");
        Kit.Button(root, "StartButton", title, "GoToLobby");
        Kit.Button(root, "LanguageButton", title, "OpenLanguageSelection");

        GameObject options = Kit.Go("Options", root);
        foreach (ECheckBoxFunction function in new[] { ECheckBoxFunction.LEFTY_HAND, ECheckBoxFunction.EFFECT, ECheckBoxFunction.MUSIC })
        {
            // Each box is named after its ECheckBoxFunction value. Because foreach gives every
            // pass its own variable, the lambda sets each box's own type.
            CheckBoxObject box = Kit.Child<CheckBoxObject>(options, function.ToString(), b => b._FunctionType = function);
            Kit.Sprite(box.gameObject, "Check", "check");
            Kit.Wire(Kit.Add<UIButton>(box.gameObject), box, "ToggleTarget");
        }
    }
}
