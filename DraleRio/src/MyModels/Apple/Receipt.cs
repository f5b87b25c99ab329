namespace DraleRio.MyModels.Apple
{
    /// <summary>
    /// receipt of the store's answer. Only deserialized; no field is read.
    /// </summary>
    public class Receipt
    {
    }
}
