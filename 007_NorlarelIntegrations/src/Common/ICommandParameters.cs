namespace Norlarel.Integrations.Common
{
    /// <summary>
    /// Marker for the optional parameters a caller hands to DocumentSystemClient.Execute along
    /// with a command; a command looks for the concrete type it understands.
    /// </summary>
    public interface ICommandParameters
    {
    }
}
