// Stand-in for the billing store (UnityEngine.Purchasing). It takes no payment and answers unpaid; only a
// test's own call may set paysForTests.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class Store
    {
        public static bool paysForTests;
        static readonly HashSet<int> owned = new HashSet<int>();

        /// <summary>True when the product is paid for; the store then keeps it as owned.</summary>
        public static bool Buy(int product)
        {
            Console.WriteLine("Store: product " + product + (paysForTests ? " paid" : " not paid"));
            if (paysForTests) owned.Add(product);
            return paysForTests;
        }

        public static bool Owns(int product)
        {
            return owned.Contains(product);
        }
    }
}
