namespace Calrivex.AC.Properties
{
    /// <summary>
    /// The program's own images (Properties/Resources.resx).
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("Calrivex.AC.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap BarHeight
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("BarHeight"); }
        }

        internal static global::System.Drawing.Bitmap BarView
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("BarView"); }
        }

        internal static global::System.Drawing.Bitmap BubblesView
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("BubblesView"); }
        }

        internal static global::System.Drawing.Bitmap Designer_32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Designer_32"); }
        }

        internal static global::System.Drawing.Bitmap Save32new
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Save32new"); }
        }

        internal static global::System.Drawing.Bitmap dimdia_32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("dimdia_32"); }
        }

        internal static global::System.Drawing.Bitmap mg_area_16
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("mg_area_16"); }
        }

        internal static global::System.Drawing.Bitmap mg_area_32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("mg_area_32"); }
        }

        internal static global::System.Drawing.Bitmap mg_bar
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("mg_bar"); }
        }

        internal static global::System.Drawing.Bitmap mg_bar_16
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("mg_bar_16"); }
        }

        internal static global::System.Drawing.Bitmap mg_bar_horizontal_16
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("mg_bar_horizontal_16"); }
        }

        internal static global::System.Drawing.Bitmap mg_bar_horizontal_32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("mg_bar_horizontal_32"); }
        }

        internal static global::System.Drawing.Bitmap mg_barnumeric_16
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("mg_barnumeric_16"); }
        }

        internal static global::System.Drawing.Bitmap mg_barnumeric_32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("mg_barnumeric_32"); }
        }

        internal static global::System.Drawing.Bitmap mg_barpercentage_16
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("mg_barpercentage_16"); }
        }

        internal static global::System.Drawing.Bitmap mg_barpercentage_32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("mg_barpercentage_32"); }
        }

        internal static global::System.Drawing.Bitmap mg_inverted_16
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("mg_inverted_16"); }
        }

        internal static global::System.Drawing.Bitmap mg_line_16_1
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("mg_line_16_1"); }
        }

        internal static global::System.Drawing.Bitmap mg_line_32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("mg_line_32"); }
        }

        internal static global::System.Drawing.Bitmap mg_mergecolumns16
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("mg_mergecolumns16"); }
        }

        internal static global::System.Drawing.Bitmap mg_mergerows_16
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("mg_mergerows_16"); }
        }

        internal static global::System.Drawing.Bitmap mg_none_16
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("mg_none_16"); }
        }

        internal static global::System.Drawing.Bitmap mg_none_32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("mg_none_32"); }
        }

        internal static global::System.Drawing.Bitmap mg_normalize
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("mg_normalize"); }
        }

        internal static global::System.Drawing.Bitmap mg_numeric
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("mg_numeric"); }
        }

        internal static global::System.Drawing.Bitmap mg_numeric_32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("mg_numeric_32"); }
        }

        internal static global::System.Drawing.Bitmap mg_pin_16
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("mg_pin_16"); }
        }

        internal static global::System.Drawing.Bitmap mg_pin_32_1
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("mg_pin_32_1"); }
        }

        internal static global::System.Drawing.Bitmap mg_refresh
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("mg_refresh"); }
        }

        internal static global::System.Drawing.Bitmap mg_schema_16_1
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("mg_schema_16_1"); }
        }

        internal static global::System.Drawing.Bitmap mg_settings
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("mg_settings"); }
        }

        internal static global::System.Drawing.Bitmap mg_stacked_16
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("mg_stacked_16"); }
        }
    }
}
