// The prefabs the game instantiates or loads with Resources.Load, made in code and kept out of the scene.
// Each public static method of Prefabs registers a group of them; the host calls them all at start.
public static partial class Prefabs
{
}
