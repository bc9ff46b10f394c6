using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Calrivex.Lib.Core;
using Calrivex.Lib.Factory;
using Calrivex.Lib.Olap;

namespace Calrivex.Tests.Olap
{
    /// <summary>
    /// The OLAP stand-in server that .ci/run starts (address in CALRIVEX_OLAP_URL), the program's
    /// two connections to its sample cube, and the fact sums read from the cube's data file.
    /// </summary>
    internal static class OlapServerFixture
    {
        public static string Url
        {
            get { return Environment.GetEnvironmentVariable("CALRIVEX_OLAP_URL") ?? "http://127.0.0.1:18731/xmla"; }
        }

        public static OlapConnectionData AdomdData()
        {
            return new OlapConnectionData(Url, "Sample", "Sales") { Caption = "Sample" };
        }

        public static SoapConnectionData SoapData()
        {
            return new SoapConnectionData { Uri = Url, Catalog = "Sample", Cube = "Sales", Caption = "Sample" };
        }

        /// <summary>Both connections as ConnectionFactory makes them.</summary>
        public static IEnumerable<IConnection> Connections()
        {
            yield return new ConnectionFactory().NewConnection("adomd", AdomdData());
            yield return new ConnectionFactory().NewConnection("soap", SoapData());
        }

        /// <summary>
        /// Sum of a measure over the fact rows of SampleCube.xml, per pair of top-level keys of two
        /// dimensions (a fact's leaf key is mapped to its top-level parent).
        /// </summary>
        public static Dictionary<Tuple<string, string>, double> Sums(string measure, string dimension1, string dimension2)
        {
            XElement cube = SampleCube();
            Func<string, Dictionary<string, string>> tops = d => cube.Elements("Dimension").First(e => (string)e.Attribute("Name") == d)
                .Elements("M").SelectMany(top => top.Elements("M").Select(leaf => new { Leaf = (string)leaf.Attribute("Key"), Top = (string)top.Attribute("Key") }))
                .ToDictionary(p => p.Leaf, p => p.Top);
            Dictionary<string, string> top1 = tops(dimension1), top2 = tops(dimension2);
            return cube.Elements("Fact")
                .GroupBy(f => Tuple.Create(top1[(string)f.Attribute(dimension1)], top2[(string)f.Attribute(dimension2)]))
                .ToDictionary(g => g.Key, g => g.Sum(f => double.Parse((string)f.Attribute(measure), System.Globalization.CultureInfo.InvariantCulture)));
        }

        /// <summary>The cube of the stand-in's data file, stubs/OlapServer/SampleCube.xml.</summary>
        public static XElement SampleCube()
        {
            string dir = NUnit.Framework.TestContext.CurrentContext.TestDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "OlapServer", "SampleCube.xml")))
                dir = Path.GetDirectoryName(dir);
            return XDocument.Load(Path.Combine(dir, "stubs", "OlapServer", "SampleCube.xml")).Root.Element("Cube");
        }

        /// <summary>The key of a member unique name such as [Date].[Calendar].[Year].&amp;[2023].</summary>
        public static string Key(string uniqueName)
        {
            int at = uniqueName.LastIndexOf("&[", StringComparison.Ordinal);
            return uniqueName.Substring(at + 2, uniqueName.Length - at - 3);
        }
    }
}
