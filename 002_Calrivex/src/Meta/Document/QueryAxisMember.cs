/*
 * Describes one member placed on a query axis: its type; the dimension, hierarchy and level it
 * belongs to; its unique name; tuple and MDX expression strings; calculated-member settings such
 * as format string and solve order; related parent members; a descendant level; and member
 * functions. All values live as named entries in the GenericConfiguration store, and each property
 * passes through GetValue<T> and SetValue with a key equal to its name. ToString expands the
 * ParentMembers and MemberFunctions lists into indexed blocks built from each element's own
 * ToString, and writes every other non-null entry as a 'key:value;' line.
 */
using System;
using System.Collections.Generic;

using Calrivex.Lib.Configuration;

namespace Calrivex.Meta.Document
{
    /// <summary>
    /// Member axis description
    /// </summary>
    public class QueryAxisMember : GenericConfiguration
    {
        /// <summary>
        /// Type holds an AxisMemberType value; nothing in this class makes the other entries depend
        /// on it.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual AxisMemberType Type
        {
            get { return base.GetValue<AxisMemberType>("Type"); }
            set { SetValue("Type", value); }
        }
        
        
        [CalrivexIgnoreProperty]
        public virtual String DimensionUniqueName
        {
            get { return base.GetValue<String>("DimensionUniqueName"); }
            set { SetValue("DimensionUniqueName", value); }
        }
        
        
        [CalrivexIgnoreProperty]
        public virtual String HierarchyUniqueName
        {
            get { return base.GetValue<String>("HierarchyUniqueName"); }
            set { SetValue("HierarchyUniqueName", value); }
        }
        
        
        [CalrivexIgnoreProperty]
        public virtual String LevelUniqueName
        {
            get { return base.GetValue<String>("LevelUniqueName"); }
            set { SetValue("LevelUniqueName", value); }
        }
        
        
        /// <summary>
        /// LevelDepth is an Int32 entry stored independently of the string LevelUniqueName above;
        /// this class does not check that the two describe the same level.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual Int32 LevelDepth
        {
            get { return base.GetValue<Int32>("LevelDepth"); }
            set { SetValue("LevelDepth", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String UniqueName
        {
            get { return base.GetValue<String>("UniqueName"); }
            set { SetValue("UniqueName", value); }
        }


        /// <summary>
        /// Direction, DateShift and DateFormat mirror the entries ParentMember carries under the
        /// same names and types.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual DirectionOptionEnum Direction
        {
            get { return base.GetValue<DirectionOptionEnum>("Direction"); }
            set { SetValue("Direction", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String DateShift
        {
            get { return base.GetValue<String>("DateShift"); }
            set { SetValue("DateShift", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String DateFormat
        {
            get { return base.GetValue<String>("DateFormat"); }
            set { SetValue("DateFormat", value); }
        }


        /// <summary>
        /// The Tuple entries below are plain strings. TupleHierarchies and TupleDimensions are
        /// single strings, not lists, so ToString prints each as one 'key:value;' line.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual String TupleCaption
        {
            get { return base.GetValue<String>("TupleCaption"); }
            set { SetValue("TupleCaption", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String TupleUniqueName
        {
            get { return base.GetValue<String>("TupleUniqueName"); }
            set { SetValue("TupleUniqueName", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String TupleHierarchies
        {
            get { return base.GetValue<String>("TupleHierarchies"); }
            set { SetValue("TupleHierarchies", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String TupleDimensions
        {
            get { return base.GetValue<String>("TupleDimensions"); }
            set { SetValue("TupleDimensions", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String TupleWithExpression
        {
            get { return base.GetValue<String>("TupleWithExpression"); }
            set { SetValue("TupleWithExpression", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String TupleWithExpressionStrings
        {
            get { return base.GetValue<String>("TupleWithExpressionStrings"); }
            set { SetValue("TupleWithExpressionStrings", value); }
        }


        /// <summary>
        /// The key string matches the property name IsCalcualted letter for letter, so the getter
        /// and setter share one entry; IsCalculatedMember below is a separate entry.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual Boolean IsCalcualted
        {
            get { return base.GetValue<Boolean>("IsCalcualted"); }
            set { SetValue("IsCalcualted", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String DisplayName
        {
            get { return base.GetValue<String>("DisplayName"); }
            set { SetValue("DisplayName", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String MeasureGroup
        {
            get { return base.GetValue<String>("MeasureGroup"); }
            set { SetValue("MeasureGroup", value); }
        }
        
        
        [CalrivexIgnoreProperty]
        public virtual Boolean IsMemberProperty
        {
            get { return base.GetValue<Boolean>("IsMemberProperty"); }
            set { SetValue("IsMemberProperty", value); }
        }
        
        
        [CalrivexIgnoreProperty]
        public virtual Boolean IsCalculatedMember
        {
            get { return base.GetValue<Boolean>("IsCalculatedMember"); }
            set { SetValue("IsCalculatedMember", value); }
        }
        
        
        [CalrivexIgnoreProperty]
        public virtual String Name
        {
            get { return base.GetValue<String>("Name"); }
            set { SetValue("Name", value); }
        }
        
        
        [CalrivexIgnoreProperty]
        public virtual String MemberExpression
        {
            get { return base.GetValue<String>("MemberExpression"); }
            set { SetValue("MemberExpression", value); }
        }
        
        
        [CalrivexIgnoreProperty]
        public virtual String MDXWithAll
        {
            get { return base.GetValue<String>("MDXWithAll"); }
            set { SetValue("MDXWithAll", value); }
        }
        
        
        [CalrivexIgnoreProperty]
        public virtual String WithMemberExpression
        {
            get { return base.GetValue<String>("WithMemberExpression"); }
            set { SetValue("WithMemberExpression", value); }
        }
        
        
        [CalrivexIgnoreProperty]
        public virtual String FormatString
        {
            get { return base.GetValue<String>("FormatString"); }
            set { SetValue("FormatString", value); }
        }
        
        
        /// <summary>
        /// SolveOrder is stored as a string, not a number, and ToString prints it unchanged.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual String SolveOrder
        {
            get { return base.GetValue<String>("SolveOrder"); }
            set { SetValue("SolveOrder", value); }
        }
        
        
        [CalrivexIgnoreProperty]
        public virtual String TupleMDX
        {
            get { return base.GetValue<String>("TupleMDX"); }
            set { SetValue("TupleMDX", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String MeasureTupleHierarchies
        {
            get { return base.GetValue<String>("MeasureTupleHierarchies"); }
            set { SetValue("MeasureTupleHierarchies", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String TupleWithMDX
        {
            get { return base.GetValue<String>("TupleWithMDX"); }
            set { SetValue("TupleWithMDX", value); }
        }


        /// <summary>
        /// ParentMembers holds ParentMember objects. ToString recognizes this list by its element
        /// type and prints each element under its index.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual IList<ParentMember> ParentMembers
        {
            get { return base.GetValue<IList<ParentMember>>("ParentMembers"); }
            set { SetValue("ParentMembers", value); }
        }

        /// <summary>
        /// DescendantLevel is a single object, not a list, so ToString writes it through its own
        /// ToString on one 'key:value;' line.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual DescendantLevel DescendantLevel
        {
            get { return base.GetValue<DescendantLevel>("DescendantLevel"); }
            set { SetValue("DescendantLevel", value); }
        }


        /// <summary>
        /// MemberFunctions holds Function objects and is the second list type that ToString expands
        /// element by element.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual IList<Function> MemberFunctions
        {
            get { return base.GetValue<IList<Function>>("MemberFunctions"); }
            set { SetValue("MemberFunctions", value); }
        }

        // to string method

        public override String ToString()
        {
            // Starts empty, so an instance with no non-null entries returns an empty string.
            String result = String.Empty;

            foreach (String key in Values.Keys)
            {
                // Null entries are skipped before any type test, so a list stored as null never
                // produces a header line.
                if (Values[key] == null)
                {
                    continue;
                }

                else if (Values[key] is IList<ParentMember>)
                {
                    // Each parent member is written as '[i]:', CRLF, a space, its
                    // ParentMember.ToString text and ', '. That text already ends in ';' CRLF, so
                    // a block reads like '[0]:' CRLF ' MemberCaption:Q1;' CRLF ', '.
                    result += String.Format("{0}:\r\n", key);

                    Int32 c = ((IList<ParentMember>)Values[key]).Count;
                    // The loop stops before the last element so that element can end with ';'
                    // instead of ', '; with one parent member it runs zero times.
                    for (Int32 i = 0; i < c - 1; i++)
                    {
                        result += String.Format("[{0}]:\r\n {1}, ", i, ((IList<ParentMember>)Values[key])[i].ToString());
                    }

                    // For c = 2 the last block is '[1]:', CRLF, a space, the second element's text
                    // and ';' CRLF. For c = 0 only ';' CRLF follows the header and index c - 1 is
                    // never read.
                    result += c > 0 ? String.Format("[{0}]:\r\n {1};\r\n", c - 1, ((IList<ParentMember>)Values[key])[c - 1].ToString()) : ";\r\n";
                }

                else if (Values[key] is IList<Function>)
                {
                    // Member functions use the same indexed layout, with each element's text taken
                    // from Function.ToString.
                    result += String.Format("{0}:\r\n", key);

                    Int32 c = ((IList<Function>)Values[key]).Count;
                    for (Int32 i = 0; i < c - 1; i++)
                    {
                        result += String.Format("[{0}]:\r\n {1}, ", i, ((IList<Function>)Values[key])[i].ToString());
                    }

                    result += c > 0 ? String.Format("[{0}]:\r\n {1};\r\n", c - 1, ((IList<Function>)Values[key])[c - 1].ToString()) : ";\r\n";
                }

                else
                {
                    // All remaining values, such as strings, flags, LevelDepth and the enum in
                    // Type, are written as 'key:value;' plus CRLF.
                    result += String.Format("{0}:{1};\r\n", key, Values[key].ToString());
                }
            }

            return result;
        }
    }
}
