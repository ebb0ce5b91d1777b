/// <summary>
/// Marks a door as an entrance or an exit; Room unlocks exits.
/// </summary>
public enum DoorType
{
    Enter,
    Exit
}
