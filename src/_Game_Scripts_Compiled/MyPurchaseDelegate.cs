/*
 * Registers itself in Awake as the SDK's purchase delegate, so initialization and purchase
 * callbacks reach it; each callback body is empty.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class MyPurchaseDelegate : MonoBehaviour, IPurchaseDelegate {

    private void Awake()
    {
        VoodooSauce.RegisterPurchaseDelegate(this);
    }

    public void OnInitializeSuccess()
    {
    }

    public void OnInitializeFailure(InitializationFailureReason reason)
    {
    }

    public void OnPurchaseComplete(string productId)
    {

    }

    public void OnPurchaseFailure(string productId, PurchaseFailureReason reason)
    {
    }

}
