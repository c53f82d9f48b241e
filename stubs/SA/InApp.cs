// Stand-in for the cross-platform in-app billing service (SA.CrossPlatform.InApp), written for this
// project; not the plug-in's code. There is no store account here: every payment fails and nothing is
// restored. Only a test's own call (MarkPaid, visible to the test project alone) can mark a product paid.
using System;
using System.Collections.Generic;

namespace SA.CrossPlatform.InApp
{
    public enum UM_TransactionState { Purchased, Restored, Failed }

    public class UM_Transaction
    {
        internal UM_Transaction(string productId, UM_TransactionState state, SA_Error error)
        {
            ProductId = productId;
            State = state;
            Error = error;
        }
        public string ProductId { get; }
        public UM_TransactionState State { get; }
        public SA_Error Error { get; }
    }

    public interface UM_iTransactionObserver
    {
        void OnTransactionUpdated(UM_Transaction transaction);
        void OnRestoreTransactionsComplete(SA_Result result);
    }

    public class UM_InAppClient
    {
        readonly HashSet<string> paid = new HashSet<string>();
        UM_iTransactionObserver observer;

        internal void MarkPaid(string productId) { paid.Add(productId); }
        internal void ForgetPayments() { paid.Clear(); }

        public void SetTransactionObserver(UM_iTransactionObserver transactionObserver) { observer = transactionObserver; }

        public void Connect(Action<SA_Result> callback) { callback(new SA_Result()); }

        public void AddPayment(string productId)
        {
            Console.WriteLine("[billing] payment for " + productId);
            var transaction = paid.Contains(productId)
                ? new UM_Transaction(productId, UM_TransactionState.Purchased, null)
                : new UM_Transaction(productId, UM_TransactionState.Failed, new SA_Error(1, "payment not completed: no store account on this machine"));
            // The outcome reaches the observer before AddPayment returns, while a real store
            // answers later, after its purchase dialog; with no observer set, the outcome is
            // dropped.
            observer?.OnTransactionUpdated(transaction);
        }

        public void RestoreCompletedTransactions()
        {
            Console.WriteLine("[billing] restore: " + paid.Count + " paid product(s)");
            foreach (var id in new List<string>(paid)) observer?.OnTransactionUpdated(new UM_Transaction(id, UM_TransactionState.Restored, null));
            observer?.OnRestoreTransactionsComplete(new SA_Result());
        }

        /// <summary>
        /// This only prints; the real client also completes the transaction with the store.
        /// </summary>
        public void FinishTransaction(UM_Transaction transaction) { Console.WriteLine("[billing] finished " + transaction.ProductId); }
    }

    public static class UM_InAppService
    {
        public static UM_InAppClient Client { get; } = new UM_InAppClient();
    }
}
