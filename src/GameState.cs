/// <summary>
/// The rounds of a match, in the order they are played.
/// </summary>
public enum GameState
{
    Building,
    Fortress,
    KORound
}
