/*
 * Operations on a document. None is 0 and the others count up by one, so Checkin is 4 and
 * GetUpdatedVersion is 10.
 */
namespace Norlarel.Integrations
{
    public enum Operation
    {
        None = 0,
        GetInformation,
        GetLatestVersion,
        GetSpecificVersion,
        Checkin,
        CheckinKeepCheckedOut,
        Checkout,
        CancelCheckout,
        Properties,
        Replace,
        GetUpdatedVersion
    }
}
