/*
 * Named actions, from idle and walking to combat, special and ultimate attacks.
 */
namespace VALLATRO
{
    public enum ActionType
    {
        Idle,
        Walk,
        Dash,
        Combat,
        Combat2,
        Combat3,
        SpecialAttack,
        Ultimate
    }
}
