/// <summary>
/// Room roles; Start rooms open their exit doors on Start.
/// </summary>
public enum RoomType
{
    Start,
    Fighting,
    Story,
    Treasure,
    Boss
}
