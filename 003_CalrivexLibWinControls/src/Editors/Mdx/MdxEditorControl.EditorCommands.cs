/*
 * Implements the editor commands and typing handlers of the MDX editor control: keyword help
 * lookup, IntelliPrompt completion, running a selected fragment, bracket counting, outlining,
 * split views, line commenting and find/replace. Key events flow from editor_KeyTyping, which
 * adjusts the selected completion item before it is inserted, to checkKeyTyped, which extracts the
 * word before the caret and either opens the member list or closes it. LastSelected keeps a
 * three-deep history of selected texts and selection directions, which editor_KeyTyping reads to
 * fill placeholders in completion templates. The bracket checker and its error helper share six
 * counter fields that each check resets before use.
 */
using System.Windows.Forms;
using System;
using Microsoft.AnalysisServices;
using Microsoft.AnalysisServices.AdomdClient;
using ActiproSoftware.SyntaxEditor;
using Calrivex.i18n;
using Calrivex.Lib.Core;
using Calrivex.Orion.Documents;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Olap.Structure;
using Calrivex.Lib.WinControls.Commands.Mdx;
using System.Diagnostics;


namespace Calrivex.Lib.WinControls.Editors.Mdx
{
	public partial class MdxEditorControl : UserControl, Lib.Core.IExecutableProvider, ISubParticle, ITranslatable, IDocumentWindow
	{
        /// <summary>
        /// Opens the help page for the selected keyword by starting a browser process with an
        /// address built from a fixed language segment and the page name returned by
        /// MDXfunctionWebPage.
        /// </summary>
        private void MShelpOnTheWeb(string SelectedText)
        {
            try
            {
                string lang = "en-us";
                // A word with no matching entry yields an empty page name, so the address then
                // ends at the library segment.
                string url = MDXfunctionWebPage(SelectedText.ToUpper());

                Process.Start("IExplore.exe", @"http://technet.microsoft.com/" + lang + @"/library/" + url);
            }
            catch (Exception exp)
            {
                // Any failure, for example the browser executable not being found, is handed to
                // RENDARA.DispatchException instead of propagating out of the command.
                RENDARA.DispatchException(exp, true);
            }
        }

        /// <summary>
        /// Maps an MDX keyword to a help page name by exact match against the upper-case case
        /// labels. It returns the empty string when nothing matches, including for null-free but
        /// mixed text such as "Sum " with a trailing space, since no trimming is done.
        /// </summary>
        private String MDXfunctionWebPage(string selectedText)
        {
            String a = "";
            // The input is upper-cased here as well, so callers that pass the raw selection still
            // match the upper-case labels.
            switch (selectedText.ToUpper())
            {
                case "ADDCALCULATEDMEMBERS":
                    a = "ms146077.aspx";
                    break;
                case "AGGREGATE":
                    a = "ms145524.aspx";
                    break;
                case "ALLMEMBERS":
                    a = "ms144768.aspx";
                    break;
                case "ANCESTOR":
                    a = "ms145616.aspx";
                    break;
                case "ANCESTORS":
                    a = "ms145620.aspx";
                    break;
                case "ASCENDANTS":
                    a = "ms146075.aspx";
                    break;
                case "AVG":
                    a = "ms146067.aspx";
                    break;
                case "AXIS":
                    a = "ms145531.aspx";
                    break;
                case "BOTTOMCOUNT":
                    a = "ms144864.aspx";
                    break;
                case "BOTTOMPERCENT":
                    a = "ms146031.aspx";
                    break;
                case "BOTTOMSUN":
                    a = "ms145618.aspx";
                    break;
                case "CALCULATIONCURRENTPASS":
                    a = "ms145529.aspx";
                    break;
                case "CALCULATIONPASSVALUE":
                    a = "ms144901.aspx";
                    break;
                case "CASE":
                    a = "ms144841.aspx";
                    break;
                case "CHILDREN":
                    a = "ms146018.aspx";
                    break;
                case "CLOSINGPERIOD":
                    a = "ms145584.aspx";
                    break;
                case "COALESCEEMPTY":
                    a = "ms146080.aspx";
                    break;
                case "CORRELATION":
                    a = "ms145489.aspx";
                    break;
                case "COUNT":
                    a = "ms144823.aspx";
                    break;
                case "COUSIN":
                    a = "ms145481.aspx";
                    break;
                case "COVARIANCE":
                    a = "ms145628.aspx";
                    break;
                case "COVARIANCEN":
                    a = "ms144789.aspx";
                    break;
                case "CROSSJOIN":
                    a = "ms144816.aspx";
                    break;
                case "CURRENT":
                    a = "ms145505.aspx";
                    break;
                case "CURRENTMEMBER":
                    a = "ms144948.aspx";
                    break;
                case "CURRENTORDINAL":
                    a = "aa337085.aspx";
                    break;
                case "CUSTOMDATA":
                    a = "ms145582.aspx";
                    break;
                case "DATAMEMBER":
                    a = "ms145608.aspx";
                    break;
                case "DEFAULTMEMBER":
                    a = "ms146050.aspx";
                    break;
                case "DESCENDANTS":
                    a = "ms146075.aspx";
                    break;
                case "DIMENSION":
                    a = "ms144795.aspx";
                    break;
                case "DIMENSIONS":
                    a = "ms145511.aspx";
                    break;
                case "DISTINCT":
                    a = "ms146033.aspx";
                    break;
                case "DISTINCTCOUNT":
                    a = "ms145519.aspx";
                    break;
                case "DRILLDOWNLEVEL":
                    a = "ms144937.aspx";
                    break;
                case "DRILLDOWNLEVELBOTTOM":
                    a = "ms146054.aspx";
                    break;
                case "DRILLDOWNLEVELTOP":
                    a = "ms145579.aspx";
                    break;
                case "DRILLDOWNMEMBER":
                    a = "ms145580.aspx";
                    break;
                case "DRILLDOWNMEMBERBOTTOM":
                    a = "ms145510.aspx";
                    break;
                case "DRILLDOWNMEMBERTOP":
                    a = "ms145998.aspx";
                    break;
                case "DRILLUPLEVEL":
                    a = "ms145619.aspx";
                    break;
                case "DRILLUPMEMBER":
                    a = "ms146012.aspx";
                    break;
                case "ERROR":
                    a = "ms146012.aspx";
                    break;
                case "EXCEPT":
                    a = "ms146012.aspx";
                    break;
                case "EXISTS":
                    a = "ms146012.aspx";
                    break;
                case "EXTRACT":
                    a = "ms146012.aspx";
                    break;
                case "FILTER":
                    a = "ms146037.aspx";
                    break;
                case "FIRSTCHILDE":
                    a = "ms144947.aspx";
                    break;
                case "FIRSTSIBLING":
                    a = "ms145956.aspx";
                    break;
                case "FROM":
                    a = "ms144785(SQL.90).aspx";
                    break;
                case "GENERATE":
                    a = "ms145526.aspx";
                    break;
                case "HEAD":
                    a = "ms144859.aspx";
                    break;
                case "HIERARCHIZE":
                    a = "ms145981.aspx";
                    break;
                case "HIERACHY":
                    a = "ms144781.aspx";
                    break;
                case "IIF":
                    a = "ms145994.aspx";
                    break;
                case "INTERSECT":
                    a = "ms144943.aspx";
                    break;
                case "ISANCESTOR":
                    a = "ms144842.aspx";
                    break;
                case "ISEMPTY":
                    a = "ms145507.aspx";
                    break;
                case "ISGENERATION":
                    a = "ms146028.aspx";
                    break;
                case "ISLEAF":
                    a = "ms144932.aspx";
                    break;
                case "ISSIBLING":
                    a = "ms144749.aspx";
                    break;
                case "ITEM":
                    a = "ms145501.aspx";
                    break;
                case "KPIGOAL":
                    a = "ms144840.aspx";
                    break;
                case "KPISTATUS":
                    a = "ms145993(SQL.90).aspx";
                    break;
                case "KPITREND":
                    a = "ms144771.aspx";
                    break;
                case "KPIWEIGHT":
                    a = "ms145602(SQL.90).aspx";
                    break;
                case "KPICURRENTTIMEMEMBER":
                    a = "ms146057.aspx";
                    break;
                case "KPIVALUE":
                    a = "ms146049.aspx";
                    break;
                case "LAG":
                    a = "ms144866.aspx";
                    break;
                case "LASTCHILDE":
                    a = "ms145576.aspx";
                    break;
                case "LASTPERIODS":
                    a = "ms145588.aspx";
                    break;
                case "LASTSIBLING":
                    a = "ms144863.aspx";
                    break;
                case "LEAD":
                    a = "ms146081.aspx";
                    break;
                case "LEAVES":
                    a = "ms144804.aspx";
                    break;
                case "LEVEL":
                    a = "ms144794.aspx";
                    break;
                case "LEVELS":
                    a = "ms144796.aspx";
                    break;
                case "LINKMEMBER":
                    a = "ms146058.aspx";
                    break;
                case "LINREGINTERCEPT":
                    a = "ms145490.aspx";
                    break;
                case "LINREGPOINT":
                    a = "ms144752.aspx";
                    break;
                case "LINREGR2":
                    a = "ms145494.aspx";
                    break;
                case "LINREGSLOPE":
                    a = "ms146085.aspx";
                    break;
                case "LINREGVARIANCE":
                    a = "ms144763.aspx";
                    break;
                case "LOOKUPCUBE":
                    a = "ms144720.aspx";
                    break;
                case "MAX":
                    a = "ms145601.aspx";
                    break;
                case "MEASUREGROUPMEASURES":
                    a = "ms145485.aspx";
                    break;
                case "MEDIAN":
                    a = "ms145570.aspx";
                    break;
                case "MEMBERS":
                    a = "ms144851(SQL.90).aspx";
                    break;
                case "MEMBERTOSTR":
                    a = "ms144775.aspx";
                    break;
                case "MEMBERVALUE":
                    a = "ms146082.aspx";
                    break;
                case "MIN":
                    a = "ms145600.aspx";
                    break;
                case "MTD":
                    a = "ms144753.aspx";
                    break;
                case "NAME":
                    a = "ms145583.aspx";
                    break;
                case "NAMETOSET":
                    a = "ms146035.aspx";
                    break;
                case "NEXTMEMBER":
                    a = "ms145977.aspx";
                    break;
                case "NONEMPTY":
                    a = "ms145988.aspx";
                    break;
                case "NONEMPTYCROSSJOIN":
                    a = "ms144797.aspx";
                    break;
                case "OPENINGPERIOD":
                    a = "ms145992(SQL.90).aspx";
                    break;
                case "ORDER":
                    a = "ms145587.aspx";
                    break;
                case "ORDINAL":
                    a = "ms145509.aspx";
                    break;
                case "PARALLELPERIOD":
                    a = "ms145500.aspx";
                    break;
                case "PARENT":
                    a = "ms145513.aspx";
                    break;
                case "PERIODSTODATE":
                    a = "ms144925.aspx";
                    break;
                case "PREDICT":
                    a = "ms145621.aspx";
                    break;
                case "PREVMEMBER":
                    a = "ms144719.aspx";
                    break;
                case "PROPERTIES":
                    a = "ms144821(SQL.90).aspx";
                    break;
                case "QTD":
                    a = "ms145978.aspx";
                    break;
                case "RANK":
                    a = "ms144726.aspx";
                    break;
                case "ROLLUPCHILDREN":
                    a = "ms144935.aspx";
                    break;
                case "ROOT":
                    a = "ms146076(SQL.90).aspx";
                    break;
                case "SELECT":
                    a = "ms146002(SQL.90).aspx";
                    break;
                case "SETTOARRAY":
                    a = "ms146013.aspx";
                    break;
                case "SETTOSTR":
                    a = "ms146015.aspx";
                    break;
                case "SIBLINGS":
                    a = "ms144745.aspx";
                    break;
                case "STDDEV":
                    a = "ms146034.aspx";
                    break;
                case "STDDEVP":
                    a = "ms146019.aspx";
                    break;
                case "STDEV":
                    a = "ms146034.aspx";
                    break;
                case "STDEVP":
                    a = "ms146019.aspx";
                    break;
                case "STRIPCALCULATEDMEMBER":
                    a = "ms145983.aspx";
                    break;
                case "STRTOMEMBER":
                    a = "ms146022.aspx";
                    break;
                case "STRTOSET":
                    a = "ms144782.aspx";
                    break;
                case "STRTOTUPLE":
                    a = "ms146079.aspx";
                    break;
                case "STRTOVALUE":
                    a = "ms144951.aspx";
                    break;
                case "SUBSET":
                    a = "ms144767.aspx";
                    break;
                case "SUM":
                    a = "ms145484.aspx";
                    break;
                case "TAIL":
                    a = "ms146056.aspx";
                    break;
                case "THIS":
                    a = "ms145569.aspx";
                    break;
                case "TOGGLEDRILLSTATE":
                    a = "ms144929.aspx";
                    break;
                case "TOPCOUNT":
                    a = "ms144792.aspx";
                    break;
                case "TOPPERCENT":
                    a = "ms145498.aspx";
                    break;
                case "TOPSUM":
                    a = "ms146083.aspx";
                    break;
                case "TUPLETOSTR":
                    a = "ms145483.aspx";
                    break;
                case "UNION":
                    a = "ms146030.aspx";
                    break;
                case "UNIQUENAME":
                    a = "ms146038.aspx";
                    break;
                case "UNKNOWNMEMBER":
                    a = "ms144853.aspx";
                    break;
                case "UNORDER":
                    a = "ms145609.aspx";
                    break;
                case "USERNAME":
                    a = "ms146016.aspx";
                    break;
                case "VALIDMEASURE":
                    a = "ms145972.aspx";
                    break;
                case "VALUE":
                    a = "ms145982.aspx";
                    break;
                case "VAR":
                    a = "ms144917.aspx";
                    break;
                case "VARIANCE":
                    a = "ms145586.aspx";
                    break;
                case "VARIANCEP":
                    a = "ms145586.aspx";
                    break;
                case "VARP":
                    a = "ms145995.aspx";
                    break;
                case "VISUALTOTALS":
                    a = "ms145527.aspx";
                    break;
                case "WTD":
                    a = "ms146039.aspx";
                    break;
                case "YTD":
                    a = "ms146039.aspx";
                    break;
            }
            return a;
        }

        void editor_KeyTyped(object sender, KeyTypedEventArgs e)
        {
            // Typed keys are handled in checkKeyTyped so the same logic sits behind one method
            // with its own exception handling.
            checkKeyTyped(sender, e);
        }

        /// <summary>
        /// Holds the last three selected texts and, for each, whether the selection was made
        /// backwards. Reading returns only the newest entry; editor_KeyTyping reads the one before
        /// it through lastSelectedText_1 and IsFirstSet_1.
        /// </summary>
        string LastSelected
        {
            get { return lastSelectedText_0; }
            set {
                bool isFirstSet = false;
                // A selection whose start offset lies after its end offset was dragged backwards;
                // that direction is recorded as the flag for this entry.
                if (editor.SelectedView.Selection != null && editor.SelectedView.Selection.StartOffset > editor.SelectedView.Selection.EndOffset)
                {
                    isFirstSet = true;
                }
                // Both histories shift in the same order, oldest first, so entry n of the text
                // history and flag n always describe the same assignment. After assigning "A",
                // "B", "C" in turn, _0 is "C", _1 is "B" and _2 is "A".
                IsFirstSet_2 = IsFirstSet_1;
                IsFirstSet_1 = IsFirstSet_0;
                IsFirstSet_0 = isFirstSet;

                lastSelectedText_2 = lastSelectedText_1;
                lastSelectedText_1 = lastSelectedText_0;
                lastSelectedText_0 = value;                
            }
        }

        /// <summary>
        /// Runs before the typed key is applied, which lets it rewrite the selected completion
        /// item's pre and post text before the member list inserts them.
        /// </summary>
        void editor_KeyTyping(object sender, KeyTypingEventArgs e)
        {
            try
            {
                // A space closes the member list and ends handling, so no completion is applied
                // for that key.
                if (e.KeyChar == ' ')
                {
                    editor.IntelliPrompt.MemberList.Abort();
                    return;
                }
                // A dot or Backspace also closes the list, but handling continues, so a Return or
                // Tab check below is simply skipped because the list is no longer visible.
                if (e.KeyChar == '.' || e.KeyData == Keys.Back)
                {
                    editor.IntelliPrompt.MemberList.Abort();
                }

                
                if (editor.IntelliPrompt.MemberList.Visible && editor.IntelliPrompt.MemberList.SelectedItem != null)
                {
                    switch (e.KeyData)
                    {
                        case Keys.Return:
                            {
                                // Completion templates use '|' as a line marker; both the pre text
                                // and the post text have it replaced with a line break sequence
                                // before insertion.
                                string keyToAdd = editor.IntelliPrompt.MemberList.SelectedItem.AutoCompletePostText;
                                string pretext = "";
                                pretext = editor.IntelliPrompt.MemberList.SelectedItem.AutoCompletePreText;
                                editor.IntelliPrompt.MemberList.SelectedItem.AutoCompletePreText = pretext.Replace("|", "\n\r");

                                if (!string.IsNullOrEmpty(keyToAdd))
                                {
                                    keyToAdd = keyToAdd.Replace("|", "\n\r");
                                    // Placeholders in the template are filled with the previously
                                    // stored selection, not the newest one, so the text selected
                                    // before the current one becomes the argument.
                                    if (!string.IsNullOrEmpty(lastSelectedText_1))
                                    {
                                        // The test looks for the bare names while the replacements
                                        // target the names wrapped in « and », so only
                                        // placeholders written with those marks are filled.
                                        if (keyToAdd.Contains("SET_1") || keyToAdd.Contains("SET_2"))
                                        {
                                            // When the stored selection was made backwards its
                                            // text goes into the second set slot; otherwise it
                                            // goes into the first.
                                            if (IsFirstSet_1)
                                            {
                                                keyToAdd = keyToAdd.Replace("«SET_2»", lastSelectedText_1);
                                            }
                                            else
                                            {
                                                keyToAdd = keyToAdd.Replace("«SET_1»", lastSelectedText_1);
                                            }                                            
                                        }
                                        else if (keyToAdd.Contains("SET_EXPRESSION"))
                                        {
                                            keyToAdd = keyToAdd.Replace("«SET_EXPRESSION»", lastSelectedText_1);
                                        }
                                        else if (keyToAdd.Contains("MEMBER_EXPRESSION"))
                                        {
                                            keyToAdd = keyToAdd.Replace("«MEMBER_EXPRESSION»", lastSelectedText_1);
                                        }
                                    }

                                    editor.IntelliPrompt.MemberList.SelectedItem.AutoCompletePostText = keyToAdd;

                                    // If the post text already begins with the pre text, the pre
                                    // text is cleared so that prefix is not inserted twice.
                                    if (!string.IsNullOrEmpty(pretext) && !string.IsNullOrEmpty(keyToAdd) && keyToAdd.StartsWith(pretext))
                                    {
                                        editor.IntelliPrompt.MemberList.SelectedItem.AutoCompletePreText = "";
                                    }
                                }
                            }
                            break;
                        case Keys.Tab:
                            // Tab completion clears the item's post text, so no template or
                            // placeholder text is attached for that key.
                            editor.IntelliPrompt.MemberList.SelectedItem.AutoCompletePostText = "";
                            break;
                    }
                }
            }
            catch(Exception exp)
            {
                RENDARA.DispatchException(exp, true);
            }
        }

        void editor_KeyPress(object sender, KeyPressEventArgs e)
        {
            
        }

        /// <summary>
        /// Derives the word being typed from the current line up to the caret and decides whether
        /// to open, keep or close the member list.
        /// </summary>
        void checkKeyTyped(object sender, KeyTypedEventArgs e)
        {
            string partialText;
            int caretCol = 0;
            
            try
            {
                caretCol = editor.Caret.CharacterColumn;
                partialText = editor.SelectedView.CurrentDocumentLine.Text;

                // The caret column can exceed the line length when the caret sits past the last
                // character; the text is then kept whole instead of letting Substring throw.
                if (caretCol > partialText.Length)
                    partialText = partialText.Substring(0, partialText.Length);
                else
                    partialText = partialText.Substring(0, caretCol);
                

                // Up and Down while the list is shown are left to the list for moving its
                // selection, so the text is not re-evaluated.
                if (editor.IntelliPrompt.MemberList != null && editor.IntelliPrompt.MemberList.Visible)
                    if (e.KeyData == Keys.Down || e.KeyData == Keys.Up)
                        return;


                // An empty prefix or a key that IsIntellisenseChar rejects closes the list.
                if (string.IsNullOrEmpty(partialText) || !IsIntellisenseChar(e))
                {
                    if (editor.IntelliPrompt.MemberList != null)
                        editor.IntelliPrompt.MemberList.Abort();
                    return;
                }

                char c;                
                int i;
                string stopword = "";
                // A dot typed after at least one other character asks for member completion with
                // "." as the stop word and an empty prefix.
                if (partialText.Length > 1 && e.KeyChar == '.')
                {
                    editorIntellisense("", ".");
                    return;
                }
                else if (e.KeyData == (Keys.Space | Keys.Control) && partialText.Length > 1 && partialText[partialText.Length - 1] == '.')
                {
                    editorIntellisense("", ".");                    
                    return;
                }

                // Since a dot with a prefix longer than one character has already returned, this
                // branch runs for any prefix of two or more characters; a single-character line
                // keeps its whole text and an empty stop word.
                if (((e.KeyData == Keys.Back && partialText.Length > 1) || (partialText.Length > 1 && e.KeyChar != '.')))
                {
                    // Scans backwards for the nearest delimiter; the first one found becomes the
                    // stop word and ends the scan.
                    for (i = partialText.Length - 1; i >= 0; i--)
                    {
                        c = partialText[i];
                        switch (c)
                        {
                            case ' ':
                            case '\t':
                            case '(':
                            case ')':
                            case '[':
                            case ']':
                            case '{':
                            case '}':
                            case '+':
                            case '-':
                            case '/':
                            case '*':
                            case ',':
                            case '.':
                            case ';':
                            case '«':
                            case '»':
                                stopword += c;
                                // If the delimiter is the character just before the caret there is
                                // no word being typed, so the list is closed.
                                if (i == (partialText.Length - 1))
                                {
                                    editor.IntelliPrompt.MemberList.Abort();                                    
                                    return;
                                }
                                break;
                        }
                        if (!string.IsNullOrEmpty(stopword)) break;
                    }

                    // Keeps the text after the delimiter. For "SELECT Cro" with the caret at
                    // column 10, the scan stops at the space at index 6 and Substring(7, 3) gives
                    // "Cro" with stop word " ". With no delimiter the loop ends at -1 and the
                    // whole text is kept.
                    if (i >= -1 && i <= (partialText.Length - 1))
                        partialText = partialText.Substring(i + 1, (partialText.Length - 1) - (i));
                    else
                        partialText = "";
                }

                // A hidden list is opened for the extracted word; an open list is only checked
                // against the word's length.
                if (!editor.IntelliPrompt.MemberList.Visible)
                {
                    editorIntellisense(partialText, stopword);
                }
                else
                    intellisenseCheckTextLenght(partialText);
            }
            catch (Exception exp)
            {
                RENDARA.DispatchException(exp, true);
            }
        }

        /// <summary>
        /// Closes the member list once the typed word is longer than the selected item's text. With
        /// "Sum" selected, typing "Summ" (four characters against three) closes the list.
        /// </summary>
        void intellisenseCheckTextLenght(string ss)
        {
            if (editor.IntelliPrompt.MemberList != null)
                if (editor.IntelliPrompt.MemberList.SelectedItem != null)
                    if (editor.IntelliPrompt.MemberList.SelectedItem.Text.Length < ss.Length)
                    {
                        editor.IntelliPrompt.MemberList.Abort();
                    }
        }

		/// <summary>
		/// Runs only the selected text; with no selection nothing happens.
		/// </summary>
		public void ExecuteSelected()
		{
			if (!string.IsNullOrEmpty(editor.SelectedView.SelectedText))
            {
                // The full editor text and the source marker are stored in the analysis settings
                // before the fragment is run.
                Analysis.Settings["mdx_source_editor"] = this.editor.Text;
                Analysis.Settings["mdx_source"] = "editor";
				string mdx = editor.SelectedView.SelectedText;
				string newMdx = CheckSelectedPortionOfMdx(mdx);
                if (!string.IsNullOrEmpty(newMdx))
                    ExecutePartial(newMdx);
            }
		}

        public void ShowMicrosoftHelp()
        {
            if (!string.IsNullOrEmpty(editor.SelectedView.SelectedText))
                MShelpOnTheWeb(editor.SelectedView.SelectedText);
            else
                MessageBox.Show(this, Language.WINCTRL_MdxEdtrCtrl_MsHlpDes, Language.WINCTRL_MdxEdtrCtrl_MsHlpTitle);
        }

		/// <summary>
		/// Wraps a bare fragment into a runnable query against the analysis cube. For
		/// "[Measures].[X]" with cube "Sales" the result is "SELECT", an empty line, the fragment,
		/// "ON 0", "FROM" and "[Sales]" on separate lines.
		/// </summary>
		private string CheckSelectedPortionOfMdx(string mdx)
		{
			// The command is built only to read the cube name from its structure; it is not
			// executed here.
			MdxElementOperationCommand cmd = new MdxElementOperationCommand((IAnalysis)(Lib.CP3.Report)Analysis, this.editor.Text, string.Format("{0} '{1}'", Language.WINCTRL_MdxEdtrCtrl_ChngMdxFor, Analysis.Caption));
			string cubename = "[" + cmd.Structure.Cube.Name + "]";

			// The keyword tests are plain case-insensitive substring checks, so the keyword
			// appearing anywhere in the fragment, even inside a name, counts as present.
			if (!mdx.ToUpper().Contains("SELECT")) {
				mdx = "SELECT||" + mdx;
			}
			if (!mdx.ToUpper().Contains("FROM")) {
				mdx = mdx + "|ON 0|FROM|" + cubename;
			}
			// All '|' markers become CRLF, including any '|' that was already in the selected
			// text.
			mdx = mdx.Replace("|", "\r\n");
			return mdx;
		}		

		public bool CheckBrackets()
		{
			return CheckBrackets(editor.SelectedView.SelectedText);
		}

		/// <summary>
		/// Counts round, square and curly brackets in the given text, reports the first closing
		/// bracket with no opening partner, and otherwise shows the totals. Returns true only when
		/// every kind balances; an empty text, a nesting error or unequal totals return false.
		/// </summary>
		private bool CheckBrackets(string originalMdxPart)
		{
			if (!string.IsNullOrEmpty(originalMdxPart)) {
				// "]]" is the escaped closing bracket inside a square-bracket name; replacing it
				// with two characters of the same length removes it from the count while keeping
				// every index equal to its index in the original text, which ErrorNestingBrackets
				// relies on.
				string mdx = originalMdxPart.Replace("]]", "||");
				bool error = false;
				string lineBreak = "\r\n";

				// The shared counters are reset so that totals from an earlier check do not carry
				// over.
				oB = 0;
				cB = 0;
				oSB = 0;
				oCB = 0;
				cSB = 0;
				cCB = 0;
				
				// Each kind is counted on its own, so the check covers how many brackets of a kind
				// have closed versus opened at each point, not how different kinds interleave.
				for (int k = 0; k < mdx.Length; k++) {
					switch (mdx[k]) {
						case '(':
							oB += 1;
							break;
						case '{':
							oCB += 1;
							break;
						case '[':
							oSB += 1;
							break;
						case ')':
							cB += 1;
							// A closing bracket that outnumbers the openings so far means it has
							// no partner; the error is shown and the scan stops at this position.
							if (cB > oB) {
								error = ErrorNestingBrackets(originalMdxPart, k, "()");
							}
							break;
						case ']':
							cSB += 1;
							if (cSB > oSB) {
								error = ErrorNestingBrackets(originalMdxPart, k, "[]");
							}
							break;
						case '}':
							cCB += 1;
							if (cCB > oCB) {
								error = ErrorNestingBrackets(originalMdxPart, k, "{}");
							}
							break;
						// Backslash and pipe are listed but change no counter.
						case '\\':
							break;
						case '|':
							break;
					}
					if (error == true) break;
				}

				if (error == false) {
					
					// Equal totals for all three kinds give the OK message; any difference shows
					// the counts per kind side by side and returns false.
					if (oB != cB || oSB != cSB || oCB != cCB) {
						MessageBox.Show(
							Language.WINCTRL_MdxEdtrCtrl_BrcktCntMsg + lineBreak
							+ lineBreak + oB + " (     ) " + cB + lineBreak
							+ oSB + " [     ] " + cSB + lineBreak
							+ oCB + " {     } " + cCB + lineBreak, Language.WINCTRL_MdxEdtrCtrl_BrcktCount, MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
					} else {
						MessageBox.Show(
							"OK" + lineBreak
							+ lineBreak + oB + " (     ) " + cB + lineBreak
							+ oSB + " [     ] " + cSB + lineBreak
							+ oCB + " {     } " + cCB + lineBreak, Language.WINCTRL_MdxEdtrCtrl_BrcktCount, MessageBoxButtons.OK, MessageBoxIcon.Information);
						return true;
					}
				}
			} else
				MessageBox.Show(this, Language.WINCTRL_MdxEdtrCtrl_BrcktMsgDes, Language.WINCTRL_MdxEdtrCtrl_MsHlpTitle);
			return false;
		}

		/// <summary>
		/// Shows which closing bracket lacks an opening one, its index, and the original text from
		/// the start up to and including that bracket followed by an arrow. Always returns true so
		/// the caller's loop stops.
		/// </summary>
		private bool ErrorNestingBrackets(string originalMdxPart, int kk, string brackets)
		{
			string leftBrk = "", rightBrk = "";
			string lineBreak = "\r\n";
			string mdxPart = "";

			if (brackets == "{}") {
				leftBrk = "{";
				rightBrk = "}";
			} else if (brackets == "[]") {
				leftBrk = "[";
				rightBrk = "]";
			} else if (brackets == "()") {
				leftBrk = "(";
				rightBrk = ")";
			}

			// kk is a position found in the adjusted text, which has the same length as the
			// original, so Substring(0, kk + 1) ends exactly at the offending bracket.
			mdxPart = originalMdxPart.Substring(0, kk + 1);
			MessageBox.Show(
				Language.WINCTRL_MdxEdtrCtrl_ClsngBrct + " " + rightBrk + " "
				+ Language.WINCTRL_MdxEdtrCtrl_WthtOpn + " " + leftBrk + lineBreak
				+ Language.WINCTRL_MdxEdtrCtrl_AtPos + " " + kk + lineBreak
				+ lineBreak + Language.WINCTRL_MdxEdtrCtrl_start + ">" + lineBreak + mdxPart + "<--", Language.WINCTRL_MdxEdtrCtrl_BrcktCount,
				MessageBoxButtons.OK, MessageBoxIcon.Error);
			
			return true;
		}
		
		public void editor_TextChanged(object sender, EventArgs e)
		{
			// The syntax check runs on every text change, with false as its argument.
			CheckSyntax(false);
		}

		public bool FoldUnFold()
		{
			return FoldUnFold(editor.SelectedView.SelectedText);
		}

		/// <summary>
		/// Collapses or expands all outlining nodes at once, choosing the direction from the node
		/// under the caret. If that node is expanded everything is collapsed, otherwise everything
		/// is expanded.
		/// </summary>
		private bool FoldUnFold(string originalMdxPart)
		{			
			bool unfold = true;

			// The first top-level node's state is the fallback when no node contains the caret.
			if (editor.Document.Outlining.RootNode.Count > 0)
				unfold = editor.Document.Outlining.RootNode[0].Expanded;

			OutliningNode node = editor.Document.Outlining.RootNode.FindNodeRecursive(editor.Caret.Offset);
			if (node != null)
				unfold = node.Expanded;
			else
			{
				// When the caret sits just after a node's end, the offset one character back still
				// finds that node.
				if (editor.Caret.Offset > 0)
				{
					node = editor.Document.Outlining.RootNode.FindNodeRecursive(editor.Caret.Offset - 1);
					if (node != null)
						unfold = node.Expanded;
				}
			}
			if (unfold)
				editor.Document.Outlining.RootNode.CollapseDescendants();
			else
				editor.Document.Outlining.RootNode.ExpandDescendants();
			return false;
		}

		/// <summary>
		/// Toggles the horizontal split of the editor view; the selected text is passed on but the
		/// toggle does not depend on it.
		/// </summary>
		public bool SplitWindowsH()
		{
			return SplitWindowsH(editor.SelectedView.SelectedText);
		}

		private bool SplitWindowsH(string originalMdxPart)
		{
			editor.HasHorizontalSplit = !editor.HasHorizontalSplit;
			return false;
		}		

		/// <summary>
		/// Toggles the vertical split of the editor view in the same way.
		/// </summary>
		public bool SplitWindowsV()
		{
			return SplitWindowsV(editor.SelectedView.SelectedText);
		}

		private bool SplitWindowsV(string originalMdxPart)
		{
			editor.HasVerticalSplit = !editor.HasVerticalSplit;
			return false;
		}

		public bool Comment()
		{
			return Comment(editor.SelectedView.SelectedText);
		}

		/// <summary>
		/// Toggles "--" line comments on every line the selection touches, or on the caret's line
		/// when nothing is selected and that line has text.
		/// </summary>
		private bool Comment(string originalMdxPart)
		{
			if (!string.IsNullOrEmpty(originalMdxPart) || editor.Document.Lines[editor.SelectedView.Selection.StartEditPosition.Line].Text.Length > 0) {
				int startLine = 0;
				int endLine = 0;

				// A selection dragged upwards has its start below its end, so the two line numbers
				// are swapped to get an ascending range.
				if (editor.SelectedView.Selection.StartEditPosition.Line > editor.SelectedView.Selection.EndEditPosition.Line) {
					startLine = editor.SelectedView.Selection.EndEditPosition.Line;
					endLine = editor.SelectedView.Selection.StartEditPosition.Line;
				} else {
					startLine = editor.SelectedView.Selection.StartEditPosition.Line;
					endLine = editor.SelectedView.Selection.EndEditPosition.Line;
				}
				
				// The line where the selection started decides the direction: if it lacks "--",
				// every line in the range gets it added; otherwise "--" is removed only from lines
				// that start with it. Selecting "a" and "--b" from the first line gives "--a" and
				// "----b".
				if (!editor.Document.Lines[editor.SelectedView.Selection.StartEditPosition.Line].Text.StartsWith("--")) {
					for (int i = startLine; i <= endLine; i++) {
						editor.Document.Lines[i].Text = "--" + editor.Document.Lines[i].Text;
					}
				} else {
					for (int i = startLine; i <= endLine; i++) {
						if (editor.Document.Lines[i].Text.StartsWith("--")) {
							editor.Document.Lines[i].Text = editor.Document.Lines[i].Text.Substring(2, editor.Document.Lines[i].Text.Length - 2);
						}
					}
				}
			}
			return false;
		}

		public bool FindReplace()
		{
			return FindReplace(editor.SelectedView.SelectedText);
		}

		/// <summary>
		/// Creates the status panel on first use so a message can be set before any panel exists.
		/// </summary>
		public void SetStatusMessage(string text)
		{
			if (messagePanel == null)
				messagePanel = new StatusBarPanel();
            messagePanel.Text = text;
		}

		/// <summary>
		/// Turns find/replace status events into localized status messages; change types not listed
		/// leave the message unchanged.
		/// </summary>
		void findReplaceForm_StatusChanged(object sender, FindReplaceStatusChangeEventArgs e)
		{
			switch (e.ChangeType) {
				case FindReplaceStatusChangeType.Find:
					SetStatusMessage(string.Format("{0}: \"{1}\"", Language.WINCTRL_MdxEdtrCtrl_Find, e.Options.FindText));
					break;
				case FindReplaceStatusChangeType.PastDocumentEnd:
					SetStatusMessage(Language.WINCTRL_MdxEdtrCtrl_PstDocEnd);
					break;
				case FindReplaceStatusChangeType.Ready:
					SetStatusMessage(Language.WINCTRL_MdxEdtrCtrl_Rdy);
					break;
				case FindReplaceStatusChangeType.Replace:
					SetStatusMessage(string.Format("{0}: \"{1}\", {2}: \"{3}\"", Language.WINCTRL_MdxEdtrCtrl_Rplc, e.Options.FindText, Language.WINCTRL_MdxEdtrCtrl_wth, e.Options.ReplaceText));
					break;
			}
		}

		/// <summary>
		/// Creates the find/replace form once and reuses it, so the event is subscribed only once
		/// and the shared options persist between openings. A visible form is brought to front; a
		/// hidden one is shown again.
		/// </summary>
		private bool FindReplace(string originalMdxPart)
		{
			if (findReplaceForm == null) {
				findReplaceForm = new FindReplaceForm(this.editor, findReplaceOptions);
				findReplaceForm.StatusChanged += findReplaceForm_StatusChanged;
			}
			if (findReplaceForm.Visible)
				findReplaceForm.Activate();
			else
				findReplaceForm.Show();

			return false;
		}

		/// <summary>
		/// Opens the editor's go-to-line dialog owned by this control; unlike the other editor
		/// commands here it returns true.
		/// </summary>
		public bool searchGoToLine()
		{
			editor.ShowGoToLineForm(this);
			return true;
		}
	}
}
