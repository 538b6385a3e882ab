namespace DordeVia.Model.Client.Transactions
{
    /// <summary>
    /// The kind of a transaction reply, <see cref="StartTransactionResponseData.RespType"/>.
    /// </summary>
    public enum TransactionResponseType
    {
    }
}
