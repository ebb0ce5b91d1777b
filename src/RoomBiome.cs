/// <summary>
/// Biomes a room can belong to, set in room metadata.
/// </summary>
public enum RoomBiome
{
    Forest,
    Graveyard
}
