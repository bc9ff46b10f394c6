/*
 * Describes one query parameter: its name, default value, starting position, type and item type,
 * substitution settings, parent-parameter link, search and selection options, and display text.
 * Each value is kept as a named entry in the GenericConfiguration store. Every property passes
 * straight through GetValue<T> and SetValue with a key equal to its own name, so reading returns
 * whatever was last stored under that key. ToString lists the non-null entries as text: it expands
 * the substitution dictionary into one line per pair and writes the single substitution pair under
 * its own key and value.
 */
using System;
using System.Collections.Generic;

using Calrivex.Lib.Core;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Olap.Core.Parameters;


namespace Calrivex.Meta.Document
{
    /// <summary>
    /// Query parameter description
    /// </summary>
    public class MetaQueryParameter : GenericConfiguration
    {
        /// <summary>
        /// Substitution holds one key/value pair of strings. ToString prints it as 'pairKey:
        /// pairValue;' without the 'Substitution' entry name in front.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual KeyValuePair<String, String> Substitution
        {
            get { return base.GetValue<KeyValuePair<String, String>>("Substitution"); }
            set { SetValue("Substitution", value); }
        }


        /// <summary>
        /// SubstitutionList is a Dictionary&lt;String, String&gt;. ToString writes each of its
        /// pairs on its own line, in the dictionary's enumeration order.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual Dictionary<String, String> SubstitutionList
        {
            get { return base.GetValue<Dictionary<String, String>>("SubstitutionList"); }
            set { SetValue("SubstitutionList", value); }
        }


        /// <summary>
        /// SubstitutionServer, SubstitutionDatabase, SubstitutionCube, SubstitutionConnectionString
        /// and SubstitutionMdxCommand are independent string entries, and nothing in this class
        /// requires them to be set together.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual String SubstitutionServer
        {
            get { return base.GetValue<String>("SubstitutionServer"); }
            set { SetValue("SubstitutionServer", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String SubstitutionDatabase
        {
            get { return base.GetValue<String>("SubstitutionDatabase"); }
            set { SetValue("SubstitutionDatabase", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String SubstitutionCube
        {
            get { return base.GetValue<String>("SubstitutionCube"); }
            set { SetValue("SubstitutionCube", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String SubstitutionConnectionString
        {
            get { return base.GetValue<String>("SubstitutionConnectionString"); }
            set { SetValue("SubstitutionConnectionString", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String SubstitutionMdxCommand
        {
            get { return base.GetValue<String>("SubstitutionMdxCommand"); }
            set { SetValue("SubstitutionMdxCommand", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String Name
        {
            get { return base.GetValue<String>("Name"); }
            set { SetValue("Name", value); }

        }


        [CalrivexIgnoreProperty]
        public virtual String DefaultValue
        {
            get { return base.GetValue<String>("DefaultValue"); }
            set { SetValue("DefaultValue", value); }
        }


        /// <summary>
        /// StartingPosition is stored as an Int32, whereas Limit further below is kept as a string;
        /// ToString prints both through their own ToString.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual Int32 StartingPosition
        {
            get { return base.GetValue<Int32>("StartingPosition"); }
            set { SetValue("StartingPosition", value); }
        }


        /// <summary>
        /// Type and ItemType hold QueryParameterType and QueryParameterItemType values, and
        /// ToString writes them through the enum's ToString, giving the member name for defined
        /// values.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual QueryParameterType Type
        {
            get { return base.GetValue<QueryParameterType>("Type"); }
            set { SetValue("Type", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual QueryParameterItemType ItemType
        {
            get { return base.GetValue<QueryParameterItemType>("ItemType"); }
            set { SetValue("ItemType", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual Boolean AllowExtendedLevelMember
        {
            get { return base.GetValue<Boolean>("AllowExtendedLevelMember"); }
            set { SetValue("AllowExtendedLevelMember", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String MemberPropertyLevelName
        {
            get { return base.GetValue<String>("MemberPropertyLevelName"); }
            set { SetValue("MemberPropertyLevelName", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String MemberPropertyUniqueName
        {
            get { return base.GetValue<String>("MemberPropertyUniqueName"); }
            set { SetValue("MemberPropertyUniqueName", value); }
        }


        /// <summary>
        /// The property and its enum type share the name SubstitutionMode; C# resolves the name to
        /// the type in the type positions here, including the GetValue&lt;SubstitutionMode&gt;
        /// argument.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual SubstitutionMode SubstitutionMode
        {
            get { return base.GetValue<SubstitutionMode>("SubstitutionMode"); }
            set { SetValue("SubstitutionMode", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String Description
        {
            get { return base.GetValue<String>("Description"); }
            set { SetValue("Description", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String DefaultDisplayName
        {
            get { return base.GetValue<String>("DefaultDisplayName"); }
            set { SetValue("DefaultDisplayName", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String AllowedSelection
        {
            get { return base.GetValue<String>("AllowedSelection"); }
            set { SetValue("AllowedSelection", value); }
        }


        /// <summary>
        /// ParentParameterName and ParentParameterID below are two separate entries that both refer
        /// to the parent parameter; this class does not keep them in step.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual String ParentParameterName
        {
            get { return base.GetValue<String>("ParentParameterName"); }
            set { SetValue("ParentParameterName", value); }
        }


        /// <summary>
        /// Unlike most properties here, ParentParameterID and ID carry no CalrivexIgnoreProperty
        /// attribute.
        /// </summary>
        public virtual IPID ParentParameterID
        {
            get { return base.GetValue<IPID>("ParentParameterID"); }
            set { SetValue("ParentParameterID", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual Boolean IsParentParameterHidden
        {
            get { return base.GetValue<Boolean>("IsParentParameterHidden"); }
            set { SetValue("IsParentParameterHidden", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String SearchFunction
        {
            get { return base.GetValue<String>("SearchFunction"); }
            set { SetValue("SearchFunction", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String Criteria
        {
            get { return base.GetValue<String>("Criteria"); }
            set { SetValue("Criteria", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String Limit
        {
            get { return base.GetValue<String>("Limit"); }
            set { SetValue("Limit", value); }
        }
        

        /// <summary>
        /// AutoSearch, AutoSelect and AutoRun are independent Boolean entries; once stored,
        /// ToString prints each as True or False.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual Boolean AutoSearch
        {
            get { return base.GetValue<Boolean>("AutoSearch"); }
            set { SetValue("AutoSearch", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual Boolean AutoSelect
        {
            get { return base.GetValue<Boolean>("AutoSelect"); }
            set { SetValue("AutoSelect", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual Boolean AutoRun
        {
            get { return base.GetValue<Boolean>("AutoRun"); }
            set { SetValue("AutoRun", value); }
        }


        /// <summary>
        /// ID is a String entry, while ParentParameterID above holds an IPID, so the two
        /// identifiers are of different types.
        /// </summary>
        public virtual String ID
        {
            get { return base.GetValue<String>("ID"); }
            set { SetValue("ID", value); }
        }

        // to string method

        public override String ToString()
        {
            // Builds the text entry by entry and skips nulls. The type tests run in order:
            // Dictionary first, then the single KeyValuePair, then the plain fallback.
            String result = String.Empty;

            foreach (String key in Values.Keys)
            {
                if (Values[key] == null)
                {
                    continue;
                }

                else if (Values[key] is Dictionary<String, String>)
                {
                    // A dictionary entry writes 'key: ' and a line break, then one 'k: v;' line
                    // per pair, then a closing ';' line. For example, SubstitutionList = {A=1,
                    // B=2} yields 'SubstitutionList: ' CRLF, 'A: 1;' CRLF, 'B: 2;' CRLF, ';' CRLF.
                    result += String.Format("{0}: ", key);
                    result += "\r\n";

                    foreach (KeyValuePair<String, String> item in ((Dictionary<String, String>)Values[key]))
                    {
                        result += String.Format("{0}: {1};\r\n", item.Key.ToString(), item.Value.ToString());
                    }

                    // The closing ';' is written even when the dictionary is empty, so an empty
                    // SubstitutionList prints as the header line followed by a ';' line.
                    result += ";\r\n";
                }

                else if (Values[key] is KeyValuePair<String, String>)
                {
                    // The single pair is written with its own Key and Value, not the entry name,
                    // so Substitution = (Region, West) prints as 'Region: West;' and CRLF.
                    result += String.Format("{0}: {1};\r\n", ((KeyValuePair<String, String>)Values[key]).Key.ToString(), ((KeyValuePair<String, String>)Values[key]).Value.ToString());
                }

                else
                {
                    // Everything else, including the IPID in ParentParameterID and the enum
                    // entries, is written as 'key:value;' using the value's own ToString.
                    result += String.Format("{0}:{1};\r\n", key, Values[key].ToString());
                }
            }

            return result;
        }

    }
}
