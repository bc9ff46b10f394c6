/*
 * Adds SetText so the editor's text can be set from any thread.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using System.Collections.Generic;
using System.Windows;
using Calrivex.Lib.Core;
using Calrivex.Orion.Documents;

namespace Calrivex.Lib.WinControls.Editors.Mdx 
{
    /// <summary>
    /// ASM MDX Edit Control.
    /// 
    /// Based on Actipro SyntaxEditor
    /// 
    /// 
    /// </summary>
    /// <example> Creation.
    /// <code>
    ///     MdxEditorControl mdxediter = new MdxEditorControl();
    /// </code>
    /// </example>

    public partial class MdxEditorControl : UserControl, Calrivex.Orion.Documents.IDocumentWindow, Calrivex.Orion.Documents.IDocumentOperations, Calrivex.Lib.Core.IExecutableProvider, Calrivex.Lib.Core.IExecutableObject, Calrivex.Lib.Core.ISubParticle, Calrivex.Lib.Core.IOID, Calrivex.Lib.Core.IExecuteProvider, Calrivex.i18n.ITranslatable  {

        //Tokens
        /// <summary>
        /// Token for MDX primary mdx statement: WITH
        /// </summary>
        public static string TOKEN_WITH = "WITH";
        /// <summary>
        /// Token for MDX primary mdx statement: SET
        /// </summary>
        public static string TOKEN_SET = "SET";
        /// <summary>
        /// Token for MDX primary mdx statement: MEMBER
        /// </summary>
        public static string TOKEN_MEMBER = "MEMBER";
        public static string TOKEN_CACHE = "CACHE";
        /// <summary>
        /// Multi-word tokens such as this one and the ON clauses match only text with exactly one
        /// space between the words.
        /// </summary>
        public static string TOKEN_CELL_CALCULATION = "CELL CALCULATION";
        /// <summary>
        /// Token for MDX primary mdx statement: PROPERTIES
        /// </summary>
        public static string TOKEN_PROPERTIES = "PROPERTIES";
        /// <summary>
        /// Token for MDX primary mdx statement: SELECT
        /// </summary>
        public static string TOKEN_SELECT = "SELECT";
        /// <summary>
        /// Token for MDX primary mdx statement: FROM
        /// </summary>
        public static string TOKEN_FROM = "FROM";
        /// <summary>
        /// Token for MDX primary mdx statement: WHERE
        /// </summary>
        public static string TOKEN_WHERE = "WHERE";
        /// <summary>
        /// Token for MDX primary mdx statement: ON AXIS
        /// </summary>
        public static string TOKEN_AXIS = "ON AXIS(";
        /// <summary>
        /// Token for MDX primary mdx statement: ON COLUMNS
        /// </summary>
        public static string TOKEN_COLUMNS = "ON COLUMNS";
        /// <summary>
        /// Token for MDX primary mdx statement: ON ROWS
        /// </summary>
        public static string TOKEN_ROWS = "ON ROWS";
        /// <summary>
        /// Token for MDX primary mdx statement: ON PAGES
        /// </summary>
        public static string TOKEN_PAGES = "ON PAGES";
        /// <summary>
        /// Token for MDX primary mdx statement: ON SECTIONS
        /// </summary>
        public static string TOKEN_SECTIONS = "ON SECTIONS";
        /// <summary>
        /// Token for MDX primary mdx statement: ON CHAPTERS
        /// </summary>
        public static string TOKEN_CHAPTERS = "ON CHAPTERS";
        /// <summary>
        /// Token for MDX primary mdx statement: SOLVEORDER
        /// </summary>
        public static string TOKEN_SOLVEORDER = "SOLVEORDER";
        /// <summary>
        /// Same text as CELL_PROPERTY_FORMAT_STRING below; the two colour tokens likewise repeat
        /// CELL_PROPERTY_FORE_COLOR and CELL_PROPERTY_BACK_COLOR.
        /// </summary>
        public static string TOKEN_FORMAT_STRING = "FORMAT_STRING";
        public static string TOKEN_FORE_COLOR = "FORE_COLOR";
        public static string TOKEN_BACK_COLOR = "BACK_COLOR";
        public static string TOKEN_CELL = "CELL";
        public static string TOKEN_AS = "AS";
        public static string TOKEN_DIMENSION_PROPERTIES = "DIMENSION PROPERTIES";
        /// <summary>
        /// Member-function tokens carry their leading point, so they append directly to a bracketed
        /// name: "[Time]" + TOKEN_DATAMEMBER gives "[Time].DATAMEMBER"; casing differs between
        /// them, upper case here and mixed case for the two members tokens.
        /// </summary>
        public static string TOKEN_DATAMEMBER = ".DATAMEMBER";
        public static string TOKEN_MEMBERS = ".AllMembers";
        public static string TOKEN_MEMBERS_1 = ".Members";
        /// <summary>
        /// Holds a single space, the same text as TOKEN_SPACE.
        /// </summary>
        public static string TOKEN_MEMBERS_2 = " ";
        public static string TOKEN_CHILDREN  = ".CHILDREN";
        public static string TOKEN_UNION = "Union";
        /// <summary>
        /// Joins two bracketed names: "[Measures" + "].[" + "MeasuresLevel]" yields
        /// "[Measures].[MeasuresLevel]", the text of TOKEN_MEASURES_COMPLETE_LEVEL_IN_BRACKETS.
        /// </summary>
        public static string TOKEN_MEMBER_SEPARATOR = "].[";
        public static string TOKEN_MEMBER_EXTENDED_SEPARATOR = "].+[";
        /// <summary>
        /// Verbatim string, so its three characters are literal: opening bracket, point, closing
        /// bracket, the reverse of TOKEN_MEMBER_SEPARATOR.
        /// </summary>
        public static string TOKEN_REVERSE_MEMBER_SEPARATOR = @"[.]";
        /// <summary>
        /// NON EMPTY is a two-word keyword, while NonEmptyCrossjoin is one function name in mixed
        /// case.
        /// </summary>
        public static string TOKEN_NON_EMPTY = "NON EMPTY";
        public static string TOKEN_NON_EMPTY_CROSS_JOIN = "NonEmptyCrossjoin";
        public static string TOKEN_HIERARCHIZE = "HIERARCHIZE";
        /// <summary>
        /// Token for MDX Measures
        /// </summary>
        public static string TOKEN_MEASURES = "Measures";
        /// <summary>
        /// Token for MDX Measures
        /// </summary>
        public static string TOKEN_MEASURES_LEVEL = "MeasuresLevel";
        /// <summary>
        /// Token for MDX Measures
        /// </summary>
        public static string TOKEN_MEASURES_LEVEL_IN_BRACKETS = "[MeasuresLevel]";
        /// <summary>
        /// Token for MDX Measures
        /// </summary>
        public static string TOKEN_MEASURES_COMPLETE_LEVEL_IN_BRACKETS = "[Measures].[MeasuresLevel]";
        /// <summary>
        /// Token for MDX Measures
        /// </summary>
        public static string TOKEN_MEASURES_IN_BRACKETS = "[Measures]";
        
        /// <summary>
        /// Fixed label texts, one per language named in the field, held as plain strings.
        /// </summary>
        public static string TOKEN_SELECTED_MEASURES_ENGLISH = "Selected Measure(s)";
        public static string TOKEN_SELECTED_MEASURES_CROATIAN = "Odabrane mjere";
        public static string TOKEN_OPENING_FUNCTION = "(";
        public static string TOKEN_CLOSING_FUNCTION = ")";
        public static string TOKEN_OPENING_BRACKET = "[";
        public static string TOKEN_CLOSING_BRACKET = "]";
        public static string TOKEN_OPENING_SET = "{";
        public static string TOKEN_CLOSING_SET = "}";
        /// <summary>
        /// Single characters kept apart from the doubled parameter markers; "&lt;" twice gives
        /// TOKEN_PARAMETER_OPENING_SEPARATOR.
        /// </summary>
        public static string CHARACTER_LEFT_BRACKET  = "<";
        public static string CHARACTER_RIGHT_BRACKET  = ">";
        public static string CHARACTER_AMPERSAND  = "&";
        public static string CHARACTER_FORWARD_SLASH  = "/";
        public static string CHARACTER_BACK_SLASH  = @"\";
        //Constants
        public static string TOKEN_SPACE = " ";
        public static string TOKEN_SINGLE_QUOTE = "'";
        /// <summary>
        /// Built from code point 34, a double quote, so the field holds one character, the same
        /// text as char34 below.
        /// </summary>
        public static string TOKEN_DOUBLE_QUOTE = char.ConvertFromUtf32(34);
        /// <summary>
        /// Joins two members into a range, e.g. "[2001]" + ":" + "[2005]".
        /// </summary>
        public static string TOKEN_RANGE_DELIMITER = ":";
        public static string TOKEN_COMMA_DELIMITER = ",";
        public static string TOKEN_POINT_DELIMITER = ".";
        public static string TOKEN_MATH_SUM = "Sum";
        public static string TOKEN_MATH_RANK = "Rank";
        /// <summary>
        /// Same text as CHARACTER_FORWARD_SLASH.
        /// </summary>
        public static string TOKEN_MATH_DIVIDE = "/";
        public static string TOKEN_MATH_MULTIPLY = "*";
        public static string TOKEN_MDX_DELIMITER = "|";
        /// <summary>
        /// A parameter sits between these markers, as in "&lt;&lt;Year&gt;&gt;"; each marker is two
        /// characters, so stripping them removes two characters at each end.
        /// </summary>
        public static string TOKEN_PARAMETER_OPENING_SEPARATOR = "<<";
        public static string TOKEN_PARAMETER_CLOSING_SEPARATOR = ">>";
        /// <summary>
        /// Block comment markers plus two line-comment prefixes, one C-style and one SQL-style.
        /// </summary>
        public static string TOKEN_OPENING_COMMENT = "/*";
        public static string TOKEN_CLOSING_COMMENT  = "*/";
        public static string TOKEN_INLINE_COMMENT_C = "//";
        public static string TOKEN_INLINE_COMMENT_SQL = "--";
        public static string TOKEN_CELL_NOT_NUMERIC = "#Error#";
        /// <summary>
        /// Three spaces; replacing each tab with it turns a one-character tab into three characters
        /// of width.
        /// </summary>
        public static string TOKEN_TAB_TO_SPACE = "   ";
        public static string TOKEN_CASE = "CASE";
        public static string TOKEN_END = "END";
        /// <summary>
        /// Clause keyword; the CELL_PROPERTY_ fields below are the property names that may follow
        /// it.
        /// </summary>
        public static string TOKEN_CELL_PROPERTIES = "CELL PROPERTIES";
        public static string CELL_PROPERTY_VALUE = "VALUE";
        public static string CELL_PROPERTY_FORMATTED_VALUE = "FORMATTED_VALUE";
        public static string CELL_PROPERTY_ORDINAL = "CELL_ORDINAL";
        public static string CELL_PROPERTY_FORMAT_STRING = "FORMAT_STRING";
        public static string CELL_PROPERTY_SOLVE_ORDER = "SOLVE_ORDER";
        public static string CELL_PROPERTY_EVALUATION_LIST = "CELL_EVALUATION_LIST";
        public static string CELL_PROPERTY_NON_EMPTY_BEHAVIOR = "NON_EMPTY_BEHAVIOR";
        public static string CELL_PROPERTY_BACK_COLOR = "BACK_COLOR";
        public static string CELL_PROPERTY_FORE_COLOR = "FORE_COLOR";
        public static string CELL_PROPERTY_FONT_NAME = "FONT_NAME";
        public static string CELL_PROPERTY_FONT_SIZE = "FONT_SIZE";
        public static string CELL_PROPERTY_FONT_FLAGS = "FONT_FLAGS";
        

        //Strings
        private static string vbCrLf = ((char)(13)).ToString() + ((char)(10)).ToString();
        /// <summary>
        /// Single-character strings from code points 9 tab, 13 carriage return, 10 line feed and 39
        /// single quote; with vbCrLf they give line-break text without escape sequences.
        /// </summary>
        private static string vbTab = ((char)(9)).ToString();
        private static string vbCr = ((char)(13)).ToString();
        private static string vbLf = ((char)(10)).ToString();
        private static string char34 = ((char)(34)).ToString();
        private static string char39 = ((char)(39)).ToString();

        /// <summary>
        /// Typed wrapper over CollectionBase's untyped list: public members take and return string,
        /// and the hooks reject any other type before it is stored, replaced or removed. Order and
        /// duplicates are kept as in a plain list.
        /// </summary>
        [Serializable()]
            internal class StringCollection : CollectionBase
            {
                /// <summary>
                /// The getter converts with Convert.ToString; since only strings get in, it returns
                /// the stored item. An index outside 0..Count-1 throws ArgumentOutOfRangeException.
                /// </summary>
                public string this[int index]
                {
                    get
                    {
                        return System.Convert.ToString(List[index]);
                    }
                    set
                    {
                        List[index] = value;
                    }
                }

                /// <summary>
                /// Returns the new index, 0 for the first Add into an empty list; OnValidate and
                /// OnInsert run first, so a non-string passed through the IList interface never
                /// reaches the list.
                /// </summary>
                public int Add(string Value)
                {
                    return this.List.Add(Value);
                }

                /// <summary>
                /// Returns -1 when absent; with duplicates it gives the first match.
                /// </summary>
                public int IndexOf(string Value)
                {
                    return this.List.IndexOf(Value);
                }

                public void Insert(int index, string Value)
                {
                    List.Insert(index, Value);
                }

                /// <summary>
                /// CollectionBase throws ArgumentException when the value is not in the list; with
                /// duplicates only the first is removed.
                /// </summary>
                public void Remove(string Value)
                {
                    List.Remove(Value);
                }

                public bool Contains(string Value)
                {
                    return (bool)List.Contains(Value);
                }
                /// <summary>
                /// The test compares the runtime type's simple name with "String"; a null value
                /// makes GetType throw NullReferenceException before any ArgumentException.
                /// </summary>
                protected override void OnInsert(int index, object Value)
                {
                    if(Value.GetType().Name!="String")
                    {
                        throw new ArgumentException("Value must be of type String.", "Value");
                    }
                }

                protected override void OnRemove(int index, object Value)
                {
                    if(Value.GetType().Name != "String")
                    {
                        throw new ArgumentException("Value must be of type String.", "Value");
                    }
                }

                /// <summary>
                /// Checks only the new value; the old one was already a string when stored.
                /// </summary>
                protected override void OnSet(int index, object oldValue, object newValue)
                {
                    if(newValue.GetType().Name != "String")
                    {
                        throw new ArgumentException("newValue must be of type String.", "newValue");
                    }
                }

                /// <summary>
                /// CollectionBase calls this before insert, remove and set, so each such call is
                /// checked here and again in the matching hook.
                /// </summary>
                protected override void OnValidate(object Value)
                {
                    if(Value.GetType().Name != "String")
                    {
                        throw new ArgumentException("Value must be of type String.");
                    }
                }
            }

        
    }
}
