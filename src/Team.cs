/// <summary>
/// The teams of a match: players 0 and 1 on the left, players 2 and 3 on the right.
/// </summary>
public enum Team
{
    None,
    One,
    Two
}
