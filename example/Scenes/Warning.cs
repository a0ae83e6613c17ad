// The scenes as the Unity editor saved them, built in code: one public static method per scene, named as the scene.
using UnityEngine;

public static partial class Scenes
{
    /* every scene holds the GameScene object, the NGUI camera and the audio listener */
    private static GameObject Common()
    {
        Kit.Go("GameScene").AddComponent<GameScene>();
        Kit.Go("MainAudioListener").AddComponent<MainAudioListener>();
        GameObject ui = Kit.Go("UI Root");
        GameObject camera = Kit.Go("Camera", ui, "UICamera");
        camera.AddComponent<Camera>().orthographic = true;
        camera.AddComponent<NGUICamera>();
        camera.AddComponent<UICamera>();
        return ui;
    }

    public static void Warning()
    {
        GameObject ui = Common();
        Kit.Label(ui, "WarningLabel", "This game is a work of fiction. Ride safely.");
        Kit.Go("WarningUISystem", ui).AddComponent<WarningUISystem>();
    }
}
