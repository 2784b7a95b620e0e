/*
 * Flags for what an update touches. PropertiesAndReferences is 1 | 2 = 3, and Empty is 0.
 */
using System;

namespace Norlarel.Integrations.Common
{
    [Flags]
    public enum UpdateScope
    {
        Empty = 0,
        Properties = 1,
        References = 2,
        PropertiesAndReferences = References | Properties
    }
}
