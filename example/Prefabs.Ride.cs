/*
 * Builds the ride prefabs that MainGame reads: a sound player with one clip per sound enum name, a
 * one-shot particle, a command key with its hit effect, and a StageMaker holding a MapCreator and
 * two stage packages. Each package has one start part and two sets of four track parts, and every
 * part is its own prefab with a floor collider and a lamp. Ride has to run before Scenes.MainGame,
 * whose fields would otherwise get null.
 */
using System;
using System.Linq;
using UnityEngine;

public static partial class Prefabs
{
    /* the ride's prefabs, as the MainGame scene references them */
    public static GameObject RideStageMaker, RideSoundPlayer, RideCommandItem, RideCommandEffect, RideParticle;

    public static void Ride()
    {
        RideSoundPlayer = Engine.Prefab(Kit.Go("EffectSoundPlayer"));
        Kit.Add<EffectSoundPlayer>(RideSoundPlayer, p =>
        {
            // Each enum name becomes a clip of the same name, in enum order.
            p._EffectSounds = Enum.GetNames(typeof(eEffectSound)).Select(Kit.Clip).ToArray();
            p._CommandSounds = Enum.GetNames(typeof(ECommandSound)).Select(Kit.Clip).ToArray();
        });
        RideParticle = Engine.Prefab(Kit.Go("Particle"));
        RideParticle.AddComponent<ParticleSystem>().loop = false;

        /* a command key: one arrow sprite per ECommandKeyType, all named Key so that show lists the keys in order */
        RideCommandItem = Kit.Go("CommandItem");
        foreach (string key in new[] { "left", "right", "up", "down" }) Kit.Sprite(RideCommandItem, "Key", "key_" + key);
        RideCommandItem.AddComponent<CommandItem>();
        // RideCommandItem keeps the object that was passed in; the value Engine.Prefab returns is
        // not stored.
        Engine.Prefab(RideCommandItem);
        RideCommandEffect = Kit.Go("CommandItemEffect");
        GameObject flash = Kit.Go("Flash", RideCommandEffect);
        Kit.Add<UISpriteAnimation>(flash, a => { a.loop = false; a.frameCount = 10; });
        Kit.Add<CommandItemEffect>(RideCommandEffect, e => e._Animations = new[] { flash });
        Engine.Prefab(RideCommandEffect);

        GameObject creator = Engine.Prefab(Kit.Go("MapCreator"));
        // The value 30 matches the floor length of each part, since RidePart's collider spans z 0
        // to 30.
        Kit.Add<MapCreator>(creator, c => c._PartLength = 30f);
        RideStageMaker = Engine.Prefab(Kit.Go("StageMaker"));
        Kit.Add<StageMaker>(RideStageMaker, m =>
        {
            m._MapCreatorType = creator;
            m._BatchingPairs = new[] { RideStage("Valley", new Vector3(50, -30, 0)), RideStage("Night", new Vector3(10, 150, 0)) };
        });
    }

    /* a map package: a start part, then two sets of four track parts */
    private static StageBatchingPair RideStage(string name, Vector3 lightRotation)
    {
        GameObject package = Kit.Go(name);
        GameObject[] sets = new GameObject[2];
        for (int s = 0; s < sets.Length; ++s)
        {
            // Part names join the stage name, set number and part number as strings, so part 3 of
            // set 1 in Valley is Valley_13.
            GameObject[] parts = Enumerable.Range(0, 4).Select(i => RidePart(name + "_" + s + i, false)).ToArray();
            sets[s] = Kit.Child<MapPartsSet>(package, "Set" + s, p => p._Parts = parts).gameObject;
        }
        Kit.Add<MapPackage>(package, p => { p._StartPart = new[] { RidePart(name + "_Start", true) }; p._MapPartsSets = sets; });
        return new StageBatchingPair { _MapName = name, _LightRotation = lightRotation, _MapPackage = Engine.Prefab(package) };
    }

    /* a track part: a 32 x 30 floor (top at y 0) tagged TRACK, with its lamps; the start part holds the start line */
    private static GameObject RidePart(string name, bool start)
    {
        GameObject part = Kit.Go(name, null, SnowboardDefinitions.TAG_TRACK);
        // A center y of -0.5 with height 1 puts the floor between y -1 and 0; it spans x -16 to 16
        // and z 0 to 30.
        Kit.Add<BoxCollider>(part, c => { c.center = new Vector3(0, -0.5f, 15); c.size = new Vector3(32, 1, 30); });
        part.AddComponent<Rigidbody>();
        part.AddComponent<MeshRenderer>();
        GameObject lamp = Kit.Go("Lamp", part);
        lamp.AddComponent<Light>();
        Kit.Add<MapAdditionalInfo>(part, m => m._LightObjects = new[] { lamp });
        if (start)
            Kit.Add<BoxCollider>(Kit.Child<StartPoint>(part, "StartPoint").gameObject, c => { c.isTrigger = true; c.center = new Vector3(0, 1, 8); c.size = new Vector3(32, 4, 1); });
        return Engine.Prefab(part);
    }
}
