/// <summary>
/// Identifies which of the two players a call concerns when passed to the painting and safe-image
/// managers.
/// </summary>
public enum Player
{
    First,
    Second
}
