using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;

namespace Calrivex.Lib.WinControls.Repository.Classes
{
    /// <summary>
    /// Where one object of a container sits on the desktop.
    /// </summary>
    public class Element
    {
        private Object mvarObject;
        private Point mvarLocation;

        public Element(Object Item, Point Location)
        {
            mvarObject = Item;
            mvarLocation = Location;
        }

        public Object Object { get { return mvarObject; } }

        public Point Location
        {
            get { return mvarLocation; }
            set { mvarLocation = value; }
        }
    }

    /// <summary>
    /// The desktop layout of a container: one Element per placed object, keyed by the object's
    /// name ignoring case. It is read from and saved to the container's ".organization-cfg" file,
    /// one "x;y;name" line per object.
    /// </summary>
    public class Organization
    {
        public const string Extension = ".organization-cfg";

        private Container mvarContainer;
        private Dictionary<string, Element> mvarElements = new Dictionary<string, Element>();

        public Organization(Container Container)
        {
            mvarContainer = Container;
            Load();
        }

        private string FileName
        {
            get { return mvarContainer.Path + "\\" + Extension; }
        }

        private void Load()
        {
            if (!System.IO.File.Exists(FileName))
                return;
            foreach (string line in System.IO.File.ReadAllLines(FileName))
            {
                string[] parts = line.Split(new char[] { ';' }, 3);
                int x, y;
                if (parts.Length == 3 && int.TryParse(parts[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out x)
                    && int.TryParse(parts[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out y)
                    && mvarContainer.Contains(parts[2]))
                    Add(new Element(mvarContainer[parts[2]], new Point(x, y)));
            }
        }

        public Element this[Object Item]
        {
            get { return mvarElements[Item.Name.ToLower()]; }
        }

        /// <summary>
        /// Places the element's object; a second element for the same name replaces the first.
        /// </summary>
        public void Add(Element Item)
        {
            mvarElements[Item.Object.Name.ToLower()] = Item;
        }

        public bool Contains(Object Item)
        {
            return mvarElements.ContainsKey(Item.Name.ToLower());
        }

        public void Remove(Object Item)
        {
            mvarElements.Remove(Item.Name.ToLower());
        }

        public void Clear()
        {
            mvarElements.Clear();
        }

        /// <summary>
        /// Writes the layout of the objects still in the container; a container whose folder is
        /// gone is not written.
        /// </summary>
        public void Save()
        {
            if (!Directory.Exists(mvarContainer.Path))
                return;
            List<string> lines = new List<string>();
            foreach (Element element in mvarElements.Values)
                if (mvarContainer.Contains(element.Object.Name))
                    lines.Add(string.Format(CultureInfo.InvariantCulture, "{0};{1};{2}", element.Location.X, element.Location.Y, element.Object.Name));
            System.IO.File.WriteAllLines(FileName, lines.ToArray());
        }
    }
}
