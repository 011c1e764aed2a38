using UnityEngine;

namespace com.Veltavex.Baseclass
{
    /// <summary>
    /// Holds the balance and the two bonus counters of the top hands.
    /// </summary>
    public class Player : Singleton<Player>
    {
        [Header("金額")]
        public int Money;
        [Header("鐵樹開花: 五枚與鐵支")]
        public int Console1Hits = 3;
        public int Console1Bonus = 10000;
        [Header("大船入港: 同花大順與同花順")]
        public int Console2Hits = 3;
        public int Console2Bonus = 30000;
        int Console1, Console2;

        public void Pay(int money)
        {
            Money -= money;
        }

        public void Reward(int money)
        {
            Money += money;
        }

        public void AddConsole1()
        {
            Console1++;
        }

        public void AddConsole2()
        {
            Console2++;
        }

        public int ResultConsole1()
        {
            return Result(ref Console1, Console1Hits, Console1Bonus);
        }

        public int ResultConsole2()
        {
            return Result(ref Console2, Console2Hits, Console2Bonus);
        }

        /// <summary>
        /// Pays the bonus once the count reaches its hits, and starts the count again.
        /// </summary>
        int Result(ref int count, int hits, int bonus)
        {
            if (count < hits)
            {
                return 0;
            }
            count = 0;
            return bonus;
        }
    }
}
