/*
 * Describes a query: the command text, flags for non-empty crossjoin, discarding empty rows and
 * columns, and all members; the measure position; layout, property and rule text; a list of
 * parameters; and a list of inner queries. All of these are kept as named entries in the
 * GenericConfiguration store. Each property maps to an entry whose key equals its name, through
 * GetValue<T> and SetValue. ToString renders the store as text and expands the parameter and
 * inner-query lists into indexed blocks built from each element's own ToString, so a
 * MetaQueryParameter shows up as its own multi-line 'key:value;' listing.
 */
using System;
using System.Collections.Generic;

using Calrivex.Lib.Configuration;


namespace Calrivex.Meta.Document
{
    /// <summary>
    /// Query description
    /// </summary>
    public class MetaQuery : GenericConfiguration
    {
        /// <summary>
        /// MDX-запрос
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual String Command
        {
            get { return base.GetValue<String>("Command"); }
            set { SetValue("Command", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual Boolean NonEmptyCrossjoin
        {
            get { return base.GetValue<Boolean>("NonEmptyCrossjoin"); }
            set { SetValue("NonEmptyCrossjoin", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual Boolean DiscardEmptyRows
        {
            get { return base.GetValue<Boolean>("DiscardEmptyRows"); }
            set { SetValue("DiscardEmptyRows", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual Boolean DiscardEmptyColumns
        {
            get { return base.GetValue<Boolean>("DiscardEmptyColumns"); }
            set { SetValue("DiscardEmptyColumns", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual Boolean AllMembers
        {
            get { return base.GetValue<Boolean>("AllMembers"); }
            set { SetValue("AllMembers", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String MeasurePosition
        {
            get { return base.GetValue<String>("MeasurePosition"); }
            set { SetValue("MeasurePosition", value); }
        }


        /// <summary>
        /// QueryInternalQueries is a plain string entry, separate from the InnerQueries list below,
        /// and ToString prints it as an ordinary 'key:value;' line.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual String QueryInternalQueries
        {
            get { return base.GetValue<String>("QueryInternalQueries"); }
            set { SetValue("QueryInternalQueries", value); }
        }


        /// <summary>
        /// QueryParameters holds MetaQueryParameter objects. ToString detects this list by its
        /// element type and prints each element under its index.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual IList<MetaQueryParameter> QueryParameters
        {
            get { return base.GetValue<IList<MetaQueryParameter>>("QueryParameters"); }
            set { SetValue("QueryParameters", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String QueryLayouts
        {
            get { return base.GetValue<String>("QueryLayouts"); }
            set { SetValue("QueryLayouts", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String QueryProperties
        {
            get { return base.GetValue<String>("QueryProperties"); }
            set { SetValue("QueryProperties", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String Rules
        {
            get { return base.GetValue<String>("Rules"); }
            set { SetValue("Rules", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual IList<InnerQuery> InnerQueries
        {
            get { return base.GetValue<IList<InnerQuery>>("InnerQueries"); }
            set { SetValue("InnerQueries", value); }
        }


        /// <summary>
        /// UseInnerQueries is a separate flag; nothing in this class ties it to whether
        /// InnerQueries is set or empty.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual Boolean UseInnerQueries
        {
            get { return base.GetValue<Boolean>("UseInnerQueries"); }
            set { SetValue("UseInnerQueries", value); }
        }

        // to string method

        public override String ToString()
        {
            // Entries are visited in the enumeration order of Values.Keys, and entries holding
            // null are skipped, so an empty store returns an empty string.
            String result = String.Empty;

            foreach (String key in Values.Keys)
            {
                if (Values[key] == null)
                {
                    continue;
                }

                else if (Values[key] is IList<InnerQuery>)
                {
                    // Lists are matched by element type: a list typed IList<InnerQuery> takes this
                    // branch, IList<MetaQueryParameter> takes the next one, and any other value
                    // falls to the plain branch.
                    result += String.Format("{0}:\r\n", key);

                    Int32 c = ((IList<InnerQuery>)Values[key]).Count;
                    // Every element except the last is written as '[i]:', CRLF, a space, its text
                    // and ', '. With two inner queries q0 and q1 the output is 'InnerQueries:'
                    // CRLF, '[0]:' CRLF ' q0, ', then '[1]:' CRLF ' q1;' CRLF.
                    for (Int32 i = 0; i < c - 1; i++)
                    {
                        result += String.Format("[{0}]:\r\n {1}, ", i, ((IList<InnerQuery>)Values[key])[i].ToString());
                    }

                    // When the list is empty, only ';' and CRLF follow the header, and the last
                    // index c - 1 is never used.
                    result += c > 0 ? String.Format("[{0}]:\r\n {1};\r\n", c - 1, ((IList<InnerQuery>)Values[key])[c - 1].ToString()) : ";\r\n";
                }

                else if (Values[key] is IList<MetaQueryParameter>)
                {
                    // Parameters get the same indexed layout as inner queries. Each element's text
                    // comes from MetaQueryParameter.ToString and so already contains its own
                    // CRLF-terminated lines.
                    result += String.Format("{0}:\r\n", key);

                    Int32 c = ((IList<MetaQueryParameter>)Values[key]).Count;
                    for (Int32 i = 0; i < c - 1; i++)
                    {
                        result += String.Format("[{0}]:\r\n {1}, ", i, ((IList<MetaQueryParameter>)Values[key])[i].ToString());
                    }

                    result += c > 0 ? String.Format("[{0}]:\r\n {1};\r\n", c - 1, ((IList<MetaQueryParameter>)Values[key])[c - 1].ToString()) : ";\r\n";
                }

                else
                {
                    // Strings, flags and any other values are written as 'key:value;' plus CRLF; a
                    // Boolean flag prints as True or False.
                    result += String.Format("{0}:{1};\r\n", key, Values[key].ToString());
                }
            }

            return result;
        }

    }
}
