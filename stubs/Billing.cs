// Stand-in for the store's billing service: no purchase is ever paid here. Only a test's own call
// (internal, seen by the tests alone) can make it pay.
using System;
using UnityEngine;

public static class Billing
{
    internal static bool paysForTest;

    /// <summary>Asks for a purchase; the answer comes back through paid.</summary>
    public static void Purchase(string productId, Action<bool> paid)
    {
        Host.Log("[billing] " + productId + ": " + (paysForTest ? "paid" : "not paid"));
        paid(paysForTest);
    }
}
