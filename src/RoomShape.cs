/// <summary>
/// Layout shapes a dungeon room can take, plus a placeholder.
/// </summary>
public enum RoomShape
{
    Junction,
    TJunction,
    Corridor,
    Curve,
    Ending,
    Placeholder
}
