namespace AsystentDyrektora.Managers
{
    /// <summary>
    /// NORMAL_WIDTH and NARROW_WIDTH hold the same value, 50.
    /// </summary>
    public class Constants
    {
        public const int NORMAL_WIDTH = 50;
        public const int NARROW_WIDTH = 50;
    }
}
