using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Olap;
using Calrivex.Lib.Olap.Mdx;
using Calrivex.Tests.Olap;

namespace Calrivex.Tests.WinControls
{
    /// <summary>
    /// Reports on the OLAP stand-in's sample cube for the controls, and what the cube's data file
    /// says they must show.
    /// </summary>
    internal static class WinControlsFixture
    {
        /// <summary>
        /// A report that runs the MDX over SOAP against the stand-in.
        /// </summary>
        public static Report Report(string mdx)
        {
            Query query = new Query((IQueryCommand)new SimpleMdx(mdx), new XmlaDataProvider(new SoapConnection(OlapServerFixture.SoapData())));
            return new Report(query) { Caption = "Sample" };
        }

        /// <summary>
        /// The keys of the members of a dimension's level (0 the top) that have facts.
        /// </summary>
        public static List<string> KeysWithFacts(string dimension, int level)
        {
            XElement cube = OlapServerFixture.SampleCube();
            Dictionary<string, string> keyOfLeaf = new Dictionary<string, string>();
            foreach (XElement top in cube.Elements("Dimension").First(e => (string)e.Attribute("Name") == dimension).Elements("M"))
                foreach (XElement leaf in top.Elements("M"))
                    keyOfLeaf[(string)leaf.Attribute("Key")] = level == 0 ? (string)top.Attribute("Key") : (string)leaf.Attribute("Key");
            return cube.Elements("Fact").Select(f => keyOfLeaf[(string)f.Attribute(dimension)]).Distinct().ToList();
        }

        /// <summary>
        /// The first control of the type inside the control, depth first.
        /// </summary>
        public static T Find<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T)
                    return (T)c;
                T inner = Find<T>(c);
                if (inner != null)
                    return inner;
            }
            return null;
        }

        /// <summary>
        /// All controls of the type inside the control, depth first.
        /// </summary>
        public static List<T> FindAll<T>(Control parent) where T : Control
        {
            List<T> found = new List<T>();
            foreach (Control c in parent.Controls)
            {
                if (c is T)
                    found.Add((T)c);
                found.AddRange(FindAll<T>(c));
            }
            return found;
        }
    }
}
