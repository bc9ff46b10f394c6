/*
 * Wraps an OLAP member as Caption and UniqueName, which read through to the member and are marked
 * read-only. It also adds ElementQuery, an editable search term that starts as the member's
 * caption, with display names supplied through System.ComponentModel attributes.
 */
using System.ComponentModel;

namespace Calrivex.Lib.Map
{
    public class MemberGeoInfo
    {
        Olap.Data.MemberItem member;
        string keyword;
        public bool IsKeywordModified = false;

        public MemberGeoInfo(Olap.Data.MemberItem m)
        {
            this.member = m;
            this.keyword = m.Caption;
        }

        [DisplayName("Caption")]
        [ReadOnly(true)]
        public string Caption
        {
            get
            {
                return this.member.Caption;
            }
        }

        [DisplayName("Search term")]
        public string ElementQuery
        {
            get
            {
                return this.keyword;
            }
            set
            {
                // The flag only becomes true when the value changes and is never reset here.
                // Setting the term back to the caption still leaves it true.
                if (value != this.keyword) IsKeywordModified = true;
                this.keyword = value;
            }
        }

        [ReadOnly(true)]
        [DisplayName("Unique name")]
        public string UniqueName
        {
            get
            {
                return this.member.UniqueName;
            }
        }
    }
}
