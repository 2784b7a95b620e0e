/*
 * Names the commands the integration can run, grouped by session, navigation, properties,
 * creation, versioning and scripting.
 */
namespace Norlarel.Integrations.Common
{
    public enum Command
    {
        //Session
        Undefined = 0,
        /// <summary>
        /// Members after Undefined count up by one, so LogOn is 1 and CheckinCheckout is 21.
        /// Inserting a member shifts every later value.
        /// </summary>
        LogOn,
        LogOff,
        LogOffCancelAutoLogin,
        //Navigation
        Open,
        ImportNewVersion,
        GetInformation,

        //Properties
        Properties,

        //Creation
        Register,

        //Versioning
        Checkin,
        Checkout,
        CheckoutAndOpen,
        CancelCheckout,
        GetLatestVersion,
        InsertExternalReference,
        Replace,
        OpenCheckoutFolder,
        About,
        UpdateLinks,
        
        //Major scripting feature which uses selection window
        CopyStructure,
        GetSpecificVersion,
        CheckinCheckout
    }
}
