/*
 * Builds an MdxStructure for MDX generation from a CubePlayer QueryAxes description.
 * GenerateMdxStructure first loads the cube named by MetaCube. It then walks the column, row, data
 * and filter members in that order, turning each into a partial OLAP element. Each element's
 * parent chain copies only the unique names of the matching dimension, hierarchy and level found
 * in the loaded cube. Data members go to Axis0 when MeasuresInColumn is true and to Axis1
 * otherwise, after the column or row members. MetaCube and QueryAxes must be set before
 * generating.
 */
using System;

using Calrivex.Meta.Document;

using Calrivex.Lib.Olap;
using Calrivex.Lib.Olap.Core;
using Calrivex.Lib.Olap.Structure;
using Calrivex.Lib.Olap.MDX.Generator;
using Calrivex.Lib.Olap.Mdx.Generator;

using Calrivex.Lib.Factory;


namespace Calrivex.Lib.Compatibility.CubePlayer {
    public class CubePlayerMdxStructureCreator {
        /// <summary>
        /// Supplies the column, row, data and filter members read by GenerateMdxStructure.
        /// </summary>
        private QueryAxes queryAxes;
        /// <summary>
        /// Replaced by CreateCube on each GenerateMdxStructure call and searched by GetCubeElement
        /// to build parent chains.
        /// </summary>
        private Cube cube;
        private MetaCube metaCube;
        /// <summary>
        /// Defaults to false, so data members land on the row axis unless a caller sets
        /// MeasuresInColumn.
        /// </summary>
        private bool measuresInColumn = false;
        
        
        #region Constructors

        public CubePlayerMdxStructureCreator(QueryAxes qa) {
            queryAxes = qa;
        }

        /// <summary>
        /// Leaves QueryAxes and MetaCube null; both must be assigned through the properties before
        /// GenerateMdxStructure is called.
        /// </summary>
        public CubePlayerMdxStructureCreator() { }

        #endregion


        #region Properties

        public QueryAxes QueryAxes {
            get { return queryAxes; }
            set { queryAxes = value; }
        }

        public MetaCube MetaCube {
            get { return metaCube; }
            set { metaCube = value; }
        }

        /// <summary>
        /// Measures in Axis0 - yes/no
        /// </summary>
        public bool MeasuresInColumn {
            get { return measuresInColumn; }
            set { measuresInColumn = value; }
        }
        #endregion


        /// <summary>
        /// Elements keep the iteration order within each axis. For example, with MeasuresInColumn
        /// true, two column members and one data member, Axis0 holds the two column elements
        /// followed by the measure.
        /// </summary>
        public MdxStructure GenerateMdxStructure () {
            MdxStructure mdx_structure = new MdxStructure();

            // Has to run before any GetCubeElement call, because the lookups walk cube.Dimensions.
            // A fresh cube is loaded on every call.
            CreateCube();

            // axis0 columns
            foreach (QueryAxisMember qam in queryAxes.ColumnAxisMembers) {
                QueryAxisMember query_axis_member = qam;
                IOlapElement cube_element = GetCubeElement(query_axis_member);
                mdx_structure.Axis0.Add( new MdxDesignElement( cube_element ));
            }


            // axis1 rows
            foreach (QueryAxisMember qam in queryAxes.RowAxisMembers) {
                QueryAxisMember query_axis_member = qam;
                IOlapElement cube_element = GetCubeElement(query_axis_member);
                mdx_structure.Axis1.Add(new MdxDesignElement(cube_element));
            }


            // data axis ...
            if (measuresInColumn) {
                foreach (QueryAxisMember qam in queryAxes.DataAxisMembers) {
                    QueryAxisMember query_axis_member = qam;
                    IOlapElement cube_element = GetCubeElement(query_axis_member);
                    mdx_structure.Axis0.Add(new MdxDesignElement(cube_element));
                }
            } else {
                foreach (QueryAxisMember qam in queryAxes.DataAxisMembers) {
                    QueryAxisMember query_axis_member = qam;
                    IOlapElement cube_element = GetCubeElement(query_axis_member);
                    mdx_structure.Axis1.Add(new MdxDesignElement(cube_element));
                }
            }


            // where axis
            foreach (QueryAxisMember qam in queryAxes.FilterAxisMembers) {
                QueryAxisMember query_axis_member = qam;
                IOlapElement cube_element = GetCubeElement(query_axis_member);
                mdx_structure.Where.Add(new MdxDesignElement(cube_element));
            }

            return mdx_structure;
        }

        private void CreateCube () {
            // Reads all three connection names from metaCube, so MetaCube must be set before this
            // point.
            OlapConnection conn = new OlapConnection(metaCube.ServerName, metaCube.DataBaseName, metaCube.CubeName);
            CubeFactory cubeFactory = new CubeFactory();
            cube = cubeFactory.CreateCube(conn);
        }

        // IOlapElements in MDX Structure must be partial (not complete cube element) to be transformed into MDX
        private IOlapElement GetCubeElement(QueryAxisMember qam) {
            // Stays null for any AxisMemberType other than Level, Member or Measure. Such a null
            // is passed straight to the MdxDesignElement constructor.
            IOlapElement element = null;

            switch (qam.Type) {
                case AxisMemberType.Level:
                    // A level gets a two-step parent chain, hierarchy then dimension. The level
                    // itself is not looked up in the cube.
                    Level level = new Level();
                    level.UniqueName = qam.LevelUniqueName;
                    element = level;
                    // Both Name and Caption take qam.Name.
                    element.Name = qam.Name;
                    element.Caption = qam.Name;

                    // If no dimension or hierarchy matches, level.Parent is never assigned. The
                    // level is then returned carrying only its unique name, name and caption.
                    foreach (Dimension dimension in cube.Dimensions) {
                        Dimension temp_dimension = dimension;
                        // search dimension for the axis member
                        if (qam.DimensionUniqueName.Equals(temp_dimension.UniqueName)) {
                            foreach (Hierarchy hierarchy in temp_dimension.Hierarchies) {
                                Hierarchy temp_hierarchy = hierarchy;
                                // search hierarchy for the axis member
                                if (qam.HierarchyUniqueName.Equals(temp_hierarchy.UniqueName)) {
                                    // New objects that carry only UniqueName give the partial
                                    // elements the MDX transformation expects, instead of the full
                                    // cube objects.
                                    Dimension cloned_dimension = new Dimension();
                                    cloned_dimension.UniqueName = temp_dimension.UniqueName;
                                    Hierarchy cloned_hierarchy = new Hierarchy();
                                    cloned_hierarchy.UniqueName = temp_hierarchy.UniqueName;
                                    // parent of axis member = hierarchy
                                    level.Parent = cloned_hierarchy;
                                    // parent of hierarchy = dimension
                                    cloned_hierarchy.Parent = cloned_dimension;
                                    // Stops at the first hierarchy with an equal unique name, so
                                    // later duplicates are ignored.
                                    break;
                                }
                            }
                            // Leaves the dimension loop after the first dimension whose unique
                            // name matches, whether or not a hierarchy matched inside it.
                            break;
                        }
                    }
                    break;
                case AxisMemberType.Member:
                    // A member gets a three-step parent chain of level, hierarchy and dimension.
                    // That chain is only built when the dimension, hierarchy and level names all
                    // match.
                    Member member = new Member();
                    member.UniqueName = qam.UniqueName;
                    element = member;
                    element.Name = qam.Name;
                    element.Caption = qam.Name;
                    foreach (Dimension dimension in cube.Dimensions) {
                        Dimension temp_dimension = dimension;
                        // search dimension for the axis member
                        if (qam.DimensionUniqueName.Equals(temp_dimension.UniqueName)) {
                            foreach (Hierarchy hierarchy in temp_dimension.Hierarchies) {
                                Hierarchy temp_hierarchy = hierarchy;
                                // search hierarchy for the axis member
                                if (qam.HierarchyUniqueName.Equals(temp_hierarchy.UniqueName)) {
                                    // The level match uses qam.LevelUniqueName. A member whose
                                    // level is absent from the matched hierarchy keeps no parent.
                                    foreach (Level level_ in temp_hierarchy.Levels) {
                                        // search level for the axis member
                                        Level temp_level = level_;
                                        if (temp_level.UniqueName.Equals(qam.LevelUniqueName)) {
                                            // Only unique names are copied, so the member's
                                            // ancestors share no references with the loaded cube.
                                            Dimension cloned_dimension = new Dimension();
                                            cloned_dimension.UniqueName = temp_dimension.UniqueName;
                                            Hierarchy cloned_hierarchy = new Hierarchy();
                                            cloned_hierarchy.UniqueName = temp_hierarchy.UniqueName;
                                            Level cloned_level = new Level();
                                            cloned_level.UniqueName = temp_level.UniqueName;
                                            // parent of axis member = level
                                            member.Parent = cloned_level;
                                            // parent of level = hierarchy
                                            cloned_level.Parent = cloned_hierarchy;
                                            // parent of hierarchy = dimension
                                            cloned_hierarchy.Parent = cloned_dimension;
                                            // Each break exits one loop level, so after the first
                                            // full match the search ends.
                                            break;
                                        }
                                    }
                                    break;
                                }
                            }
                            break;
                        }
                    }
                    break;
                case AxisMemberType.Measure:
                    // A measure is resolved like a member, through matching dimension, hierarchy
                    // and level unique names taken from the query member.
                    Measure measure = new Measure();
                    measure.UniqueName = qam.UniqueName;
                    element = measure;
                    element.Name = qam.Name;
                    element.Caption = qam.Name;
                    foreach (Dimension dimension in cube.Dimensions) {
                        Dimension temp_dimension = dimension;
                        if (qam.DimensionUniqueName.Equals(temp_dimension.UniqueName)) {
                            foreach (Hierarchy hierarchy in temp_dimension.Hierarchies) {
                                Hierarchy temp_hierarchy = hierarchy;
                                if (qam.HierarchyUniqueName.Equals(temp_hierarchy.UniqueName)) {
                                    foreach (Level level_ in temp_hierarchy.Levels) {
                                        Level temp_level = level_;
                                        if (qam.LevelUniqueName.Equals(temp_level.UniqueName)) {
                                            Dimension cloned_dimension = new Dimension();
                                            cloned_dimension.UniqueName = temp_dimension.UniqueName;
                                            Hierarchy cloned_hierarchy = new Hierarchy();
                                            cloned_hierarchy.UniqueName = temp_hierarchy.UniqueName;
                                            Level cloned_level = new Level();
                                            cloned_level.UniqueName = temp_level.UniqueName;
                                            // These links are set top-down, whereas the member
                                            // case sets them bottom-up. The order is irrelevant
                                            // because each link is a plain reference assignment
                                            // between objects already created.
                                            cloned_hierarchy.Parent = cloned_dimension;
                                            cloned_level.Parent = cloned_hierarchy;
                                            measure.Parent = cloned_level;
                                            break;
                                        }
                                    }
                                    break;
                                }
                            }
                            break;
                        }
                    }
                    break;
            }
            // The returned element is the new Level, Member or Measure. Its Parent is set only
            // when the cube search succeeded.
            return element;
        }
    }
}
