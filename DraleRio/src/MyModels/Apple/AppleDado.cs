/*
 * Holds a status int, an environment string, one receipt, lists of latest receipt and pending
 * renewal entries, and the latest receipt string.
 */
using System.Collections.Generic;

namespace DraleRio.MyModels.Apple
{
    public class AppleDado
    {
        public int status { get; set; }
        public string environment { get; set; }
        public Receipt receipt { get; set; }
        public List<LatestReceiptInfo> latest_receipt_info { get; set; }
        public string latest_receipt { get; set; }
        public List<PendingRenewalInfo> pending_renewal_info { get; set; }
    }
}
