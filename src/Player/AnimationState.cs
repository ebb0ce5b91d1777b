/*
 * Stages an animation can be in, from none through finished.
 */
namespace VALLATRO.Player
{
    public enum AnimationState
    {
        None,
        Attacking,
        Channeling,
        Comboable,
        Finished
    }
}
