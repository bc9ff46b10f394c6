/*
 * Lists the XML colour schemas embedded in the executing assembly, turns their resource names into
 * sorted display names, and loads one through ColorSchemaManager into a GraphColorSchema. Each
 * schema holds a name, a colour palette and background and plot-area colours. GetColorForIndex
 * maps any series index onto the palette by wrapping every 50 indexes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;

namespace Calrivex.Lib.CP3
{
    /// <summary>
    /// This class is used to define the graphics elements which can be applied
    /// to the GraphEngine. The class can be shared between the Server and Client 
    /// and can be serialized for transmission via WCF. 
    /// </summary>
    [System.Serializable]
    public class GraphColorSchema
    {
        public static List<string> EmbededColorNames
        {
            get
            {
                List<string> returnList = new List<string>();
                string[] splitStrings;
                foreach (string name in EmbededColors)
                {
                    // A name such as "A.Styles.Blue.xml" splits into "A." and "Blue.xml", and
                    // element 1 minus ".xml" gives "Blue". This needs each XML resource name to
                    // have text before "Styles.".
                    splitStrings = name.Split(new String[]{"Styles."}, StringSplitOptions.RemoveEmptyEntries );
                    returnList.Add(splitStrings[1].Replace(".xml", ""));
                }
                // The list is sorted again because removing the prefix can change the order set by
                // EmbededColors.
                returnList.Sort();
                return returnList;
            }

        }
        public static List<string> EmbededColors
        {
            get
            {
                // Get the assembly and read all embedded resources
                Assembly curAsm = Assembly.GetExecutingAssembly();
                string[] resourceNames = curAsm.GetManifestResourceNames();
                
                // Add any xml files to a list
                List<string> returnList = new List<string>();
                foreach (string name in resourceNames)
                {
                    // Lower-casing first makes the extension test ignore case, so ".XML" resources
                    // are listed too.
                    if (name.ToLower().EndsWith(".xml"))
                        returnList.Add(name);
                }
                returnList.Sort();
                return returnList;
            }
        }

        /// <summary>
        /// resourceName must be a full manifest name as returned by EmbededColors, not a display
        /// name from EmbededColorNames.
        /// </summary>
        public static GraphColorSchema LoadFromAssembly(string resourceName)
        {
            // Get the assembly and read all embedded resources
            Assembly curAsm = Assembly.GetExecutingAssembly();
            string[] resourceNames = curAsm.GetManifestResourceNames();

            // Load and display the xml file.
            System.IO.StreamReader reader = 
                new StreamReader(curAsm.GetManifestResourceStream(resourceName));

            ColorSchemaManager xmlManager = new ColorSchemaManager();
            GraphColorSchema schema = xmlManager.LoadGraphSchemaFromXml(reader.ReadToEnd());
            // The reader is closed only after the whole resource text has been read and parsed.
            reader.Close();reader.Dispose();
            return schema;
        }

        private string name;
        private Color[] colors;
        private Color backgroundColor;
        private Color plotAreaColor;

        public GraphColorSchema() { }

        public GraphColorSchema(string name, Color[] colors)
        {
            this.Name = name;
            this.Colors = colors;
        }

        /// <summary>
        /// Chaining to the two-argument constructor sets Name and Colors before the two extra
        /// colours.
        /// </summary>
        public GraphColorSchema(string name, Color[] colors, Color backgroundColor, Color plotAreaColor)
            : this(name,colors)
        {
            this.BackgroundColor = backgroundColor;
            this.PlotAreaColor = plotAreaColor;
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public Color[] Colors
        {
            get { return colors; }
            set { colors = value; }
        }

        public Color BackgroundColor
        {
            get { return backgroundColor; }
            set { backgroundColor = value; }
        }

        public Color PlotAreaColor
        {
            get { return plotAreaColor; }
            set { plotAreaColor = value; }
        }

        /// <summary>
        /// Index 73 takes the else branch, and 73 % 50 gives entry 23. Because indexes 0 to 49 are
        /// used directly, Colors needs at least 50 entries.
        /// </summary>
        public Color GetColorForIndex(int index)
        {
            if (index < 50)
            {
                return this.Colors[index];
            }
            else
            {
                int newIdx = index % 50;
                return this.Colors[newIdx];
            }
        }


 
    }
}
