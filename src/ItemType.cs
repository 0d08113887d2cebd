/// <summary>
/// The kinds of pickup each collectable item is set to.
/// </summary>
public enum ItemType
{
    Safe,
    Girl,
    Hostage,
    Ammo,
    Health,
    File
}
