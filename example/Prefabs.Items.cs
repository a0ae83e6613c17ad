/*
 * Builds the item prefabs: eight riders gathered by a CharacterSet, twelve boards by a BoardSet,
 * four badges by a BadgePackage and seven tail effects by a TailEffectPackage. Each holder's array
 * is filled through an init lambda that captures the array once the holder component has been
 * added. Characters and TailEffects keep their results for the scene builders. Items therefore has
 * to run before Scenes.Lobby and Scenes.MainGame read those fields, and until then both are null.
 */
using UnityEngine;

public static partial class Prefabs
{
    /* the character set and the tail effects, as the scenes that show a rider reference them */
    public static CharacterSet Characters;
    public static TailEffectPackage TailEffects;

    public static void Items()
    {
        GameObject[] characters = new GameObject[8];
        // The index is also the name's suffix, so Character_3 sits at _Characters[3].
        for (int id = 0; id < characters.Length; ++id) characters[id] = Engine.Prefab(Character("Character_" + id));
        Characters = Kit.Add<CharacterSet>(Engine.Prefab(Kit.Go("CharacterSet")), s => s._Characters = characters);

        GameObject[] boards = new GameObject[12];
        for (int i = 0; i < boards.Length; ++i) boards[i] = Engine.Prefab(Model("Board_" + i));
        Kit.Add<BoardSet>(Engine.Prefab(Kit.Go("BoardSet"), "Item/Board/BoardSet"), s => s._Boards = boards);

        BadgeSet[] badges = new BadgeSet[4];
        // Each BadgeSet gets only its _Badge1.
        for (int i = 0; i < badges.Length; ++i) badges[i] = new BadgeSet { _Badge1 = Engine.Prefab(Model("Badge_" + i)) };
        Kit.Add<BadgePackage>(Engine.Prefab(Kit.Go("BadgePackage"), "Prefab/BadgePackage"), p => p._BadgeSets = badges);

        // Unlike the other sets, the tails are built as children of the package before it goes
        // through Engine.Prefab, and each tail holds its two hand effects under it.
        GameObject tails = Kit.Go("TailEffectPackage");
        AirHandsEffect[] effects = new AirHandsEffect[7];
        for (int i = 0; i < effects.Length; ++i)
        {
            effects[i] = Kit.Child<AirHandsEffect>(tails, "Tail_" + i);
            effects[i]._LHandParticle = Effect(effects[i].gameObject, "LHand_" + i);
            effects[i]._RHandParticle = Effect(effects[i].gameObject, "RHand_" + i);
        }
        TailEffects = Kit.Add<TailEffectPackage>(Engine.Prefab(tails), p => p._EffectsSet = effects);
    }

    /* a rider: an Animator, the bones the code looks for and a mesh tagged CharacterMesh */
    private static GameObject Character(string name)
    {
        GameObject root = Kit.Go(name);
        root.AddComponent<Animator>();
        Kit.Child<SkinnedMeshRenderer>(root, "Mesh").tag = SnowboardDefinitions.TAG_CHARACTER_MESH;
        GameObject hips = Kit.Go("Bip001", root);
        Kit.Child<MeshRenderer>(Kit.Go("Bip001 Head", hips), "Hair");
        // These hand bone names are the ones the lobby controller and the in-air effect are given
        // as _LHandName and _RHandName.
        Kit.Go("Bip001 L Hand", hips);
        Kit.Go("Bip001 R Hand", hips);
        Kit.Go("board", hips);
        return root;
    }

    public static GameObject Model(string name)
    {
        GameObject go = Kit.Go(name);
        go.AddComponent<MeshRenderer>();
        return go;
    }

    /* an effect: its particle systems, played and stopped together */
    public static EffectObjectBase Effect(GameObject parent, string name)
    {
        EffectObjectBase effect = Kit.Child<EffectObjectBase>(parent, name);
        Kit.Child<ParticleSystem>(effect.gameObject, "Particle");
        return effect;
    }
}
