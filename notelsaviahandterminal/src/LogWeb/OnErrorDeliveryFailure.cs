/*
 * Three named delivery-failure options, numbered 0 through 2.
 */
namespace no.telsavia.handterminal.LogWeb
{
    public enum OnErrorDeliveryFailure
    {
        None = 0,
        ShowMessage = 1,
        ThrowException = 2,
    }
}
