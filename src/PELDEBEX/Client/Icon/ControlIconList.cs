/*
 * Shares one ImageList, built on its first read with two blank 16 by 16 bitmaps whose positions
 * match the Event and Delete indexes.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PELDEBEX.Client.Icon
{
    /// <summary>The controls' icons. They are blank placeholders until the real ones are drawn.</summary>
    public static class ControlIconList
    {
        public const int Event = 0;
        public const int Delete = 1;

        static ImageList s_imageList;

        public static ImageList ImageList
        {
            get
            {
                if (s_imageList == null)
                {
                    s_imageList = new ImageList();
                    // The order of adding fixes the indexes: this image is 0 (Event), and the next
                    // is 1 (Delete).
                    s_imageList.Images.Add(new Bitmap(16, 16));
                    s_imageList.Images.Add(new Bitmap(16, 16));
                }
                return s_imageList;
            }
        }
    }
}
