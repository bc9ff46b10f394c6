/*
 * A control-panel document that holds header and body panel styles and an ordered list of report
 * groups. The constructor gives each panel a default name, fresh styles and a group identifier cut
 * from a new GUID. CreateEmpty also fills in five report groups, and Execute does nothing.
 */
using System;
using System.Collections.Generic;
using Calrivex.Lib.Core;

using Calrivex.i18n;

namespace Calrivex.Lib.CP3
{
    public class ControlPanel : PlayerDocument, IExecutableObject, ISubParticle, IOID, IExecuteProvider, ITranslatable
    {
        /// <summary>
        /// Only a non-empty code changes the shared Language.Culture, which affects every
        /// translated string read afterwards. The constructor passes no argument, so creating a
        /// panel leaves the culture unchanged.
        /// </summary>
        public void ApplyTranslations(string regionCode = "")
        {
            if (!string.IsNullOrEmpty(regionCode)) Language.Culture = new System.Globalization.CultureInfo(regionCode);
        }

        private PanelStyle bodyStyle;

        public PanelStyle BodyStyle
        {
            get { return bodyStyle; }
            set { bodyStyle = value; }
        }

        private PanelStyle headerStyle;

        public PanelStyle HeaderStyle
        {
            get { return headerStyle; }
            set { headerStyle = value; }
        }
        private List<ReportDefinitionGroup> reportGroups = new List<ReportDefinitionGroup>();
        public ControlPanel()
        {
            this.Name = "Control Panel";
            BodyStyle = new PanelStyle();
            headerStyle = new PanelStyle();

            string guidtext = Guid.NewGuid().ToString();
            // Keeps the text after the last hyphen, the GUID's final 12-character group, so
            // "...-0a1b2c3d4e5f" gives "0a1b2c3d4e5f".
            string uniquePart = guidtext.Substring(guidtext.LastIndexOf('-') + 1, guidtext.Length - guidtext.LastIndexOf('-') - 1);
            this.Group = uniquePart;

            ApplyTranslations();
        }

        public List<ReportDefinitionGroup> ReportGroups
        {
            get
            {
                return reportGroups;
            }
            set
            {
                reportGroups = value;
            }
        }

        public static ControlPanel CreateEmpty()
        {
            // This collection initializer adds to the list created by the field initializer rather
            // than assigning a new list. Every group gets the same translated caption, with ids
            // RG_1 to RG_5.
            ControlPanel cp = new ControlPanel()
            {
                ReportGroups = 
                    { 
                        new ReportDefinitionGroup(Language.GLOBAL_Reports, "RG_1"),
                        new ReportDefinitionGroup(Language.GLOBAL_Reports, "RG_2"),
                        new ReportDefinitionGroup(Language.GLOBAL_Reports, "RG_3"),
                        new ReportDefinitionGroup(Language.GLOBAL_Reports, "RG_4"),
                        new ReportDefinitionGroup(Language.GLOBAL_Reports, "RG_5")
                    }
            };
            return cp;
        }

        public void Execute()
        {
        }
    }
}
