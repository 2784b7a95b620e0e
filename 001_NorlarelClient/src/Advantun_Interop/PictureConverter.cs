using System.Drawing;

namespace Norlarel.Client.Advantun_Interop
{
    internal static class PictureConverter
    {
        /// <summary>
        /// The vault hands pictures over as images; anything else gives null.
        /// </summary>
        public static Image GetImage(object picture)
        {
            return picture as Image;
        }
    }
}
