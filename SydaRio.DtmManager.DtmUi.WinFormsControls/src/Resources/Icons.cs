using System.Drawing;
using System.Resources;
using SydaRio.DtmManager.DtmUi.ResourceAccess;

namespace SydaRio.DtmManager.DtmUi.ResourceAccess
{
    /// <summary>
    /// Access to the framework's embedded images (Resources/Icons.resx).
    /// </summary>
    internal static class IconResources
    {
        private static readonly ResourceManager Manager = new ResourceManager("SydaRio.DtmManager.DtmUi.Resources.Icons", typeof(IconResources).Assembly);

        /// <summary>
        /// The image stored under the id; null if there is none.
        /// </summary>
        internal static Bitmap GetImage(string resourceId)
        {
            return Manager.GetObject(resourceId) as Bitmap;
        }
    }
}

namespace SydaRio.DtmManager.DtmUi.Resources.Icons
{
    /// <summary>
    /// Images of the action area.
    /// </summary>
    public static class ActionAreaIcons
    {
        private static Bitmap _help;

        public static Bitmap Help
        {
            get { return _help ?? (_help = IconResources.GetImage("Help")); }
        }
    }
}

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// Parameter state icons, each loaded once so that they can be compared by reference.
    /// </summary>
    public sealed class ImageLibrary
    {
        private static readonly ImageLibrary TheInstance = new ImageLibrary();

        private ImageLibrary()
        {
            this.Transparent = IconResources.GetImage("Transparent");
            this.Modified = IconResources.GetImage("Modified");
            this.Invalid = IconResources.GetImage("Invalid");
            this.Dynamic = IconResources.GetImage("Dynamic");
            this.Insecure = IconResources.GetImage("Insecure");
        }

        public static ImageLibrary Instance { get { return TheInstance; } }

        public Bitmap Transparent { get; private set; }

        public Bitmap Modified { get; private set; }

        public Bitmap Invalid { get; private set; }

        public Bitmap Dynamic { get; private set; }

        public Bitmap Insecure { get; private set; }
    }
}
