/*
 * Event signature carrying OperationChangedEventArgs from a sender object.
 */
namespace Norlarel.Integrations
{
    public delegate void OperationChangedEventHandler(object sender, OperationChangedEventArgs e);
}
