using GMap.NET.WindowsForms;

namespace Calrivex.Lib.WinControls.Maps
{
    /// <summary>
    /// A layer (map overlay) as the layers list shows it; a hidden layer keeps its overlay here.
    /// </summary>
    public class LayerInfo
    {
        public LayerInfo(string name, bool visible)
        {
            Name = name;
            Visible = visible;
        }

        public string Name { get; set; }

        public bool Visible { get; set; }

        internal GMapOverlay Overlay { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// A polygon file as the polygon list shows it, with the number of polygons it brought.
    /// </summary>
    public class PolisInfo
    {
        public PolisInfo(string name, bool visible, int count)
        {
            Name = name;
            Visible = visible;
            Count = count;
        }

        public string Name { get; set; }

        public bool Visible { get; set; }

        public int Count { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
