/*
 * Holds one global animation state in a static field, so any code reads and writes it without the
 * singleton instance; before the first write it holds the enum's default value.
 */
namespace VALLATRO.Player
{
    public class AnimationStateHandler : DontDestroyOnLoadSingleton<AnimationStateHandler>
    {
        private static AnimationState _currentAnimationState;

        public static void SetAnimationState(AnimationState animationState)
        {
            _currentAnimationState = animationState;
        }

        public static AnimationState GetCurrentAnimationState()
        {
            return _currentAnimationState;
        }
    }
}
