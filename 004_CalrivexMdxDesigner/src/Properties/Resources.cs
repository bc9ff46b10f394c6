namespace Calrivex.MdxDesigner.Properties
{
    /// <summary>
    /// The assembly's own resources (Properties/Resources.resx).
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("Calrivex.MdxDesigner.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap Cube_Connected
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Cube_Connected"); }
        }
    }
}
