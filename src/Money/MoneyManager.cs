/*
 * Singleton money balance whose AddAmount never drops it below zero, while the Money setter stores
 * any value as given.
 */
using System;


namespace VALLATRO.Money
{
    public class MoneyManager : Singleton<MoneyManager>

    {
        private int _money = 0;

        public void AddAmount(int amount)
        {
            _money = Math.Max(_money + amount, 0);
        }

        public int Money
        {
            get { return _money; }
            set { _money = value; }
        }
    }
}
