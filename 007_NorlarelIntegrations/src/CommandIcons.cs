/*
 * Looks up a bitmap for a command by the command's string name and the requested pixel size.
 */
using System;
using System.Drawing;

namespace Norlarel.Integrations
{
    public static class CommandIcons
    {
        public static Bitmap GetIcon(Common.Command command, Int32 size)
        {
            return Norlarel.Common.Icons.GetIcon(command.ToString(), size);
        }
    }
}
