// Plain stand-in for the ad network's Unity plug-in: it does no network work.
// Banner sizes and positions.
namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top = 0,
        Bottom = 1,
        TopLeft = 2,
        TopRight = 3,
        BottomLeft = 4,
        BottomRight = 5,
        Center = 6
    }

    public class AdSize
    {
        /// <summary>A width that fills the screen.</summary>
        public const int FullWidth = -1;

        public static readonly AdSize Banner = new AdSize(320, 50);
        public static readonly AdSize MediumRectangle = new AdSize(300, 250);
        public static readonly AdSize IABBanner = new AdSize(468, 60);
        public static readonly AdSize Leaderboard = new AdSize(728, 90);
        // Full width; the height is picked on the device from the screen's height.
        public static readonly AdSize SmartBanner = new AdSize(FullWidth, 0);

        public AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }
        public int Height { get; private set; }

        internal string Describe()
        {
            return (Width == FullWidth ? "full width" : Width.ToString()) + " x " + (Height == 0 ? "auto" : Height.ToString());
        }
    }
}
