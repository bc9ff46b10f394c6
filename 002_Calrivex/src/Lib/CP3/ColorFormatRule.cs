using System.Windows.Media;
using C1.Win.C1FlexGrid;


namespace Calrivex.Lib.CP3
{
    /// <summary>
    /// Pairs a hierarchy and member with colours and a match condition. Nothing in this class
    /// applies the rule; it only holds the values.
    /// </summary>
    public class ColorFormatRule
    {
        /// <summary>
        /// To uniquely identify
        /// 
        /// </summary>
        string hierarchyUniqueName;
        /// <summary>
        /// The unique names, not the caption, identify the member, because captions can differ
        /// between locales.
        /// </summary>
        string memberUniqueName;

        /// <summary>
        /// Captions may vary in different locales
        /// </summary>
        string caption;

        /// <summary>
        /// Both colours start as the default System.Drawing.Color, which is an empty colour, until
        /// they are set.
        /// </summary>
        System.Drawing.Color foreColor;
        System.Drawing.Color backColor;

        /// <summary>
        /// MatchValue is stored as text, whatever type of data the match function compares it
        /// against.
        /// </summary>
        ColorMatchFunction matchFunction;
        string matchValue;

        /// <summary>
        /// Dimension Unique Name
        /// </summary>
        public string HierarchyUniqueName 
        {
            get
            {
                return hierarchyUniqueName;
            }
            set
            {
                hierarchyUniqueName = value;
            }
        }

        /// <summary>
        /// Dimension member name Unique Name
        /// </summary>
        public string MemberUniqueName 
        {
            get
            {
                return memberUniqueName;
            }
                 
            set
            {
                memberUniqueName = value;
            }
        }

        /// <summary>
        /// Hierarchy Member
        /// </summary>
        public string Caption 
        {
            get
            {
                return caption;
            }
            set
            {
                caption = value;
            }
        }

        /// <summary>
        /// Fore Color
        /// </summary>
        public System.Drawing.Color ForeColor
        {
            get 
            { 
                return foreColor;
            }
            set 
            {
                foreColor = value;
            }
        }

        /// <summary>
        /// Background Color
        /// </summary>
        public System.Drawing.Color BackColor 
        {
            get
            {
                return backColor;
            }
            set
            {
                backColor = value;
            }
        }

        /// <summary>
        /// Selector Function for conditional formatting
        /// </summary>
        public ColorMatchFunction MatchFunction
        {
            get
            {
                return matchFunction;
            }
            set
            {
                matchFunction = value;
            }
        }

        /// <summary>
        /// Selector value for conditional formatting
        /// </summary>
        public string MatchValue
        {
            get
            {
                return matchValue;
            }
            set
            {
                matchValue = value;
            }
        }

        /// <summary>
        /// Every field starts at its default value; callers fill the rule in through the
        /// properties.
        /// </summary>
        public ColorFormatRule(){}
    }
}
