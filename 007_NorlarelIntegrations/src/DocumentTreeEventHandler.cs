/*
 * Event signature carrying DocumentTreeEventArgs from a sender object.
 */
namespace Norlarel.Integrations
{
    public delegate void DocumentTreeEventHandler(object sender,DocumentTreeEventArgs e);
}
