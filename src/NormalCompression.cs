/// <summary>
/// Four normal compression levels, from None as 0 up to HighQuality as 3.
/// </summary>
public enum NormalCompression
{
    None,
    LowQuality,
    NormalQuality,
    HighQuality
}
