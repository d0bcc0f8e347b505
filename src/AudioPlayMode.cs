/// <summary>
/// Two play modes: Single is 0 and the default, Persistent is 1.
/// </summary>
public enum AudioPlayMode
{
    Single,
    Persistent
}
