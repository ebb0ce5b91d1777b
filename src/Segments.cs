namespace VALLATRO
{
    /// <summary>
    /// Segments of the home area.
    /// </summary>
    public enum Segments
    {
        Cauldron,
        Blackboard,
        WeaponsRack,
        Door,
        Bed,
        Chest
    }

}
