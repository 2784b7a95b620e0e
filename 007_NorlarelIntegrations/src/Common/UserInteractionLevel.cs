/*
 * Values run from 0 to 3, so under [Flags] TryToHideAllDialogs equals both TryToHide members
 * combined, and ShowAllDialogs is 0.
 */
using System;
using System.ComponentModel;

namespace Norlarel.Integrations.Common
{
    [Flags]
    public enum UserInteractionLevel
    {
        [Description("")]
        ShowAllDialogs,
        TryToHideManagedDialogs,
        TryToHideUnderlyingApiDialogs,
        TryToHideAllDialogs
    }
}
