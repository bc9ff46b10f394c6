/*
 * A configuration level that holds a name and a list of ParentMember, both kept as keyed values of
 * GenericConfiguration. Both properties carry CalrivexIgnoreProperty. ToString writes every
 * non-null stored value and expands ParentMember lists one element at a time.
 */
namespace Calrivex.Meta.Document
{
	using System.Collections.Generic;
	using Calrivex.Lib.Configuration;
    public class DescendantLevel : GenericConfiguration
    {
        #region Properties

		[CalrivexIgnoreProperty]
        public virtual IList<ParentMember> ParentMembers
        {
            get { return GetValue<IList<ParentMember>>("ParentMembers"); }
            set { SetValue("ParentMembers", value); }
        }

		[CalrivexIgnoreProperty]
        public virtual string Name
        {
            get { return GetValue<string>("Name"); }
            set { SetValue("Name", value); }
        }

        #endregion Properties

        #region Overrides
        public override string ToString()
        {
            string result = string.Empty;
            // Output follows the order in which Values.Keys yields the keys.
            foreach (string key in this.Values.Keys)
            {
                if (this.Values[key] == null)
                    continue;
                else if (this.Values[key] is IList<ParentMember>)
                {
                    IList<ParentMember> members = (IList<ParentMember>)this.Values[key];
                    result += string.Format("{0}:\r\n", key);
                    int count = members.Count;
                    // Every element except the last ends with ", " and the last ends with ";". Two
                    // members A and B give "ParentMembers:\r\n[0]:\r\n A, [1]:\r\n B;\r\n", and an
                    // empty list gives "ParentMembers:\r\n;\r\n".
                    for (int i = 0; i < count - 1; i++)
                        result += string.Format("[{0}]:\r\n {1}, ", i, members[i].ToString());
                    result += count <= 0 ? ";\r\n" : string.Format("[{0}]:\r\n {1};\r\n", count - 1, members[count - 1].ToString());
                }
                else
                    result += string.Format("{0}:{1};\r\n", key, this.Values[key].ToString());
            }
            return result;
        }
        #endregion Overrides
    }
}
