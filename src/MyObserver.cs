using SA.CrossPlatform;
using SA.CrossPlatform.InApp;
using UnityEngine;

/// <summary>
/// Billing observer handed to the store client by IAPService. A purchased or restored product is
/// granted through StoreUI and finished; a failed one is only logged.
/// </summary>
public class MyObserver : UM_iTransactionObserver
{
    //스토어 상품 아이디
    public const string PRODUCT_PACKAGE = "package";
    public const string PRODUCT_JAM1 = "jam_1";
    public const string PRODUCT_JAM2 = "jam_2";
    public const string PRODUCT_JAM3 = "jam_3";
    public const string PRODUCT_INAPP_GUN = "inapp_gun";

    public void OnTransactionUpdated(UM_Transaction transaction)
    {
        if (transaction.State == UM_TransactionState.Failed)
        {
            Debug.Log("Purchase failed: " + transaction.ProductId + " " + transaction.Error.FullMessage);
            return;
        }

        // Purchased and Restored both grant the product.
        if (transaction.ProductId == PRODUCT_PACKAGE) StoreUI.Instance.GetBtnPackage();
        else if (transaction.ProductId == PRODUCT_JAM1) StoreUI.Instance.GetBtnJAM1();
        else if (transaction.ProductId == PRODUCT_JAM2) StoreUI.Instance.GetBtnJAM2();
        else if (transaction.ProductId == PRODUCT_JAM3) StoreUI.Instance.GetBtnJAM3();
        else if (transaction.ProductId == PRODUCT_INAPP_GUN) StoreUI.Instance.GetBtnInappGun();
        else
        {
            Debug.Log("Unknown product: " + transaction.ProductId);
            return;
        }
        UM_InAppService.Client.FinishTransaction(transaction);
    }

    public void OnRestoreTransactionsComplete(SA_Result result)
    {
        Debug.Log(result.IsSucceeded ? "Restore completed" : "Restore failed: " + result.Error.FullMessage);
    }
}
