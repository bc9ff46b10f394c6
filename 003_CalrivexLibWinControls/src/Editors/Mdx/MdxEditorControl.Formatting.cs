/*
 * Reformats an MDX query string so that each clause, keyword and bracket sits on its own line.
 * FormatMdxSyntax first removes comments through RemoveMDXComments, which asks IsValidComment
 * whether an inline marker may be removed. It then hides a few sequences behind placeholders,
 * marks keyword and bracket boundaries with '|' characters, and turns those markers into CRLF line
 * breaks. A bounded loop re-splits and trims the lines until no line ends with
 * TOKEN_OPENING_FUNCTION after other text, and then the placeholders are restored and blank lines
 * dropped. The methods are static, write no fields, and share only the class's TOKEN_ constants
 * and helpers such as ReplaceIfToken and StripMultipleTokens.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Calrivex.i18n;
using Calrivex.Lib.Core;
using Calrivex.Orion.Documents;

namespace Calrivex.Lib.WinControls.Editors.Mdx
{
    public partial class MdxEditorControl : UserControl, IDocumentWindow, IDocumentOperations, IExecutableProvider, IExecutableObject, ISubParticle, IOID, IExecuteProvider, ITranslatable
    {
        /// <summary>
        /// Runs the whole formatting pipeline on one command and returns the new text. The input
        /// must not be null, because Trim is called on it before anything else.
        /// </summary>
        public static string FormatMdxSyntax(string InputMDXCommand)
        {

            string[] arrMDXParts = null;
            string OutputMDXCommand = null;
            // Controls the main loop despite its name: each pass sets it to true, and only a kept
            // line that ends with TOKEN_OPENING_FUNCTION without being that token alone sets it
            // back to false to ask for another pass.
            bool OpenedCommentsExist = false;

            OutputMDXCommand = InputMDXCommand.Trim();
            // Comments are removed first, so keywords and brackets inside them are never marked or
            // split below. CRLF and tab sequences then go through StripMultipleTokens before any
            // markers are added.
            OutputMDXCommand = RemoveMDXComments(OutputMDXCommand);
            OutputMDXCommand = StripMultipleTokens(OutputMDXCommand, vbCrLf);
            OutputMDXCommand = StripMultipleTokens(OutputMDXCommand, vbTab);

            // CPGO is swapped for a placeholder made only of symbols, so none of the keyword
            // replacements below can match inside it. It is restored at the very end.
            if (OutputMDXCommand.Contains("CPGO")) 
            {
                OutputMDXCommand = OutputMDXCommand.Replace("CPGO", "@€@€@");
            }

            // Each doubled closing bracket is hidden behind a placeholder for the whole pipeline,
            // so the bracket and keyword steps never see it. It is put back just before the '||'
            // pairs are deleted.
            OutputMDXCommand = OutputMDXCommand.Replace("]]", "1CPBRCSCP9");

            // Named axes are rewritten in their ON AXIS(n) form before keyword marking:
            // TOKEN_COLUMNS through TOKEN_CHAPTERS map to axes 0 through 4 in that order.
            OutputMDXCommand = ReplaceIfToken(OutputMDXCommand, TOKEN_COLUMNS, "ON AXIS(0)", true).Trim();
            OutputMDXCommand = ReplaceIfToken(OutputMDXCommand, TOKEN_ROWS, "ON AXIS(1)", true).Trim();
            OutputMDXCommand = ReplaceIfToken(OutputMDXCommand, TOKEN_PAGES, "ON AXIS(2)", true).Trim();
            OutputMDXCommand = ReplaceIfToken(OutputMDXCommand, TOKEN_SECTIONS, "ON AXIS(3)", true).Trim();
            OutputMDXCommand = ReplaceIfToken(OutputMDXCommand, TOKEN_CHAPTERS, "ON AXIS(4)", true).Trim();

            // Covers axes 0 to 127 written as 'ON n' after a space or a line break, comparing
            // case-insensitively. Example with i = 2: ' on 2' becomes TOKEN_SPACE + TOKEN_AXIS +
            // '2)'.
            for (int i = 0; i <= 127; i++)
            {
                OutputMDXCommand = Strings.Replace(OutputMDXCommand, " ON " + Convert.ToString(i), TOKEN_SPACE + TOKEN_AXIS + Convert.ToString(i) + ")", 1, -1, CompareMethod.Text).Trim();
                OutputMDXCommand = Strings.Replace(OutputMDXCommand, vbCrLf + "ON " + Convert.ToString(i), TOKEN_SPACE + TOKEN_AXIS + Convert.ToString(i) + ")", 1, -1, CompareMethod.Text).Trim();
            }

            // Each keyword is upper-cased and given '|' markers where a break is wanted; the
            // markers become CRLF inside the main loop. WITH breaks after itself and ON AXIS
            // before itself. WHEN and THEN get no break, and the other keywords break on both
            // sides.
            OutputMDXCommand = ReplaceIfToken(OutputMDXCommand, "with", "WITH|", true).Trim();
            OutputMDXCommand = ReplaceIfToken(OutputMDXCommand, "as", "|AS|", true).Trim();
            OutputMDXCommand = ReplaceIfToken(OutputMDXCommand, "set", "|SET|", true).Trim();
            OutputMDXCommand = ReplaceIfToken(OutputMDXCommand, "member", "|MEMBER|", true).Trim();
            OutputMDXCommand = ReplaceIfToken(OutputMDXCommand, "select", "|SELECT|", true).Trim();
            OutputMDXCommand = ReplaceIfToken(OutputMDXCommand, "non empty", "|NON EMPTY|", true).Trim();
            OutputMDXCommand = ReplaceIfToken(OutputMDXCommand, "on axis", "|ON AXIS", true).Trim();
            OutputMDXCommand = ReplaceIfToken(OutputMDXCommand, "from", "|FROM|", true).Trim();
            OutputMDXCommand = ReplaceIfToken(OutputMDXCommand, "where", "|WHERE|", true).Trim();
            OutputMDXCommand = ReplaceIfToken(OutputMDXCommand, "and", "|AND|", true).Trim();
            OutputMDXCommand = ReplaceIfToken(OutputMDXCommand, "and not", "|AND NOT|", true).Trim();
            OutputMDXCommand = ReplaceIfToken(OutputMDXCommand, "or", "|OR|", true).Trim();
            OutputMDXCommand = ReplaceIfToken(OutputMDXCommand, "or not", "|OR NOT|", true).Trim();

            OutputMDXCommand = ReplaceIfToken(OutputMDXCommand, "case", "|CASE|", true).Trim();
            OutputMDXCommand = ReplaceIfToken(OutputMDXCommand, "end", "|END|", true).Trim();
            OutputMDXCommand = ReplaceIfToken(OutputMDXCommand, "when", "WHEN", true).Trim();
            OutputMDXCommand = ReplaceIfToken(OutputMDXCommand, "then", "THEN", true).Trim();

            // Braces and parentheses get markers on both sides through ReplaceIfTokenSetBracket,
            // so they can end up as lines of their own.
            OutputMDXCommand = ReplaceIfTokenSetBracket(OutputMDXCommand, "{", "|{|", true).Trim();
            OutputMDXCommand = ReplaceIfTokenSetBracket(OutputMDXCommand, "}", "|}|", true).Trim();
            OutputMDXCommand = ReplaceIfTokenSetBracket(OutputMDXCommand, "(", "|(|", true).Trim();
            OutputMDXCommand = ReplaceIfTokenSetBracket(OutputMDXCommand, ")", "|)|", true).Trim();

            // Runs on the '|' markers once all keywords and brackets are marked, where
            // neighbouring replacements can leave markers side by side.
            OutputMDXCommand = StripMultipleTokens(OutputMDXCommand, "|");

            // Counts passes. The check at the top stops the loop after 101 passes even if a line
            // still ends with TOKEN_OPENING_FUNCTION: the counter goes through 0 to 100 before a
            // pass, and 101 breaks out.
            int intLoopLevel = 0;

            #region Main Loop

            while (!OpenedCommentsExist)
            {
                // This pass is assumed to be the last until the final line scan clears the flag.
                OpenedCommentsExist = true;
                if (intLoopLevel > 100)
                {
                    break;
                }

                intLoopLevel += 1;

                // Axis forms are turned back into the axis tokens for the splitting and trimming
                // of this pass. They become ON AXIS(n) again once the parts are rejoined.
                OutputMDXCommand = Strings.Replace(OutputMDXCommand, "ON AXIS(0)", TOKEN_COLUMNS, 1, -1, CompareMethod.Text).Trim();
                OutputMDXCommand = Strings.Replace(OutputMDXCommand, "ON AXIS(1)", TOKEN_ROWS, 1, -1, CompareMethod.Text).Trim();
                OutputMDXCommand = Strings.Replace(OutputMDXCommand, "ON AXIS(2)", TOKEN_PAGES, 1, -1, CompareMethod.Text).Trim();
                OutputMDXCommand = Strings.Replace(OutputMDXCommand, "ON AXIS(3)", TOKEN_SECTIONS, 1, -1, CompareMethod.Text).Trim();
                OutputMDXCommand = Strings.Replace(OutputMDXCommand, "ON AXIS(4)", TOKEN_CHAPTERS, 1, -1, CompareMethod.Text).Trim();

                // All line-break forms are normalised. Tabs become spaces, CRLF and bare LF become
                // '|', and stray CRs are dropped; then every marker becomes CRLF. Example: 'A' LF
                // 'B' CRLF 'C' gives 'A|B|C' and then three CRLF-separated lines.
                OutputMDXCommand = Strings.Replace(OutputMDXCommand, vbTab, " ", 1, -1, CompareMethod.Text).Trim();

                OutputMDXCommand = Strings.Replace(OutputMDXCommand, vbCrLf, "|", 1, -1, CompareMethod.Text).Trim();
                OutputMDXCommand = Strings.Replace(OutputMDXCommand, vbCr, "", 1, -1, CompareMethod.Text).Trim();
                OutputMDXCommand = Strings.Replace(OutputMDXCommand, vbLf, "|", 1, -1, CompareMethod.Text).Trim();
                OutputMDXCommand = StripMultipleTokens(OutputMDXCommand, "|");

                OutputMDXCommand = Strings.Replace(OutputMDXCommand, "|", vbCrLf, 1, -1, CompareMethod.Text);

                OutputMDXCommand = StripMultipleTokens(OutputMDXCommand, vbCrLf);
                OutputMDXCommand = StripMultipleTokens(OutputMDXCommand, vbCr);
                OutputMDXCommand = StripMultipleTokens(OutputMDXCommand, vbLf);

                string[] delimArray;
                delimArray = new string[] { "\r\n" };

                // RemoveEmptyEntries drops the empty strings between consecutive breaks, leaving
                // one entry per non-empty line.
                arrMDXParts = OutputMDXCommand.Split(delimArray, StringSplitOptions.RemoveEmptyEntries);

                // Leading breaks, tabs and spaces are trimmed from each part. If stripping throws,
                // the exception is discarded and the part keeps its value.
                for (int i = Information.LBound(arrMDXParts, 1); i <= Information.UBound(arrMDXParts, 1); i++)
                {
                    try
                    {
                        arrMDXParts[i] = StripLeadingTokens(arrMDXParts[i], vbCrLf).Trim();
                        arrMDXParts[i] = StripLeadingTokens(arrMDXParts[i], vbTab).Trim();
                        arrMDXParts[i] = StripLeadingTokens(arrMDXParts[i], " ").Trim();
                    }
                    catch (Exception ex)
                    {
                    }

                    // The switch compares whole parts and is case-sensitive, so an operator
                    // reaches these cases only when it stands on a line by itself.
                    switch (arrMDXParts[i])
                    {
                        // A part that is exactly '<>', '<=' or '>=' becomes a '||…||' placeholder,
                        // and a part that is exactly such a placeholder becomes the operator
                        // again. A lone operator therefore switches form on each pass it goes
                        // through.
                        case "<>":
                            {
                                arrMDXParts[i] = Strings.Replace(arrMDXParts[i], "<>", " ||different|| ").Trim();
                                break;
                            }

                        case "<=":
                            {
                                arrMDXParts[i] = Strings.Replace(arrMDXParts[i], "<=", " ||less or equal|| ").Trim();
                                break;
                            }

                        case ">=":
                            {
                                arrMDXParts[i] = Strings.Replace(arrMDXParts[i], ">=", " ||more or equal|| ").Trim();
                                break;
                            }

                        case "=":
                            {
                                arrMDXParts[i] = Strings.Replace(arrMDXParts[i], "=", " = ").Trim();
                                break;
                            }

                        case ">":
                            {
                                arrMDXParts[i] = Strings.Replace(arrMDXParts[i], ">", " > ").Trim();
                                break;
                            }

                        case "<":
                            {
                                arrMDXParts[i] = Strings.Replace(arrMDXParts[i], "<", " < ").Trim();
                                break;
                            }

                        case "||different||":
                            {
                                arrMDXParts[i] = Strings.Replace(arrMDXParts[i], "||different||", " <> ", 1, -1, CompareMethod.Text).Trim();
                                break;
                            }

                        case "||less or equal||":
                            {
                                arrMDXParts[i] = Strings.Replace(arrMDXParts[i], "||less or equal||", " <= ", 1, -1, CompareMethod.Text).Trim();
                                break;
                            }

                        case "||more or equal||":
                            {
                                arrMDXParts[i] = Strings.Replace(arrMDXParts[i], "||more or equal||", " >= ", 1, -1, CompareMethod.Text).Trim();
                                break;
                            }

                        // The lone parenthesis is handed to ReplaceIfToken with CRLF on both
                        // sides. Trim then removes any surrounding breaks again.
                        case "(":
                            {
                                arrMDXParts[i] = ReplaceIfToken(arrMDXParts[i], "(", vbCrLf + "(" + vbCrLf, true).Trim();
                                break;
                            }
                        case ")":
                            {
                                arrMDXParts[i] = ReplaceIfToken(arrMDXParts[i], ")", vbCrLf + ")" + vbCrLf, true).Trim();
                                break;
                            }
                        // Strings.Replace adds CRLF around the brace, and Trim strips both breaks
                        // again, so the part stays a single '{' or '}'.
                        case "{":
                            {
                                arrMDXParts[i] = Strings.Replace(arrMDXParts[i], "{", vbCrLf + "{" + vbCrLf, 1, -1, CompareMethod.Text).Trim();
                                break;
                            }

                        case "}":
                            {
                                arrMDXParts[i] = Strings.Replace(arrMDXParts[i], "}", vbCrLf + "}" + vbCrLf, 1, -1, CompareMethod.Text).Trim();
                                break;
                            }
                    }

                    // Any breaks left inside a part go through StripMultipleTokens. If that
                    // throws, the part is left unchanged.
                    try
                    {
                        arrMDXParts[i] = StripMultipleTokens(arrMDXParts[i], vbCrLf);
                    }
                    catch (Exception ex)
                    {
                    }
                }

                // The parts are rejoined so that the axis tokens can be turned back into ON
                // AXIS(n) across the whole text before it is split once more.
                OutputMDXCommand = Strings.Join(arrMDXParts, vbCrLf);

                OutputMDXCommand = StripMultipleTokens(OutputMDXCommand, vbCrLf);
                OutputMDXCommand = Strings.Trim(ReplaceIfToken(OutputMDXCommand, TOKEN_COLUMNS, "ON AXIS(0)", true));
                OutputMDXCommand = Strings.Trim(ReplaceIfToken(OutputMDXCommand, TOKEN_ROWS, "ON AXIS(1)", true));
                OutputMDXCommand = Strings.Trim(ReplaceIfToken(OutputMDXCommand, TOKEN_PAGES, "ON AXIS(2)", true));
                OutputMDXCommand = Strings.Trim(ReplaceIfToken(OutputMDXCommand, TOKEN_SECTIONS, "ON AXIS(3)", true));
                OutputMDXCommand = Strings.Trim(ReplaceIfToken(OutputMDXCommand, TOKEN_CHAPTERS, "ON AXIS(4)", true));

                // Strings.Split keeps empty entries, so blank lines reach the loop below and are
                // dropped there by the length check.
                arrMDXParts = Strings.Split(OutputMDXCommand, vbCrLf);

                // The output is rebuilt from scratch on each pass, with every kept line followed
                // by CRLF. After a pass the text therefore ends with a break, unless no line was
                // kept.
                OutputMDXCommand = "";

                for (int i = Information.LBound(arrMDXParts, 1); i <= Information.UBound(arrMDXParts, 1); i++)
                {
                    // A part that is one space is wrapped as '|| ||', so the space-stripping calls
                    // and the length check cannot remove it. The wrapper is deleted after the
                    // loop.
                    if (arrMDXParts[i].Length == 1)
                    {
                        if (arrMDXParts[i] == " ")
                        {
                            arrMDXParts[i] = "||" + arrMDXParts[i] + "||";
                        }
                    }

                    // Leading and then trailing breaks, tabs and spaces are stripped from each
                    // part, in that order.
                    arrMDXParts[i] = StripLeadingTokens(arrMDXParts[i], vbCrLf);
                    arrMDXParts[i] = StripLeadingTokens(arrMDXParts[i], vbCr);
                    arrMDXParts[i] = StripLeadingTokens(arrMDXParts[i], vbLf);
                    arrMDXParts[i] = StripLeadingTokens(arrMDXParts[i], vbTab);
                    arrMDXParts[i] = StripLeadingTokens(arrMDXParts[i], " ");

                    arrMDXParts[i] = StripTrailingTokens(arrMDXParts[i], vbCrLf);
                    arrMDXParts[i] = StripTrailingTokens(arrMDXParts[i], vbCr);
                    arrMDXParts[i] = StripTrailingTokens(arrMDXParts[i], vbLf);
                    arrMDXParts[i] = StripTrailingTokens(arrMDXParts[i], vbTab);
                    arrMDXParts[i] = StripTrailingTokens(arrMDXParts[i], " ");

                    // Only parts with text left after trimming are appended, so blank parts vanish
                    // from the rebuilt output.
                    if (Strings.Len(Strings.Trim(arrMDXParts[i])) > 0)
                    {
                        OutputMDXCommand = OutputMDXCommand + arrMDXParts[i] + vbCrLf;

                        // '&' evaluates both comparisons, which is harmless here because neither
                        // has side effects. A line consisting only of TOKEN_OPENING_FUNCTION does
                        // not trigger another pass.
                        if ((arrMDXParts[i] != TOKEN_OPENING_FUNCTION & Strings.Right(arrMDXParts[i], 1) == TOKEN_OPENING_FUNCTION))
                        {
                            OpenedCommentsExist = false;
                        }
                    }
                }
            }
            #endregion

            // The doubled bracket is restored first. Then every '||' pair is deleted, which
            // unwraps lone-space parts and strips the bars from any operator placeholder still
            // present.
            OutputMDXCommand = OutputMDXCommand.Replace("1CPBRCSCP9", "]]");
            OutputMDXCommand = OutputMDXCommand.Replace("||", "");
            // FormatTabCharacters runs after all line splitting is final, so it sees the finished
            // line layout.
            OutputMDXCommand = FormatTabCharacters(OutputMDXCommand);

            // Each cell-property name gets a break in front. These Replace calls are ordinal and
            // case-sensitive, so only upper-case spellings move. Blank lines they create when a
            // name already began a line are removed by RemoveEmptyLines.
            OutputMDXCommand = OutputMDXCommand.Replace("CELL PROPERTIES VALUE", vbCrLf + "CELL PROPERTIES VALUE");
            OutputMDXCommand = OutputMDXCommand.Replace("FORE_COLOR", vbCrLf + "FORE_COLOR");
            OutputMDXCommand = OutputMDXCommand.Replace("BACK_COLOR", vbCrLf + "BACK_COLOR");
            OutputMDXCommand = OutputMDXCommand.Replace("FORMATTED_VALUE", vbCrLf + "FORMATTED_VALUE");
            OutputMDXCommand = OutputMDXCommand.Replace("FORMAT_STRING", vbCrLf + "FORMAT_STRING");
            OutputMDXCommand = OutputMDXCommand.Replace("FONT_NAME", vbCrLf + "FONT_NAME");
            OutputMDXCommand = OutputMDXCommand.Replace("FONT_SIZE", vbCrLf + "FONT_SIZE");
            OutputMDXCommand = OutputMDXCommand.Replace("FONT_FLAGS", vbCrLf + "FONT_FLAGS");
            OutputMDXCommand = RemoveEmptyLines(OutputMDXCommand);

            // SELECT gets a break after it and NON EMPTY a break before it, matched
            // case-insensitively through CompareMethod.Text.
            OutputMDXCommand = Strings.Replace(OutputMDXCommand, "SELECT", "SELECT" + vbCrLf, 1, -1, CompareMethod.Text);
            OutputMDXCommand = Strings.Replace(OutputMDXCommand, "NON EMPTY", vbCrLf + "NON EMPTY", 1, -1, CompareMethod.Text);

            // The placeholder set at the start comes back as CPGO with two CRLFs on each side, so
            // it stands on its own line between blank lines.
            if (OutputMDXCommand.Contains("@€@€@"))
            {
                OutputMDXCommand = OutputMDXCommand.Replace("@€@€@", vbCrLf + vbCrLf + "CPGO" + vbCrLf + vbCrLf);
            }

            return OutputMDXCommand;
        }

        /// <summary>
        /// Decides whether a comment marker found at MyStart may be removed. It returns false when
        /// the trimmed form of any non-blank line containing the extract holds MyCheckComment after
        /// its first character, and true otherwise, including when no line holds the extract.
        /// Example with marker M: the trimmed line 'x M y' gives InStr 3, so false, while 'M y'
        /// gives 1, so true. Any exception yields false.
        /// </summary>
        private static bool IsValidComment(string InputString, int MyStart, int MyEnd, string MyCheckComment)
        {
            // A null or empty marker falls back to TOKEN_INLINE_COMMENT_SQL.
            if (string.IsNullOrEmpty(MyCheckComment)) MyCheckComment = TOKEN_INLINE_COMMENT_SQL;

            string[] MyCommentLines = null;
            int i = 0;
            StringCollection mySourceLines = new StringCollection();
            string sXtract = "";
            int iComment = 0;
            StringCollection myLines = new StringCollection();

            // With MyStart 10 and MyEnd 25, the extract covers characters 9 to 23. The whole
            // input, not just the extract, is then split into lines. A negative length makes Mid
            // throw, and the catch returns false.
            try
            {
                //Get The Comment
                sXtract = Strings.Mid(InputString, Math.Max(1, MyStart - 1), MyEnd - MyStart);

                //Split The Lines
                MyCommentLines = Strings.Split(InputString, "\r\n", -1, CompareMethod.Text);

                //Check the lines
                if (MyCommentLines == null)
                {
                    // The extract is taken with a one-based Mid call, starting one position before
                    // MyStart (or at the first character) and running for MyEnd - MyStart characters.
                    return false;
                }

                if (!(MyCommentLines.Length > 0))
                {
                    return false;
                }

                //Gather The Lines You Need To Check
                for (i = MyCommentLines.GetLowerBound(0); i <= MyCommentLines.GetUpperBound(0); i++)
                {
                    // Lines holding only whitespace are skipped. If none remain, the marker counts
                    // as removable.
                    if (!string.IsNullOrEmpty(MyCommentLines[i].Trim()))
                    {
                        mySourceLines.Add(MyCommentLines[i]);
                    }
                }

                if (mySourceLines.Count == 0)
                {
                    return true;
                }

                for (i = 0; i <= mySourceLines.Count - 1; i++)
                {
                    // Only lines containing the extract are examined. When the extract appears on
                    // no line, the marker counts as removable.
                    if (mySourceLines[i].Contains(sXtract))
                    {
                        myLines.Add(mySourceLines[i]);
                    }
                }

                if (myLines.Count == 0)
                {
                    return true;
                }

                //Check If The Comment Is Valid

                bool isValidComment = true;

                for (i = 0; i <= myLines.Count - 1; i++)
                {
                    iComment = 0;
                    // InStr gives 1 when the trimmed line starts with the marker and 0 when the
                    // marker is absent. Both keep the result true; only a later position clears
                    // it.
                    iComment = Strings.InStr(1, myLines[i].Trim(), MyCheckComment);

                    if (iComment > 1)
                    {
                        isValidComment = false;
                    }
                }

                return isValidComment;
            }
            catch (Exception ex)
            {
            }
            // Reached only after an exception.
            return false;
        }

        /// <summary>
        /// Removes block comments first, then TOKEN_INLINE_COMMENT_C and TOKEN_INLINE_COMMENT_SQL
        /// line comments, and finally caps runs of blank lines. Because block comments go first,
        /// inline markers inside them disappear with them.
        /// </summary>
        public static string RemoveMDXComments(string MDXCommand)
        {
            string sMDXCommand = null;
            int iStartComment = 0;
            int iEndComment = 0;
            int iStartPosition = 0;

            sMDXCommand = MDXCommand;

            // iEndComment starts at 1 only to enter the loop. It becomes 0 when no opening token
            // is found or when a comment is left unclosed. Every search starts from position 1
            // again, because this loop never moves iStartPosition.
            iStartPosition = 1;
            iEndComment = 1;

            while (iEndComment > 0)
            {
                iStartComment = 0;
                iEndComment = 1;
                iStartComment = Strings.InStr(iStartPosition, sMDXCommand, TOKEN_OPENING_COMMENT);
                if (iStartComment > 0)
                {
                    // The search for the closing token starts at the last character of the opening
                    // token: a two-character opening token at position 5 is searched from 6. Left
                    // keeps characters 1 to 4, and Mid resumes just past the closing token.
                    iEndComment = Strings.InStr(iStartComment + Strings.Len(TOKEN_OPENING_COMMENT) - 1, sMDXCommand, TOKEN_CLOSING_COMMENT);
                    if (iEndComment > 0)
                    {
                        sMDXCommand = Strings.Left(sMDXCommand, iStartComment - 1) + Strings.Mid(sMDXCommand, iEndComment + Strings.Len(TOKEN_CLOSING_COMMENT));
                    }
                    else
                    {
                        // An unclosed comment drops everything from its opening token on, and the
                        // 0 from InStr ends the loop.
                        sMDXCommand = Strings.Left(sMDXCommand, iStartComment - 1);
                    }
                }
                else
                {
                    iEndComment = 0;
                }
            }

            iStartPosition = 1;
            iEndComment = 1;

            while (iEndComment > 0)
            {
                iStartComment = 0;
                iEndComment = 1;
                // An accepted marker is cut out together with its line break, and TOKEN_SPACE is
                // appended to the end of the whole command, not at the cut. A rejected marker
                // moves iStartPosition to its line break, so that marker is not found again.
                iStartComment = Strings.InStr(iStartPosition, sMDXCommand, TOKEN_INLINE_COMMENT_C);
                if (iStartComment > 0)
                {
                    // The comment runs to the next CRLF. If there is none, a bare LF is tried
                    // instead.
                    iEndComment = Strings.InStr(iStartComment + Strings.Len(TOKEN_INLINE_COMMENT_C) - 1, sMDXCommand, "\r\n");
                    if (iEndComment > 0)
                    {
                        if (IsValidComment(sMDXCommand, iStartComment, iEndComment, TOKEN_INLINE_COMMENT_C))
                        {
                            sMDXCommand = Strings.Left(sMDXCommand, iStartComment - 1) + Strings.Mid(sMDXCommand, iEndComment + Strings.Len("\r\n")) + TOKEN_SPACE;
                        }
                        else
                        {
                            iStartPosition = iEndComment;
                            // The loop stops once the skip position reaches the last character or
                            // beyond, because no text would remain to search.
                            if (iStartPosition >= sMDXCommand.Length) break;
                        }
                    }
                    else
                    {
                        iEndComment = Strings.InStr(iStartComment + TOKEN_INLINE_COMMENT_C.Length - 1, sMDXCommand, vbLf);
                        if (iEndComment > 0)
                        {
                            if (IsValidComment(sMDXCommand, iStartComment, iEndComment, TOKEN_INLINE_COMMENT_C))
                            {
                                sMDXCommand = Strings.Left(sMDXCommand, iStartComment - 1) + Strings.Mid(sMDXCommand, iEndComment + Strings.Len(vbLf)) + TOKEN_SPACE;
                            }
                            else
                            {
                                iStartPosition = iEndComment;
                                if (iStartPosition >= sMDXCommand.Length) break;
                            }
                        }
                        else
                        {
                            // When no line break follows the marker, the rest of the command is
                            // dropped without the IsValidComment check, and the 0 end position
                            // ends the loop.
                            sMDXCommand = Strings.Left(sMDXCommand, iStartComment - 1);
                        }
                    }
                }
                else
                {
                    iEndComment = 0;
                }
            }

            iEndComment = 1;
            iStartPosition = 1;

            while (iEndComment > 0)
            {
                iStartComment = 0;
                iEndComment = 1;
                // Same handling as the previous loop, applied to TOKEN_INLINE_COMMENT_SQL after
                // the other markers are gone.
                iStartComment = Strings.InStr(iStartPosition, sMDXCommand, TOKEN_INLINE_COMMENT_SQL);
                if (iStartComment > 0)
                {
                    iEndComment = Strings.InStr(iStartComment + Strings.Len(TOKEN_INLINE_COMMENT_SQL) - 1, sMDXCommand, "\r\n");
                    if (iEndComment > 0)
                    {
                        if (IsValidComment(sMDXCommand, iStartComment, iEndComment, TOKEN_INLINE_COMMENT_SQL))
                        {
                            sMDXCommand = Strings.Left(sMDXCommand, iStartComment - 1) + Strings.Mid(sMDXCommand, iEndComment + Strings.Len("\r\n")) + TOKEN_SPACE;
                        }
                        else
                        {
                            iStartPosition = iEndComment;
                            if (iStartPosition >= sMDXCommand.Length) break;
                        }
                    }
                    else
                    {
                        iEndComment = Strings.InStr(iStartComment + Strings.Len(TOKEN_INLINE_COMMENT_SQL) - 1, sMDXCommand, vbLf);
                        if (iEndComment > 0)
                        {
                            if (IsValidComment(sMDXCommand, iStartComment, iEndComment, TOKEN_INLINE_COMMENT_SQL))
                            {
                                sMDXCommand = Strings.Left(sMDXCommand, iStartComment - 1) + Strings.Mid(sMDXCommand, iEndComment + Strings.Len(vbLf)) + TOKEN_SPACE;
                            }
                            else
                            {
                                iStartPosition = iEndComment;
                                if (iStartPosition >= sMDXCommand.Length) break;
                            }
                        }
                        else
                        {
                            sMDXCommand = Strings.Left(sMDXCommand, iStartComment - 1);
                        }
                    }
                }
                else
                {
                    iEndComment = 0;
                }
            }

            iStartComment = 1;
            while (iStartComment > 0)
            {
                // Three CRLFs in a row become two, repeated until none remain, so at most one
                // blank line separates text. Four breaks take two rounds: four become three, then
                // two.
                iStartComment = Strings.InStr(sMDXCommand, "\r\n\r\n\r\n");
                if (iStartComment > 0)
                {
                    sMDXCommand = Strings.Replace(sMDXCommand, "\r\n\r\n\r\n", "\r\n\r\n");
                }
                else
                {
                    iStartComment = 0;
                }
            }

            return sMDXCommand;
        }

        /// <summary>
        /// Splits on CRLF and keeps the lines that contain something besides spaces, joining them
        /// with CRLF and no trailing break. Strings.Trim removes spaces only, so a line holding a
        /// tab survives. Example: 'a', ' ', 'b' and a final empty line give 'a' CRLF 'b'. If
        /// anything throws, the lines gathered so far are returned.
        /// </summary>
        private static string RemoveEmptyLines(string InputString)
        {
            string[] sXtract = null;
            string sReturn = null;
            int i = 0;

            sReturn = "";

            try
            {
                sXtract = Strings.Split(InputString, "\r\n", -1, CompareMethod.Text);
                for (i = Information.LBound(sXtract, 1); i <= Information.UBound(sXtract, 1); i++)
                {
                    if (!string.IsNullOrEmpty(Strings.Trim(sXtract[i])))
                    {
                        sReturn = sReturn + sXtract[i] + "\r\n";
                    }
                }
                if (Strings.Right(sReturn, Strings.Len("\r\n")) == "\r\n")
                {
                    sReturn = Strings.Left(sReturn, Strings.Len(sReturn) - Strings.Len("\r\n"));
                }
                return sReturn;
            }
            catch (Exception ex)
            {
            }
            return sReturn;
        }

        /// <summary>
        /// Finds the first case-insensitive occurrence of InputWord at or after StartPosition. It
        /// returns true only if that occurrence lies outside {} pairs, [] pairs, char39 pairs and
        /// char34 pairs, as judged by IsOutsideDelimiters. Later occurrences are never examined. A
        /// StartPosition not below the length of InputString gives false, and so does any
        /// exception.
        /// </summary>
        private static bool IsValidWord(string InputString, string InputWord, int StartPosition = 1)
        {
            bool IsValidWord = false;

            int iTmp = 0;

            try
            {
                if (StartPosition < Strings.Len(InputString))
                {
                    iTmp = Strings.InStr(StartPosition, InputString, InputWord, CompareMethod.Text);
                    if (iTmp > 0)
                    {
                        if (IsOutsideDelimiters(InputString, iTmp, Strings.Len(InputWord), "{", "}"))
                        {
                            if (IsOutsideDelimiters(InputString, iTmp, Strings.Len(InputWord), "[", "]"))
                            {
                                if (IsOutsideDelimiters(InputString, iTmp, Strings.Len(InputWord), char39, char39))
                                {
                                    if (IsOutsideDelimiters(InputString, iTmp, Strings.Len(InputWord), char34, char34))
                                    {
                                        IsValidWord = true;
                                        return IsValidWord;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }

            return IsValidWord;
        }

        /// <summary>
        /// Puts spaces around AND and OR keywords, then rejoins quoted values that were split
        /// across lines after an equals sign, first for single quotes and then for double quotes.
        /// Example: 'x=' CRLF then a quoted abc then CRLF 'y' first becomes x= with the quote moved
        /// up, and then x= 'abc' followed by CRLF and y. Any exception returns the text as far as
        /// it got.
        /// </summary>
        private static string FormatQuotedItems(string InputString)
        {
            string MyDelimLeft = null;
            string MyDelimRight = null;
            string LeftSide = null;
            string RightSide = null;
            string MyOldText = null;

            string OutputString = "";

            bool MyLoopKeepGoin = false;

            int iStart = 0;
            int iEnd = 0;

            try
            {

                OutputString = InputString;

                // Empty input is returned as it came.
                if (Strings.Len(InputString) > 0)
                {
                    OutputString = ReplaceIfToken(OutputString, "and", " AND ", true);
                    OutputString = ReplaceIfToken(OutputString, "and not", " AND NOT ", true);
                    OutputString = ReplaceIfToken(OutputString, "or", " OR ", true);
                    OutputString = ReplaceIfToken(OutputString, "or not", " OR NOT ", true);

                    // The two delimiters differ only in where the break sits, so the Replace moves
                    // an opening quote from the start of the next line up behind '= '.
                    MyDelimLeft = "=" + "\r\n" + Strings.Chr(39);
                    MyDelimRight = "= " + Strings.Chr(39) + "\r\n";

                    MyLoopKeepGoin = true;

                    OutputString = Strings.Replace(OutputString, MyDelimLeft, MyDelimRight);

                    while (MyLoopKeepGoin)
                    {
                        // Each round searches from position 1 again. A handled match loses its
                        // inner CRLF, so the same spot cannot match twice.
                        iStart = Strings.InStr(1, OutputString, MyDelimRight, CompareMethod.Text);
                        if (iStart > 0)
                        {
                            LeftSide = Strings.Left(OutputString, iStart - 1);
                            iEnd = Strings.InStr(iStart + Strings.Len(MyDelimRight), OutputString, Strings.Chr(39) + "\r\n", CompareMethod.Text);
                            // RightSide starts just after the closing quote, so the break that
                            // follows the value stays in place. MyOldText runs from '=' through
                            // that quote.
                            RightSide = Strings.Mid(OutputString, iEnd + 1);
                            MyOldText = Strings.Mid(OutputString, iStart, iEnd - iStart + 1);
                            MyOldText = Strings.Replace(MyOldText, "\r\n", "", 1, -1, CompareMethod.Text);
                            OutputString = LeftSide + MyOldText + RightSide;
                        }
                        else
                        {
                            MyLoopKeepGoin = false;
                        }
                    }

                    // The same rejoining for values in double quotes, using Chr(34).
                    MyDelimLeft = "=" + "\r\n" + Strings.Chr(34);
                    MyDelimRight = "= " + Strings.Chr(34) + "\r\n";

                    MyLoopKeepGoin = true;

                    OutputString = Strings.Replace(OutputString, MyDelimLeft, MyDelimRight);

                    while (MyLoopKeepGoin)
                    {
                        iStart = Strings.InStr(1, OutputString, MyDelimRight, CompareMethod.Text);
                        if (iStart > 0)
                        {
                            LeftSide = Strings.Left(OutputString, iStart - 1);
                            iEnd = Strings.InStr(iStart + Strings.Len(MyDelimRight), OutputString, Strings.Chr(34) + "\r\n", CompareMethod.Text);
                            RightSide = Strings.Mid(OutputString, iEnd + 1);
                            MyOldText = Strings.Mid(OutputString, iStart, iEnd - iStart + 1);
                            MyOldText = Strings.Replace(MyOldText, "\r\n", "", 1, -1, CompareMethod.Text);
                            OutputString = LeftSide + MyOldText + RightSide;
                        }
                        else
                        {
                            MyLoopKeepGoin = false;
                        }
                    }
                }

                return OutputString;
            }
            catch (Exception ex)
            {
            }
            return OutputString;
        }
    }
}
