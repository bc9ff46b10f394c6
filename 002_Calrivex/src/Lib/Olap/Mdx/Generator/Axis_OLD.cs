/*
 * Builds the MDX set expression for one query axis from a list of generator elements. Each
 * element's Code is grouped under every cube hierarchy whose unique name it starts with. The
 * groups then become either a single braced set or a CrossJoin or NonEmptyCrossJoin of one set per
 * hierarchy. Options decides the Level suffix, the cross-join function and an optional Distinct
 * wrapper. Options and Cube must both be set before Code is read.
 */
namespace Calrivex.Lib.Olap.Mdx.Generator
{
    using System.Collections.Generic;
    using System.Linq;

    using Calrivex.Lib.Core;
    using Calrivex.Lib.Olap.Structure;

    public class Axis_OLD : IGeneratorElement
    {
        private GeneratorOptions _options;
        private Cube _cube;
        private int _axisIndex;
        private List<IGeneratorElement> _elements;

        public Axis_OLD(int axisIndex)
        {
            this.AxisIndex = axisIndex;
            this.Elements = new List<IGeneratorElement>();
        }

        public GeneratorOptions Options {
            get { return this._options; }
            set { this._options = value; }
        }

        public Cube Cube {
            get { return this._cube; }
            set { this._cube = value; }
        }

        public int AxisIndex {
            get { return this._axisIndex; }
            set { this._axisIndex = value; }
        }

        public List<IGeneratorElement> Elements {
            get { return this._elements; }
            set { this._elements = value; }
        }

        /// <summary>
        /// The expression is regenerated on every read and never cached.
        /// </summary>
        public string Code {
            get {
                return GenerateMDX();
            }
        }

        private string GenerateMDX()
        {
            string mdx = "";

            Dictionary<string, List<string>> d = new Dictionary<string, List<string>>();

            // Elements whose code matches no hierarchy are dropped. An element whose name starts
            // with several hierarchy unique names is added to each of those groups.
            for (int i = 0; i < Elements.Count; i++) {
                IGeneratorElement element = Elements[i];
                string entityName = Elements[i].Code;

                // A Level becomes a member set: ".AllMembers" is appended when Options.AllMembers
                // is set, and ".Members" otherwise.
                if (element is Level)
                {
                    if (Options.AllMembers)
                    {
                        entityName += ".AllMembers";
                    }
                    else
                    {
                        entityName += ".Members";
                    }
                }

                foreach (var dimension in Cube.Dimensions.Values)
                {
                    foreach (var uHierarchyName in dimension.Hierarchies.Values)
                    {
                        var hierarchyName = uHierarchyName.UniqueName;
                        if (entityName.StartsWith(hierarchyName))
                        {
                            if (d.Keys.Contains(hierarchyName))
                            {
                                d[hierarchyName].Add(entityName);
                            }
                            else
                            {
                                d.Add(hierarchyName, new List<string>());
                                d[hierarchyName].Add(entityName);
                            }
                        }
                    }
                }
            }

            // No matching hierarchy gives "{}". One hierarchy lists its grouped entries, so
            // Level elements appear here with the ".Members" or ".AllMembers" suffix.
            if (d.Keys.Count == 0)
            {
                mdx = "{}";
            }

            if (d.Keys.Count == 1)
            {
                List<string> members = d.Values.First();
                mdx = "{";
                for (int i = 0; i < members.Count; i++)
                {
                    mdx += members[i];
                    if (i < members.Count - 1)
                    {
                        mdx += ", ";
                    }
                }
                mdx += "}";
            }
            else if (d.Keys.Count > 1)
            {
                // With several hierarchies, each group becomes its own set inside a cross join.
                // Take the Level [Time].[Year] with AllMembers on, plus [Product].[A], under
                // hierarchies [Time] and [Product]. The result is
                // CrossJoin({[Time].[Year].AllMembers}, {[Product].[A]}), or
                // NonEmptyCrossJoin({[Time].[Year].AllMembers}, {[Product].[A]}, 2) when that
                // option is on.
                if (Options.NonEmptyCrossJoin)
                {
                    mdx = "NonEmptyCrossJoin(";
                }
                else
                {
                    mdx = "CrossJoin(";
                }

                int i = 0;
                foreach (KeyValuePair<string, List<string>> keyValuePair in d)
                {
                    string k = keyValuePair.Key;

                    mdx += "{";
                    int j = 0;
                    foreach (string s in keyValuePair.Value)
                    {
                        mdx += s;
                        if (j < keyValuePair.Value.Count - 1)
                        {
                            mdx += ", ";
                        }
                        j++;
                    }
                    mdx += "}";

                    if (i < d.Keys.Count - 1)
                    {
                        mdx += ", ";
                    }
                    i++;
                }

                // NonEmptyCrossJoin gets the number of sets as its last argument.
                if (Options.NonEmptyCrossJoin && d.Count > 1)
                {
                    mdx += ", " + d.Count.ToString();
                }
                mdx += ")";
            }

            // Distinct wraps whatever was built, including the empty set "{}".
            if (Options.AllowDistinctMembers)
            {
                mdx = "Distinct \n(\n" + mdx + "\n)";
            }
            return mdx;
        }
    }
}
