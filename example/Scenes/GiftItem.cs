/*
 * Builds the gift scene under Common(): a GiftItemUISystem with its reward popup, whose OK button
 * calls GoToLobby, and an inactive level-up popup with its labels and character textures.
 */
using System;
using UnityEngine;

public static partial class Scenes
{
    public static void GiftItem()
    {
        GameObject ui = Common();
        GiftItemUISystem gift = Kit.Go("GiftItem", ui).AddComponent<GiftItemUISystem>();
        GiftItemRewardPopup popup = Kit.Child<GiftItemRewardPopup>(gift.gameObject, "RewardPopup");
        popup._ItemName = Kit.Label(popup.gameObject, "ItemName");
        popup._ItemIcon = Kit.Child<UITexture>(popup.gameObject, "ItemIcon");
        popup._GradePack = Kit.Child<GradeIconPack>(popup.gameObject, "GradePack");
        // There is one sprite per EBoardGrade value, all hidden, each named after the value and
        // given a lowercase sprite name.
        popup._GradePack._Icons = Array.ConvertAll((EBoardGrade[])Enum.GetValues(typeof(EBoardGrade)),
            g => Kit.Sprite(popup._GradePack.gameObject, g.ToString(), "grade_" + g.ToString().ToLower(), false));
        // Kit.Button throws during the build if GiftItemUISystem has no method named GoToLobby.
        Kit.Button(popup.gameObject, "OkButton", gift, "GoToLobby");
        gift._ReceiveNewItemPopup = popup;

        CharacterLevelUpRewardPopup levelUp = Kit.Child<CharacterLevelUpRewardPopup>(gift.gameObject, "LevelUpPopup", null, false);
        levelUp._ItemName = Kit.Label(levelUp.gameObject, "ItemName");
        levelUp._FromCharacter = Kit.Child<UITexture>(levelUp.gameObject, "FromCharacter");
        levelUp._ToCharacter = Kit.Child<UITexture>(levelUp.gameObject, "ToCharacter");
        levelUp._FromLevel = Kit.Label(levelUp.gameObject, "FromLevel");
        levelUp._ToLevel = Kit.Label(levelUp.gameObject, "ToLevel");
    }
}
