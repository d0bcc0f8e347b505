/// <summary>
/// A scene object saved once per game: SaveManager writes it under its type name in the save's
/// Persistent node and LevelLoader reads it back from there.
/// </summary>
public interface IPersistentSaveable : ISaveable
{
}
