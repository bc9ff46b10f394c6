/*
 * Carries one user's display preferences together with their identity and access details, as a
 * [Serializable] class of plain fields behind properties. The preferences (language, tooltips,
 * grid icons, format, style names, schema) come first. The Windows user name, domain, user name,
 * roles and admin flag follow, each marked CalrivexIgnoreProperty. No property validates its
 * value, so bools start false and strings and Roles start null.
 */
using System;
using System.Collections.Generic;
using Calrivex.Meta;
using Calrivex.Merlin;

namespace Calrivex.Lib.Configuration
{
    [Serializable]
    public class BipUserSettings
    {
        private string m_LanguageCode;
        /// <summary>
        /// Both bool preferences default to false, so a freshly created instance shows neither
        /// tooltips nor grid icons until they are set.
        /// </summary>
        private bool m_ShowTooltips;
        private bool m_ShowGridIcons;
        private string m_Format;
        private string m_TableStyleName;
        private string m_ChartStyleName;
        private string m_SchemaName;
        private string m_WinUsername;
        private string m_Domain;
        private string m_Username;
        /// <summary>
        /// The setter keeps the caller's list and the getter returns that same instance, so changes
        /// made through either reference show in the other.
        /// </summary>
        private List<Role> m_Roles;
        /// <summary>
        /// Nothing here derives IsAdmin from Roles. The two are set independently and can disagree.
        /// </summary>
        private bool m_IsAdmin;

        public string LanguageCode
        {
            get { return m_LanguageCode; }
            set { m_LanguageCode = value; }
        }

        public bool ShowTooltips
        {
            get { return m_ShowTooltips; }
            set { m_ShowTooltips = value; }
        }

        public bool ShowGridIcons
        {
            get { return m_ShowGridIcons; }
            set { m_ShowGridIcons = value; }
        }

        public string Format
        {
            get { return m_Format; }
            set { m_Format = value; }
        }

        public string TableStyleName
        {
            get { return m_TableStyleName; }
            set { m_TableStyleName = value; }
        }

        public string ChartStyleName
        {
            get { return m_ChartStyleName; }
            set { m_ChartStyleName = value; }
        }

        public string SchemaName
        {
            get { return m_SchemaName;}
            set { m_SchemaName = value; }
        }

        /// <summary>
        /// The identity fields from here down carry CalrivexIgnoreProperty, unlike the display
        /// preferences above, but [Serializable] still covers their fields.
        /// </summary>
        [CalrivexIgnoreProperty]
        public string WinUsername
        {
            get { return m_WinUsername; }
            set { m_WinUsername = value; }
        }

        [CalrivexIgnoreProperty]
        public string Domain
        {
            get { return m_Domain; }
            set { m_Domain = value; }
        }

        [CalrivexIgnoreProperty]
        public string Username
        {
            get { return m_Username; }
            set { m_Username = value; }
        }

        [CalrivexIgnoreProperty]
        public List<Role> Roles
        {
            get { return m_Roles; }
            set { m_Roles = value; }
        }

        [CalrivexIgnoreProperty]
        public bool IsAdmin
        {
            get { return m_IsAdmin; }
            set { m_IsAdmin = value; }
        }
    }
}
