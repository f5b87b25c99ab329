namespace DraleRio.MyModels.Apple
{
    /// <summary>
    /// Entry of latest_receipt_info. expires_date is the store's text, e.g.
    /// "2020-01-01 00:00:00 Etc/GMT".
    /// </summary>
    public class LatestReceiptInfo
    {
        public string expires_date { get; set; }
    }
}
