namespace Prinelix
{
    /// <summary>
    /// Values of Player.Gender, which is an int (it also picks the character model by index);
    /// any other value is female.
    /// </summary>
    public static class PlayerGender
    {
        public const int Male = 0;
    }
}
