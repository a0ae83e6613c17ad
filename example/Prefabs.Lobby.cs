/*
 * Builds the four item detail panels the bag shows. Each starts in LobbyDetail, which makes the
 * root with its ItemDetailInfoBase component and a Desc label; the kind's own labels and icons are
 * then added before the root goes through Engine.Prefab. Scenes.Lobby reads the four static
 * fields, so Lobby here must run first. LobbyGrades is shared with the lobby scene's panels and
 * slots.
 */
using System;
using UnityEngine;

public static partial class Prefabs
{
    /* the bag's detail panels, one per item kind, as ItemDetailInfoSlot instantiates them */
    public static GameObject DeckDetail, BadgeDetail, RiderDetail, TailDetail;

    public static void Lobby()
    {
        ItemDetailDeckInfo deck = LobbyDetail<ItemDetailDeckInfo>("DeckDetail");
        deck._GradeIconPack = LobbyGrades(deck.gameObject, "Grade");
        deck.MasterIcon = Kit.Sprite(deck.gameObject, "Master", "icon_master");
        deck._DeckName = Kit.Label(deck.gameObject, "Name");
        deck.GradeScoreBonusLabel = Kit.Label(deck.gameObject, "GradeBonus");
        deck.BoardScoreBonusLabel = Kit.Label(deck.gameObject, "BoardBonus");
        DeckDetail = Engine.Prefab(deck.gameObject);

        ItemDetailBadgeInfo badge = LobbyDetail<ItemDetailBadgeInfo>("BadgeDetail");
        badge._Name = Kit.Label(badge.gameObject, "Name");
        BadgeDetail = Engine.Prefab(badge.gameObject);

        ItemDetailRaiderInfo rider = LobbyDetail<ItemDetailRaiderInfo>("RiderDetail");
        rider._IconTexture = Kit.Child<UITexture>(rider.gameObject, "Icon", t => t.mainTexture = Kit.Texture("character_icon"));
        rider._Name = Kit.Label(rider.gameObject, "Name");
        RiderDetail = Engine.Prefab(rider.gameObject);

        ItemDetailTailInfo tail = LobbyDetail<ItemDetailTailInfo>("TailDetail");
        tail._Name = Kit.Label(tail.gameObject, "Name");
        TailDetail = Engine.Prefab(tail.gameObject);
    }

    private static T LobbyDetail<T>(string name) where T : ItemDetailInfoBase
    {
        T detail = Kit.Go(name).AddComponent<T>();
        detail._Desc = Kit.Label(detail.gameObject, "Desc");
        return detail;
    }

    /* one grade sprite per EBoardGrade, the first shown */
    internal static GradeIconPack LobbyGrades(GameObject parent, string name)
    {
        // Enum.GetNames lists names in value order, so _Icons[i] matches the grade with the i-th
        // value. Only index 0 starts active, and each sprite name keeps the enum name's case.
        string[] grades = Enum.GetNames(typeof(EBoardGrade));
        // The array is sized inside init, before the loop fills it.
        GradeIconPack pack = Kit.Child<GradeIconPack>(parent, name, p => p._Icons = new UISprite[grades.Length]);
        for (int i = 0; i < grades.Length; ++i) pack._Icons[i] = Kit.Sprite(pack.gameObject, grades[i], "grade_" + grades[i], i == 0);
        return pack;
    }
}
