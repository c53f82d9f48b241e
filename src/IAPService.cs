/*
 * Sets up the cross-platform in-app purchase client when the object starts. It registers a
 * transaction observer before connecting, and a failed connection is only logged. It also exposes
 * buy and restore calls for UI buttons.
 */
using SA.CrossPlatform.InApp;
using UnityEngine;

public class IAPService : MonoBehaviour
{
    void Start()
    {
        var observer = new MyObserver();
        UM_InAppService.Client.SetTransactionObserver(observer);

        UM_InAppService.Client.Connect((connectionResult) =>
        {
            if (!connectionResult.IsSucceeded)
            {
                Debug.Log("Connection failed: " + connectionResult.Error.FullMessage);
                return;
            }
        });
    }

    public void GetBtnInappProduct(string str_productID)
    {
        InGameUIManager.Instance.ScreenLock();
        InGameUIManager.Instance.InvokeScreenUnlock();
        UM_InAppService.Client.AddPayment(str_productID);
    }

    public void Restore()
    {
        UM_InAppService.Client.RestoreCompletedTransactions();
    }
}
