/*
 * Gives typed access to three bitmaps embedded under LorusFree.Properties.Resources; each property
 * looks its image up again on every read and gives null if it is missing.
 */
using System.Drawing;
using System.Resources;

namespace LorusFree.Properties
{
    internal static class Resources
    {
        private static readonly ResourceManager _resourceManager = new ResourceManager("LorusFree.Properties.Resources", typeof(Resources).Assembly);

        internal static Bitmap FLPOL => (Bitmap)_resourceManager.GetObject("FLPOL");
        internal static Bitmap FLGGERM => (Bitmap)_resourceManager.GetObject("FLGGERM");
        internal static Bitmap FLGUK => (Bitmap)_resourceManager.GetObject("FLGUK");
    }
}
