/*
 * Contract for objects that take damage and report their current health.
 */
namespace VALLATRO
{
    public interface IDamageable
    {
        public void ApplyDamage(float damageAmount);
        void ApplyElementDamage(float damageAmount);
        public float GetCurrentHealth();
    }
}
