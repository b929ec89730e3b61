/*
 * Drives purchase and restore calls through WJUtils while NativeSDK's PurchaseAnswer switch
 * decides the answer. With the switch off, no purchase callback fires and nothing is unlocked.
 * With it on, a single item unlocks only itself, while the GetAll item unlocks every item and
 * removes ads. The finally block turns the switch off and forgets purchases, so later tests in the
 * World collection start unpaid.
 */
using PhoneSDK;
using UnityEngine;
using Xunit;

[Collection("World")]
public class PurchaseTests
{
    public PurchaseTests()
    {
        FrameRunner.Reset();
    }

    [Fact]
    public void APurchaseStaysUnpaid()
    {
        int answers = 0;
        WJUtils.InAppPurchase(9002, StoreTemplate.Tem("GetAll").IapId, (tag, value) => answers++);
        WJUtils.InAppRestore(9001, (tag, value) => Assert.Equal("N", value));

        // The purchase callback must not run at all when the answer is unpaid.
        Assert.Equal(0, answers);
        Assert.False(Common.IsInAppPurchased());
        Assert.False(Common.IsPurchased("Bath Fifi"));
        Assert.False(Common.IsAdsRemoved());
    }

    [Fact]
    public void WhatTheStoreRecordedUnlocksItsItemAndGetAllUnlocksEverything()
    {
        NativeSDK.PurchaseAnswer = true;
        try
        {
            string bought = null;
            WJUtils.InAppPurchase(9002, StoreTemplate.Tem("Bath Fifi").IapId, (tag, value) => bought = value);
            Assert.Equal(StoreTemplate.Tem("Bath Fifi").IapId, bought);
            Assert.True(Common.IsPurchased("Bath Fifi"));
            Assert.False(Common.IsPurchased("Style Kiki"));
            Assert.False(Common.IsInAppPurchased());

            WJUtils.InAppPurchase(9002, StoreTemplate.Tem("GetAll").IapId, null);
            Assert.True(Common.IsInAppPurchased());
            Assert.True(Common.IsPurchased("Style Kiki"));
            Assert.True(Common.IsAdsRemoved());
        }
        finally
        {
            NativeSDK.PurchaseAnswer = false;
            NativeSDK.ForgetPurchases();
        }
    }
}
