namespace DraleRio.MyModels.Apple
{
    /// <summary>
    /// Entry of pending_renewal_info. Only deserialized; no field is read.
    /// </summary>
    public class PendingRenewalInfo
    {
    }
}
