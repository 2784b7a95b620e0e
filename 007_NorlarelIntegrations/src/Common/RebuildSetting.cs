namespace Norlarel.Integrations.Common
{
    public enum RebuildSetting
    {
        /// <summary>
        /// How rebuild is offered, in increasing strictness.
        /// </summary>
        Disabled, //All commands not suppporting rebuild
        AskForRebuild, //All commands supporting rebuild
        RequireRebuild, //All commands
    }
}
