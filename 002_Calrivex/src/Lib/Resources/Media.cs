using System.Drawing;
using System.IO;

namespace Calrivex.Lib.Resources
{
    /// <summary>
    /// The images and icons the controls and the programs show. The art itself is missing, so
    /// each one is a blank (transparent) placeholder of its size; every call gives a new instance.
    /// </summary>
    public static class Media
    {
        private static Bitmap Blank(int width, int height)
        {
            return new Bitmap(width, height);
        }

        /// <summary>
        /// A transparent icon, read from an .ico image built in memory (32 bits per pixel).
        /// </summary>
        private static Icon BlankIcon(int size)
        {
            int pixels = size * size * 4;
            int mask = ((size + 31) / 32) * 4 * size;
            int imageSize = 40 + pixels + mask;
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            // ICONDIR and one ICONDIRENTRY
            w.Write((short)0);
            w.Write((short)1);
            w.Write((short)1);
            w.Write((byte)size);
            w.Write((byte)size);
            w.Write((byte)0);
            w.Write((byte)0);
            w.Write((short)1);
            w.Write((short)32);
            w.Write(imageSize);
            w.Write(22);
            // BITMAPINFOHEADER (height counts the XOR and AND bitmaps)
            w.Write(40);
            w.Write(size);
            w.Write(size * 2);
            w.Write((short)1);
            w.Write((short)32);
            w.Write(0);
            w.Write(pixels + mask);
            w.Write(0);
            w.Write(0);
            w.Write(0);
            w.Write(0);
            w.Write(new byte[pixels]);
            byte[] and = new byte[mask];
            for (int i = 0; i < and.Length; i++) and[i] = 0xFF;
            w.Write(and);
            w.Flush();
            ms.Position = 0;
            return new Icon(ms);
        }

        // Viewer caption strips and splitters
        public static Bitmap trakica_plava { get { return Blank(16, 25); } }
        public static Bitmap trakica_zuta { get { return Blank(16, 25); } }
        public static Bitmap trakica_crvena { get { return Blank(16, 25); } }
        public static Bitmap trakica_zelena { get { return Blank(16, 25); } }
        public static Bitmap splitter_vertical { get { return Blank(5, 16); } }
        public static Bitmap splitter_horizontal { get { return Blank(16, 5); } }
        public static Icon Grip2003_H { get { return BlankIcon(16); } }
        public static Icon Grip2003_V { get { return BlankIcon(16); } }

        // OLAP elements
        public static Bitmap Olap_Cube { get { return Blank(16, 16); } }
        public static Bitmap Olap_DimensionMeasures { get { return Blank(16, 16); } }
        public static Bitmap Olap_DimensionParentChild { get { return Blank(16, 16); } }
        public static Bitmap Olap_DrillDownSet { get { return Blank(16, 16); } }
        public static Bitmap Olap_DrillSetMember { get { return Blank(16, 16); } }
        public static Bitmap Olap_HeirarchyAttribute { get { return Blank(16, 16); } }
        public static Bitmap Olap_HeirarchyParent { get { return Blank(16, 16); } }
        public static Bitmap Olap_HeirarchyRegular { get { return Blank(16, 16); } }
        public static Bitmap Olap_Hierarchy { get { return Blank(16, 16); } }

        // Repository files
        public static Icon _1_ABC { get { return BlankIcon(32); } }
        public static Icon _1_Dynamic { get { return BlankIcon(32); } }
        public static Icon _1_Static { get { return BlankIcon(32); } }
        public static Icon _1_Designer { get { return BlankIcon(32); } }
        public static Icon _1_Dash { get { return BlankIcon(32); } }
        public static Icon KontrolniPanelCrveni { get { return BlankIcon(32); } }
        public static Icon Document32 { get { return BlankIcon(32); } }
        public static Icon BrokenShorcut { get { return BlankIcon(32); } }
        public static Icon General_LocalRepository { get { return BlankIcon(32); } }
        public static Bitmap ShortcutLarge { get { return Blank(16, 16); } }
        public static Bitmap CopyReplaceArrow { get { return Blank(16, 16); } }

        // Menu images
        public static Bitmap OpenSelectedItem { get { return Blank(16, 16); } }
        public static Bitmap Cut { get { return Blank(16, 16); } }
        public static Bitmap Copy { get { return Blank(16, 16); } }
        public static Bitmap Delete16HOT { get { return Blank(16, 16); } }
        public static Bitmap Properties { get { return Blank(16, 16); } }
        public static Bitmap book { get { return Blank(16, 16); } }
        public static Bitmap designer_cfg { get { return Blank(16, 16); } }
        public static Bitmap controlPanel_cfg { get { return Blank(16, 16); } }
        public static Bitmap info_red { get { return Blank(48, 48); } }
        public static Bitmap ViewAllPages_32x32 { get { return Blank(32, 32); } }
    }
}
