/*
 * Describes a parent member by direction, date shift and format, level and member unique names,
 * and captions. Each value is stored as a named entry in the GenericConfiguration store through
 * GetValue<T> and SetValue, with a key equal to the property name. ToString writes every non-null
 * entry as a 'key:value;' line. QueryAxisMember.ToString embeds that text for each element of its
 * ParentMembers list.
 */
using System;

using Calrivex.Lib.Configuration;


namespace Calrivex.Meta.Document
{
    /// <summary>
    /// Parent member description
    /// </summary>
    public class ParentMember : GenericConfiguration
    {
        /// <summary>
        /// Direction holds a DirectionOptionEnum, the same enum type QueryAxisMember uses for its
        /// own Direction entry.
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


        [CalrivexIgnoreProperty]
        public virtual String LevelUniqueName
        {
            get { return base.GetValue<String>("LevelUniqueName"); }
            set { SetValue("LevelUniqueName", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String MemberUniqueName
        {
            get { return base.GetValue<String>("MemberUniqueName"); }
            set { SetValue("MemberUniqueName", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String MemberCaption
        {
            get { return base.GetValue<String>("MemberCaption"); }
            set { SetValue("MemberCaption", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String ParentMemberCaption
        {
            get { return base.GetValue<String>("ParentMemberCaption"); }
            set { SetValue("ParentMemberCaption", value); }
        }

        // to string method

        public override String ToString()
        {
            // Every value here is a string or an enum, so all entries take one format; for
            // example, MemberCaption = Q1 gives 'MemberCaption:Q1;' and CRLF. An instance with no
            // non-null entries returns an empty string.
            String result = String.Empty;

            foreach (String key in Values.Keys)
            {
                if (Values[key] == null)
                {
                continue;
                }

                result += String.Format("{0}:{1};\r\n", key, Values[key].ToString());
            }

            return result;
        }
    }
}
