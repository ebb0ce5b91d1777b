/*
 * Interface with a single OnDeath callback that implementers must provide.
 */
namespace VALLATRO.Enemy
{
    public interface IDeath
    {
        public void OnDeath();
    }
}
