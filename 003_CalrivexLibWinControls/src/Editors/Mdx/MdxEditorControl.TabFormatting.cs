/*
 * Reformats an MDX query into one token or clause per line and indents it by bracket depth.
 * FormatTabCharacters first takes the text returned by RemoveMDXComments and collapses blank
 * lines. It then moves parentheses, braces and clause keywords such as WITH, SET, MEMBER, AS, FOR
 * and CONDITION onto lines of their own, and runs FormatQuotedItems. Next it glues ON AXIS pieces
 * and lone commas back together, then prefixes each line with tabs according to a depth counter
 * that clause keywords reset to zero. The work is a chain of string passes that split, rewrite and
 * rejoin a line array, each relying on the line boundaries the previous pass produced. At the end
 * every tab becomes four spaces.
 */
using System;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Drawing.Printing;
using Calrivex.Orion.Documents;
using Calrivex.Lib.Core;
using Calrivex.i18n;

namespace Calrivex.Lib.WinControls.Editors.Mdx
{
    public partial class MdxEditorControl : UserControl, IDocumentWindow, IDocumentOperations, IExecutableProvider, IExecutableObject, ISubParticle, IOID, IExecuteProvider, ITranslatable
    {
        /// <summary>
        /// Static and reads no fields of the control, so the result depends only on the input and
        /// on what RemoveMDXComments, IsValidWord, FormatQuotedItems and StripMultipleTokens
        /// return.
        /// </summary>
        private static string FormatTabCharacters(string InputString)
        {
            string[] ArrayOfLines = null;
            // Working copy of the query; every pass reads it and reassigns it.
            string MDXString = null;
            // Despite their names, PreviousWasForeachToken is set after a closing token and
            // PreviousIsClosingBrace after an opening token. Together they record which kind of
            // bracket token was seen last, because other lines leave both untouched.
            bool PreviousWasForeachToken = false;
            bool PreviousIsClosingBrace = false;
            // Current indentation depth in tabs; each line of the last pass gets this many tabs
            // after its own token has adjusted it.
            int TabSize = 0;
            // Reused as a search position in the blank-line loops and as the array index in every
            // pass.
            int I = 0;
            int Y = 0;

            // Strings.Trim strips spaces, not tabs or line breaks, so only input made of spaces
            // (or nothing) returns an empty string here; tabs or newlines alone go on to be
            // formatted.
            if (Strings.Len(Strings.Trim(InputString)) == 0)
            {
                return "";
            }

            // All later passes work on the text returned by RemoveMDXComments, not on the raw
            // input.
            MDXString = RemoveMDXComments(InputString);

            // Replace works on non-overlapping matches, so one pass turns three consecutive line
            // breaks into two. The loop repeats until no pair is left: six breaks become three,
            // then two, then one.
            I = Strings.InStr(1, MDXString, "\r\n\r\n", CompareMethod.Text);

            while (I > 0)
            {
                MDXString = Strings.Replace(MDXString, "\r\n\r\n", "\r\n", 1, -1, CompareMethod.Binary);
                I = Strings.InStr(1, MDXString, "\r\n\r\n", CompareMethod.Text);
            }

            // Line breaks are turned into pipe characters and the text is split on them, so a pipe
            // already in the query also starts a new element.
            MDXString = Strings.Replace(MDXString, "\r\n", "|", 1, -1, CompareMethod.Binary);

            ArrayOfLines = Strings.Split(MDXString, "|", -1, CompareMethod.Binary);

            // First pass: tabs are stripped, then brackets are isolated by wrapping them in line
            // breaks inside the same element. Strings.Trim removes only spaces, so breaks inserted
            // at the start or end of an element survive and later turn into empty lines, which a
            // collapse loop removes.
            for (I = Information.LBound(ArrayOfLines, 1); I <= Information.UBound(ArrayOfLines, 1); I++)
            {
                // Removing tabs discards any indentation the input had; the layout is rebuilt from
                // nothing in the last pass.
                ArrayOfLines[I] = Strings.Trim(Strings.Replace(ArrayOfLines[I], "\t", "", 1, -1, CompareMethod.Binary));
                ArrayOfLines[I] = Strings.Trim(Strings.Replace(ArrayOfLines[I], "\r\n", "", 1, -1, CompareMethod.Binary));

                // An opening parenthesis gets its own line unless the element contains both '['
                // and '(', as in Sum([Measures].[Sales]), or the previous element ends with '['.
                // The first element has no previous one, so its parentheses are always split out.
                if (I > Information.LBound(ArrayOfLines, 1))
                {
                    if (!(Strings.InStr(1, ArrayOfLines[I], "[", CompareMethod.Text) > 0 & Strings.InStr(1, ArrayOfLines[I], "(", CompareMethod.Text) > 0))
                    {
                        // The previous element has already been through this loop, so this tests
                        // its rewritten, space-trimmed form.
                        if (!(Strings.Right(ArrayOfLines[I - 1], 1) == "["))
                        {
                            // The break goes inside the element, so one element can hold several
                            // physical lines until the later split on line breaks.
                            ArrayOfLines[I] = Strings.Trim(Strings.Replace(ArrayOfLines[I], "(", "\r\n(\r\n", 1, -1, CompareMethod.Binary));
                        }
                    }
                }
                else
                {
                    ArrayOfLines[I] = Strings.Trim(Strings.Replace(ArrayOfLines[I], "(", "\r\n(\r\n", 1, -1, CompareMethod.Binary));
                }

                // Closing parentheses follow the mirror rule, checking whether the next element
                // starts with ']'. The last element is always split.
                if (I < Information.UBound(ArrayOfLines, 1))
                {
                    if (!(Strings.InStr(1, ArrayOfLines[I], "[", CompareMethod.Text) > 0 & Strings.InStr(1, ArrayOfLines[I], "(", CompareMethod.Text) > 0))
                    {
                        // The next element has not been processed yet, so its first character is
                        // compared before its tabs or spaces are stripped.
                        if (!(Strings.Left(ArrayOfLines[I + 1], 1) == "]"))
                        {
                            ArrayOfLines[I] = Strings.Trim(Strings.Replace(ArrayOfLines[I], ")", "\r\n)\r\n", 1, -1, CompareMethod.Binary));
                        }
                    }
                }
                else
                {
                    ArrayOfLines[I] = Strings.Trim(Strings.Replace(ArrayOfLines[I], ")", "\r\n)\r\n", 1, -1, CompareMethod.Binary));
                }

                // Braces are always split out, with no exception for square brackets. For example,
                // '{[A],[B]}' becomes the element '\r\n{\r\n[A],[B]\r\n}\r\n'.
                ArrayOfLines[I] = Strings.Trim(Strings.Replace(ArrayOfLines[I], "{", "\r\n{\r\n", 1, -1, CompareMethod.Binary));
                ArrayOfLines[I] = Strings.Trim(Strings.Replace(ArrayOfLines[I], "}", "\r\n}\r\n", 1, -1, CompareMethod.Binary));
            }

            MDXString = Strings.Join(ArrayOfLines, "|");
            ArrayOfLines = Strings.Split(MDXString, "|", -1, CompareMethod.Binary);

            // Second pass: each element, which may now hold several lines, has its clause keywords
            // moved onto lines of their own. Every keyword match uses CompareMethod.Text, so
            // 'with', 'With' and 'WITH' are treated alike and written back in upper case.
            for (I = Information.LBound(ArrayOfLines, 1); I <= Information.UBound(ArrayOfLines, 1); I++)
            {
                ArrayOfLines[I] = Strings.Trim(ArrayOfLines[I]);

                // An element starting with '/' gets a break after that character, so '/x' becomes
                // '/\r\nx'. In an element holding several lines, only its very first character is
                // checked.
                if (Strings.Left(ArrayOfLines[I], 1) == "/")
                {
                    ArrayOfLines[I] = "/\r\n" + Strings.Mid(ArrayOfLines[I], 2);
                }

                ArrayOfLines[I] = Strings.Trim(ArrayOfLines[I]);

                // A keyword in the middle of an element is found with a space on each side and is
                // replaced only when IsValidWord accepts the match. WITH gets a break after it
                // only; every other keyword gets one before and after, so 'x set y' becomes 'x\r\n
                // SET \r\ny'.
                if (IsValidWord(ArrayOfLines[I], " with ", 1))
                {
                    ArrayOfLines[I] = Strings.Replace(ArrayOfLines[I], " with ", " WITH \r\n", 1, -1, CompareMethod.Text);
                }

                if (IsValidWord(ArrayOfLines[I], " set ", 1))
                {
                    ArrayOfLines[I] = Strings.Replace(ArrayOfLines[I], " set ", "\r\n SET \r\n", 1, -1, CompareMethod.Text);
                }

                if (IsValidWord(ArrayOfLines[I], " member ", 1))
                {
                    ArrayOfLines[I] = Strings.Replace(ArrayOfLines[I], " member ", "\r\n MEMBER \r\n", 1, -1, CompareMethod.Text);
                }

                if (IsValidWord(ArrayOfLines[I], " as ", 1))
                {
                    ArrayOfLines[I] = Strings.Replace(ArrayOfLines[I], " as ", "\r\n AS \r\n", 1, -1, CompareMethod.Text);
                }

                // The two-word phrase is matched as a whole, so exactly one space must separate
                // CELL and CALCULATION for any of its rules to apply.
                if (IsValidWord(ArrayOfLines[I], " cell calculation ", 1))
                {
                    ArrayOfLines[I] = Strings.Replace(ArrayOfLines[I], " cell calculation ", "\r\n CELL CALCULATION \r\n", 1, -1, CompareMethod.Text);
                }

                if (IsValidWord(ArrayOfLines[I], " for ", 1))
                {
                    ArrayOfLines[I] = Strings.Replace(ArrayOfLines[I], " for ", "\r\n FOR \r\n", 1, -1, CompareMethod.Text);
                }

                if (IsValidWord(ArrayOfLines[I], " condition ", 1))
                {
                    ArrayOfLines[I] = Strings.Replace(ArrayOfLines[I], " condition ", "\r\n CONDITION \r\n", 1, -1, CompareMethod.Text);
                }

                // The test is a case-insensitive prefix check on the keyword's letters only. When
                // it passes, every occurrence of the keyword plus a space in the element is
                // replaced, not just the leading one; for example, 'with x' becomes 'WITH\r\nx'.
                if (Strings.Len(ArrayOfLines[I]) >= Strings.Len("WITH"))
                {
                    if (Strings.UCase(Strings.Left(ArrayOfLines[I], Strings.Len("WITH"))) == "WITH")
                    {
                        ArrayOfLines[I] = Strings.Replace(ArrayOfLines[I], "with ", "WITH\r\n", 1, -1, CompareMethod.Text);
                    }
                }

                if (Strings.Len(ArrayOfLines[I]) >= Strings.Len("SET"))
                {
                    if (Strings.UCase(Strings.Left(ArrayOfLines[I], Strings.Len("SET"))) == "SET")
                    {
                        ArrayOfLines[I] = Strings.Replace(ArrayOfLines[I], "set ", "\r\nSET\r\n", 1, -1, CompareMethod.Text);
                    }
                }

                if (Strings.Len(ArrayOfLines[I]) >= Strings.Len("MEMBER"))
                {
                    if (Strings.UCase(Strings.Left(ArrayOfLines[I], Strings.Len("MEMBER"))) == "MEMBER")
                    {
                        ArrayOfLines[I] = Strings.Replace(ArrayOfLines[I], "member ", "\r\nMEMBER\r\n", 1, -1, CompareMethod.Text);
                    }
                }

                // AS, FOR and CONDITION keep a space after the keyword before the break. The
                // trimming passes below remove that space.
                if (Strings.Len(ArrayOfLines[I]) >= Strings.Len("AS"))
                {
                    if (Strings.UCase(Strings.Left(ArrayOfLines[I], Strings.Len("AS"))) == "AS")
                    {
                        ArrayOfLines[I] = Strings.Replace(ArrayOfLines[I], "as ", "\r\nAS \r\n", 1, -1, CompareMethod.Text);
                    }
                }

                if (Strings.Len(ArrayOfLines[I]) >= Strings.Len("CELL CALCULATION"))
                {
                    if (Strings.UCase(Strings.Left(ArrayOfLines[I], Strings.Len("CELL CALCULATION"))) == "CELL CALCULATION")
                    {
                        ArrayOfLines[I] = Strings.Replace(ArrayOfLines[I], "cell calculation ", "\r\nCELL CALCULATION\r\n", 1, -1, CompareMethod.Text);
                    }
                }

                if (Strings.Len(ArrayOfLines[I]) >= Strings.Len("FOR"))
                {
                    if (Strings.UCase(Strings.Left(ArrayOfLines[I], Strings.Len("FOR"))) == "FOR")
                    {
                        ArrayOfLines[I] = Strings.Replace(ArrayOfLines[I], "for ", "\r\nFOR \r\n", 1, -1, CompareMethod.Text);
                    }
                }

                if (Strings.Len(ArrayOfLines[I]) >= Strings.Len("CONDITION"))
                {
                    if (Strings.UCase(Strings.Left(ArrayOfLines[I], Strings.Len("CONDITION"))) == "CONDITION")
                    {
                        ArrayOfLines[I] = Strings.Replace(ArrayOfLines[I], "condition ", "\r\nCONDITION \r\n", 1, -1, CompareMethod.Text);
                    }
                }

                // For elements longer than a keyword and ending with it, the keyword is broken out
                // using a pattern with a space in front. The strict length test leaves an element
                // that is only the keyword to the exact-match checks further down.
                if (Strings.Len(ArrayOfLines[I]) > Strings.Len("WITH"))
                {
                    if (Strings.UCase(Strings.Right(ArrayOfLines[I], Strings.Len("WITH"))) == "WITH")
                    {
                        ArrayOfLines[I] = Strings.Replace(ArrayOfLines[I], " with", " WITH\r\n", 1, -1, CompareMethod.Text);
                    }
                }

                // For SET, MEMBER and CELL CALCULATION, the pattern here has a space on both
                // sides, so it replaces occurrences followed by more text, not the one that ends
                // the element.
                if (Strings.Len(ArrayOfLines[I]) > Strings.Len("SET"))
                {
                    if (Strings.UCase(Strings.Right(ArrayOfLines[I], Strings.Len("SET"))) == "SET")
                    {
                        ArrayOfLines[I] = Strings.Replace(ArrayOfLines[I], " set ", "\r\n SET\r\n", 1, -1, CompareMethod.Text);
                    }
                }

                if (Strings.Len(ArrayOfLines[I]) > Strings.Len("MEMBER"))
                {
                    if (Strings.UCase(Strings.Right(ArrayOfLines[I], Strings.Len("MEMBER"))) == "MEMBER")
                    {
                        ArrayOfLines[I] = Strings.Replace(ArrayOfLines[I], " member ", "\r\n MEMBER\r\n", 1, -1, CompareMethod.Text);
                    }
                }

                if (Strings.Len(ArrayOfLines[I]) > Strings.Len("AS"))
                {
                    if (Strings.UCase(Strings.Right(ArrayOfLines[I], Strings.Len("AS"))) == "AS")
                    {
                        ArrayOfLines[I] = Strings.Replace(ArrayOfLines[I], " as", "\r\n AS\r\n", 1, -1, CompareMethod.Text);
                    }
                }

                if (Strings.Len(ArrayOfLines[I]) > Strings.Len("CELL CALCULATION"))
                {
                    if (Strings.UCase(Strings.Right(ArrayOfLines[I], Strings.Len("CELL CALCULATION"))) == "CELL CALCULATION")
                    {
                        ArrayOfLines[I] = Strings.Replace(ArrayOfLines[I], " cell calculation ", "\r\n CELL CALCULATION\r\n", 1, -1, CompareMethod.Text);
                    }
                }

                if (Strings.Len(ArrayOfLines[I]) > Strings.Len("FOR"))
                {
                    if (Strings.UCase(Strings.Right(ArrayOfLines[I], Strings.Len("FOR"))) == "FOR")
                    {
                        ArrayOfLines[I] = Strings.Replace(ArrayOfLines[I], " for", "\r\n FOR\r\n", 1, -1, CompareMethod.Text);
                    }
                }

                if (Strings.Len(ArrayOfLines[I]) > Strings.Len("CONDITION"))
                {
                    if (Strings.UCase(Strings.Right(ArrayOfLines[I], Strings.Len("CONDITION"))) == "CONDITION")
                    {
                        ArrayOfLines[I] = Strings.Replace(ArrayOfLines[I], " condition", "\r\n CONDITION\r\n", 1, -1, CompareMethod.Text);
                    }
                }

                // Spaces are peeled from both ends one at a time. An element that becomes empty
                // stops both loops, because Left and Right of an empty string return an empty
                // string.
                while (Strings.Left(ArrayOfLines[I], 1) == " ")
                {
                    ArrayOfLines[I] = Strings.Mid(ArrayOfLines[I], 2);
                }

                while (Strings.Right(ArrayOfLines[I], 1) == " ")
                {
                    ArrayOfLines[I] = Strings.Left(ArrayOfLines[I], Strings.Len(ArrayOfLines[I]) - 1);
                }

                ArrayOfLines[I] = Strings.Trim(ArrayOfLines[I]);

                // An element that is exactly a keyword, in any case, is replaced as a whole by the
                // upper-case keyword between line breaks, so 'set' becomes '\r\nSET\r\n'; WITH
                // gets only a trailing break.
                if (Strings.UCase(ArrayOfLines[I]) == "WITH")
                {
                    ArrayOfLines[I] = Strings.Replace(ArrayOfLines[I], "with", "WITH\r\n", 1, -1, CompareMethod.Text);
                }

                if (Strings.UCase(ArrayOfLines[I]) == "SET")
                {
                    ArrayOfLines[I] = Strings.Replace(ArrayOfLines[I], "set", "\r\nSET\r\n", 1, -1, CompareMethod.Text);
                }

                if (Strings.UCase(ArrayOfLines[I]) == "MEMBER")
                {
                    ArrayOfLines[I] = Strings.Replace(ArrayOfLines[I], "member", "\r\nMEMBER\r\n", 1, -1, CompareMethod.Text);
                }

                if (Strings.UCase(ArrayOfLines[I]) == "AS")
                {
                    ArrayOfLines[I] = Strings.Replace(ArrayOfLines[I], "as", "\r\nAS\r\n", 1, -1, CompareMethod.Text);
                }

                if (Strings.UCase(ArrayOfLines[I]) == "CELL CALCULATION")
                {
                    ArrayOfLines[I] = Strings.Replace(ArrayOfLines[I], "cell calculation", "\r\nCELL CALCULATION\r\n", 1, -1, CompareMethod.Text);
                }

                if (Strings.UCase(ArrayOfLines[I]) == "FOR")
                {
                    ArrayOfLines[I] = Strings.Replace(ArrayOfLines[I], "for", "\r\nFOR\r\n", 1, -1, CompareMethod.Text);
                }

                if (Strings.UCase(ArrayOfLines[I]) == "CONDITION")
                {
                    ArrayOfLines[I] = Strings.Replace(ArrayOfLines[I], "condition", "\r\nCONDITION\r\n", 1, -1, CompareMethod.Text);
                }
            }

            // Elements are now joined with real line breaks, so breaks inserted at element edges
            // become empty lines; the loop below collapses them as at the start.
            MDXString = Strings.Join(ArrayOfLines, "\r\n");

            I = Strings.InStr(1, MDXString, "\r\n\r\n", CompareMethod.Text);

            while (I > 0)
            {
                MDXString = Strings.Replace(MDXString, "\r\n\r\n", "\r\n", 1, -1, CompareMethod.Binary);
                I = Strings.InStr(1, MDXString, "\r\n\r\n", CompareMethod.Text);
            }

            // FormatQuotedItems receives the fully broken-up text, and every later pass works on
            // its result.
            MDXString = FormatQuotedItems(MDXString);

            // From here on, each array element is one physical line.
            ArrayOfLines = Strings.Split(MDXString, "\r\n", -1, CompareMethod.Binary);

            // Third pass: trims spaces off each line, so ' SET ' left by the mid-element rule
            // becomes 'SET'. Without this, the exact, case-sensitive switch in the indentation
            // pass could not match it.
            for (I = Information.LBound(ArrayOfLines, 1); I <= Information.UBound(ArrayOfLines, 1); I++)
            {
                ArrayOfLines[I] = Strings.Trim(ArrayOfLines[I]);

                if (Strings.Len(ArrayOfLines[I]) == Strings.Len("WITH"))
                {
                    if (Strings.UCase(Strings.Left(ArrayOfLines[I], Strings.Len("WITH"))) == "WITH")
                    {
                        ArrayOfLines[I] = Strings.Replace(ArrayOfLines[I], "with ", "WITH\r\n", 1, -1, CompareMethod.Text);
                    }
                }

                if (Strings.Len(ArrayOfLines[I]) == Strings.Len("SET"))
                {
                    if (Strings.UCase(Strings.Left(ArrayOfLines[I], Strings.Len("SET"))) == "SET")
                    {
                        ArrayOfLines[I] = Strings.Replace(ArrayOfLines[I], "set ", "\r\nSET\r\n", 1, -1, CompareMethod.Text);
                    }
                }

                if (Strings.Len(ArrayOfLines[I]) == Strings.Len("MEMBER"))
                {
                    if (Strings.UCase(Strings.Left(ArrayOfLines[I], Strings.Len("MEMBER"))) == "MEMBER")
                    {
                        ArrayOfLines[I] = Strings.Replace(ArrayOfLines[I], "member ", "\r\nMEMBER\r\n", 1, -1, CompareMethod.Text);
                    }
                }

                if (Strings.Len(ArrayOfLines[I]) == Strings.Len("AS"))
                {
                    if (Strings.UCase(Strings.Left(ArrayOfLines[I], Strings.Len("AS"))) == "AS")
                    {
                        ArrayOfLines[I] = Strings.Replace(ArrayOfLines[I], "as ", "\r\nAS \r\n", 1, -1, CompareMethod.Text);
                    }
                }

                if (Strings.Len(ArrayOfLines[I]) == Strings.Len("CELL CALCULATION"))
                {
                    if (Strings.UCase(Strings.Left(ArrayOfLines[I], Strings.Len("CELL CALCULATION"))) == "CELL CALCULATION")
                    {
                        ArrayOfLines[I] = Strings.Replace(ArrayOfLines[I], "cell calculation ", "\r\nCELL CALCULATION\r\n", 1, -1, CompareMethod.Text);
                    }
                }

                if (Strings.Len(ArrayOfLines[I]) == Strings.Len("FOR"))
                {
                    if (Strings.UCase(Strings.Left(ArrayOfLines[I], Strings.Len("FOR"))) == "FOR")
                    {
                        ArrayOfLines[I] = Strings.Replace(ArrayOfLines[I], "for ", "\r\nFOR \r\n", 1, -1, CompareMethod.Text);
                    }
                }

                if (Strings.Len(ArrayOfLines[I]) == Strings.Len("CONDITION"))
                {
                    if (Strings.UCase(Strings.Left(ArrayOfLines[I], Strings.Len("CONDITION"))) == "CONDITION")
                    {
                        ArrayOfLines[I] = Strings.Replace(ArrayOfLines[I], "condition ", "\r\nCONDITION \r\n", 1, -1, CompareMethod.Text);
                    }
                }
            }

            MDXString = Strings.Join(ArrayOfLines, "\r\n");
            ArrayOfLines = Strings.Split(MDXString, "\r\n", -1, CompareMethod.Binary);

            // Fourth pass: glues back pieces that earlier passes split apart. An 'ON AXIS' line
            // absorbs the three following lines, plus a fourth when that one is a lone comma, and
            // a lone comma line is appended to the line before it.
            for (I = Information.LBound(ArrayOfLines, 1); I <= Information.UBound(ArrayOfLines, 1); I++)
            {
                // The test ignores case, but the merged text keeps its original case, and the
                // indentation switch compares exactly, so only an upper-case merge matches its ON
                // AXIS cases.
                if (Strings.UCase(ArrayOfLines[I]) == "ON AXIS")
                {
                    for (Y = 0; Y <= 127; Y++)
                    {
                        // For example, the lines 'ON AXIS', '(', '1', ')', ',' become 'ON
                        // AXIS(1),' followed by four empty lines; without the comma, the first
                        // four become 'ON AXIS(1)'. Emptied lines keep their slots, so the indexes
                        // of later lines do not shift.
                        if (I + 4 <= Information.UBound(ArrayOfLines, 1) && ArrayOfLines[I + 4] == ",")
                        {
                            ArrayOfLines[I] = ArrayOfLines[I] + ArrayOfLines[I + 1] + ArrayOfLines[I + 2] + ArrayOfLines[I + 3] + ArrayOfLines[I + 4];
                            ArrayOfLines[I + 1] = "";
                            ArrayOfLines[I + 2] = "";
                            ArrayOfLines[I + 3] = "";
                            ArrayOfLines[I + 4] = "";
                        }
                        else if (I + 3 <= Information.UBound(ArrayOfLines, 1))
                        {
                            ArrayOfLines[I] = ArrayOfLines[I] + ArrayOfLines[I + 1] + ArrayOfLines[I + 2] + ArrayOfLines[I + 3];
                            ArrayOfLines[I + 1] = "";
                            ArrayOfLines[I + 2] = "";
                            ArrayOfLines[I + 3] = "";
                        }
                    }
                }
                else if (ArrayOfLines[I] == ",")
                {
                    // For example, ')' followed by ',' becomes '),', which is one of the closing
                    // cases in the indentation switch. The emptied line stays in place.
                    ArrayOfLines[I - 1] = ArrayOfLines[I - 1] + ArrayOfLines[I];
                    ArrayOfLines[I] = "";
                }
            }

            // Empty lines left by merging are still present here and are indented like any other
            // line.
            MDXString = Strings.Join(ArrayOfLines, "\r\n");

            // Depth and both flags start cleared for the indentation pass.
            TabSize = 0;
            PreviousWasForeachToken = false;
            PreviousIsClosingBrace = false;

            ArrayOfLines = Strings.Split(MDXString, "\r\n", -1, CompareMethod.Binary);

            // Indentation needs at least two lines. The first line is never indented or examined
            // by the switch, so a bracket or keyword on it does not change the depth.
            if (Information.UBound(ArrayOfLines, 1) > Information.LBound(ArrayOfLines, 1))
            {
                for (I = Information.LBound(ArrayOfLines, 1) + 1; I <= Information.UBound(ArrayOfLines, 1); I++)
                {
                    // Only lines that are exactly one of these tokens change state. Every other
                    // line keeps the current depth and leaves both flags as they are.
                    switch (ArrayOfLines[I])
                    {
                        // A closer lowers the depth unless the last bracket token was an opener.
                        // Trace from depth 0: '{' raises the depth to 1 and is itself printed at
                        // 1, '[A]' at 1, '}' stays at 1 because an opener came last, and a second
                        // '}' drops to 0.
                        case ")":
                        case "),":
                        case "}":
                        case "},":
                            if (!PreviousIsClosingBrace)
                            {
                                TabSize--;
                            }

                            PreviousIsClosingBrace = false;
                            PreviousWasForeachToken = true;
                            break;

                        // An opener raises the depth unless the last bracket token was a closer,
                        // so '}' followed by '{' keeps sibling sets at the same depth.
                        case "(":
                        case "(,":
                        case "{":
                        case "{,":
                            if (!PreviousWasForeachToken)
                            {
                                TabSize++;
                            }

                            PreviousIsClosingBrace = true;
                            PreviousWasForeachToken = false;
                            break;

                        // Clause keywords and merged axis lines put this line and those after it
                        // back at depth 0 and clear both flags. Axes 0 to 127 are listed; a higher
                        // number falls to the default and keeps the current depth.
                        case "WITH":
                        case "MEMBER":
                        case "SET":
                        case "SELECT":
                        case "FROM":
                        case "WHERE":
                        case "CELL PROPERTIES":
                        case "AS":
                        case "COLUMNS":
                        case "ROWS":
                        case "PAGES":
                        case "SECTIONS":
                        case "CHAPTERS":
                        case "DIMENSION PROPERTIES":
                        case "ON AXIS(0)":
                        case "ON AXIS(1)":
                        case "ON AXIS(2)":
                        case "ON AXIS(3)":
                        case "ON AXIS(4)":
                        case "ON AXIS(5)":
                        case "ON AXIS(6)":
                        case "ON AXIS(7)":
                        case "ON AXIS(8)":
                        case "ON AXIS(9)":
                        case "ON AXIS(10)":
                        case "ON AXIS(11)":
                        case "ON AXIS(12)":
                        case "ON AXIS(13)":
                        case "ON AXIS(14)":
                        case "ON AXIS(15)":
                        case "ON AXIS(16)":
                        case "ON AXIS(17)":
                        case "ON AXIS(18)":
                        case "ON AXIS(19)":
                        case "ON AXIS(20)":
                        case "ON AXIS(21)":
                        case "ON AXIS(22)":
                        case "ON AXIS(23)":
                        case "ON AXIS(24)":
                        case "ON AXIS(25)":
                        case "ON AXIS(26)":
                        case "ON AXIS(27)":
                        case "ON AXIS(28)":
                        case "ON AXIS(29)":
                        case "ON AXIS(30)":
                        case "ON AXIS(31)":
                        case "ON AXIS(32)":
                        case "ON AXIS(33)":
                        case "ON AXIS(34)":
                        case "ON AXIS(35)":
                        case "ON AXIS(36)":
                        case "ON AXIS(37)":
                        case "ON AXIS(38)":
                        case "ON AXIS(39)":
                        case "ON AXIS(40)":
                        case "ON AXIS(41)":
                        case "ON AXIS(42)":
                        case "ON AXIS(43)":
                        case "ON AXIS(44)":
                        case "ON AXIS(45)":
                        case "ON AXIS(46)":
                        case "ON AXIS(47)":
                        case "ON AXIS(48)":
                        case "ON AXIS(49)":
                        case "ON AXIS(50)":
                        case "ON AXIS(51)":
                        case "ON AXIS(52)":
                        case "ON AXIS(53)":
                        case "ON AXIS(54)":
                        case "ON AXIS(55)":
                        case "ON AXIS(56)":
                        case "ON AXIS(57)":
                        case "ON AXIS(58)":
                        case "ON AXIS(59)":
                        case "ON AXIS(60)":
                        case "ON AXIS(61)":
                        case "ON AXIS(62)":
                        case "ON AXIS(63)":
                        case "ON AXIS(64)":
                        case "ON AXIS(65)":
                        case "ON AXIS(66)":
                        case "ON AXIS(67)":
                        case "ON AXIS(68)":
                        case "ON AXIS(69)":
                        case "ON AXIS(70)":
                        case "ON AXIS(71)":
                        case "ON AXIS(72)":
                        case "ON AXIS(73)":
                        case "ON AXIS(74)":
                        case "ON AXIS(75)":
                        case "ON AXIS(76)":
                        case "ON AXIS(77)":
                        case "ON AXIS(78)":
                        case "ON AXIS(79)":
                        case "ON AXIS(80)":
                        case "ON AXIS(81)":
                        case "ON AXIS(82)":
                        case "ON AXIS(83)":
                        case "ON AXIS(84)":
                        case "ON AXIS(85)":
                        case "ON AXIS(86)":
                        case "ON AXIS(87)":
                        case "ON AXIS(88)":
                        case "ON AXIS(89)":
                        case "ON AXIS(90)":
                        case "ON AXIS(91)":
                        case "ON AXIS(92)":
                        case "ON AXIS(93)":
                        case "ON AXIS(94)":
                        case "ON AXIS(95)":
                        case "ON AXIS(96)":
                        case "ON AXIS(97)":
                        case "ON AXIS(98)":
                        case "ON AXIS(99)":
                        case "ON AXIS(100)":
                        case "ON AXIS(101)":
                        case "ON AXIS(102)":
                        case "ON AXIS(103)":
                        case "ON AXIS(104)":
                        case "ON AXIS(105)":
                        case "ON AXIS(106)":
                        case "ON AXIS(107)":
                        case "ON AXIS(108)":
                        case "ON AXIS(109)":
                        case "ON AXIS(110)":
                        case "ON AXIS(111)":
                        case "ON AXIS(112)":
                        case "ON AXIS(113)":
                        case "ON AXIS(114)":
                        case "ON AXIS(115)":
                        case "ON AXIS(116)":
                        case "ON AXIS(117)":
                        case "ON AXIS(118)":
                        case "ON AXIS(119)":
                        case "ON AXIS(120)":
                        case "ON AXIS(121)":
                        case "ON AXIS(122)":
                        case "ON AXIS(123)":
                        case "ON AXIS(124)":
                        case "ON AXIS(125)":
                        case "ON AXIS(126)":
                        case "ON AXIS(127)":
                            // Resetting here means depth never carries from one clause into the
                            // next, even after unbalanced brackets.
                            TabSize = 0;
                            PreviousIsClosingBrace = false;
                            PreviousWasForeachToken = false;
                            break;

                        // Same handling for the comma-terminated form that the merge pass produces
                        // when a comma follows the axis.
                        case "ON AXIS(0),":
                        case "ON AXIS(1),":
                        case "ON AXIS(2),":
                        case "ON AXIS(3),":
                        case "ON AXIS(4),":
                        case "ON AXIS(5),":
                        case "ON AXIS(6),":
                        case "ON AXIS(7),":
                        case "ON AXIS(8),":
                        case "ON AXIS(9),":
                        case "ON AXIS(10),":
                        case "ON AXIS(11),":
                        case "ON AXIS(12),":
                        case "ON AXIS(13),":
                        case "ON AXIS(14),":
                        case "ON AXIS(15),":
                        case "ON AXIS(16),":
                        case "ON AXIS(17),":
                        case "ON AXIS(18),":
                        case "ON AXIS(19),":
                        case "ON AXIS(20),":
                        case "ON AXIS(21),":
                        case "ON AXIS(22),":
                        case "ON AXIS(23),":
                        case "ON AXIS(24),":
                        case "ON AXIS(25),":
                        case "ON AXIS(26),":
                        case "ON AXIS(27),":
                        case "ON AXIS(28),":
                        case "ON AXIS(29),":
                        case "ON AXIS(30),":
                        case "ON AXIS(31),":
                        case "ON AXIS(32),":
                        case "ON AXIS(33),":
                        case "ON AXIS(34),":
                        case "ON AXIS(35),":
                        case "ON AXIS(36),":
                        case "ON AXIS(37),":
                        case "ON AXIS(38),":
                        case "ON AXIS(39),":
                        case "ON AXIS(40),":
                        case "ON AXIS(41),":
                        case "ON AXIS(42),":
                        case "ON AXIS(43),":
                        case "ON AXIS(44),":
                        case "ON AXIS(45),":
                        case "ON AXIS(46),":
                        case "ON AXIS(47),":
                        case "ON AXIS(48),":
                        case "ON AXIS(49),":
                        case "ON AXIS(50),":
                        case "ON AXIS(51),":
                        case "ON AXIS(52),":
                        case "ON AXIS(53),":
                        case "ON AXIS(54),":
                        case "ON AXIS(55),":
                        case "ON AXIS(56),":
                        case "ON AXIS(57),":
                        case "ON AXIS(58),":
                        case "ON AXIS(59),":
                        case "ON AXIS(60),":
                        case "ON AXIS(61),":
                        case "ON AXIS(62),":
                        case "ON AXIS(63),":
                        case "ON AXIS(64),":
                        case "ON AXIS(65),":
                        case "ON AXIS(66),":
                        case "ON AXIS(67),":
                        case "ON AXIS(68),":
                        case "ON AXIS(69),":
                        case "ON AXIS(70),":
                        case "ON AXIS(71),":
                        case "ON AXIS(72),":
                        case "ON AXIS(73),":
                        case "ON AXIS(74),":
                        case "ON AXIS(75),":
                        case "ON AXIS(76),":
                        case "ON AXIS(77),":
                        case "ON AXIS(78),":
                        case "ON AXIS(79),":
                        case "ON AXIS(80),":
                        case "ON AXIS(81),":
                        case "ON AXIS(82),":
                        case "ON AXIS(83),":
                        case "ON AXIS(84),":
                        case "ON AXIS(85),":
                        case "ON AXIS(86),":
                        case "ON AXIS(87),":
                        case "ON AXIS(88),":
                        case "ON AXIS(89),":
                        case "ON AXIS(90),":
                        case "ON AXIS(91),":
                        case "ON AXIS(92),":
                        case "ON AXIS(93),":
                        case "ON AXIS(94),":
                        case "ON AXIS(95),":
                        case "ON AXIS(96),":
                        case "ON AXIS(97),":
                        case "ON AXIS(98),":
                        case "ON AXIS(99),":
                        case "ON AXIS(100),":
                        case "ON AXIS(101),":
                        case "ON AXIS(102),":
                        case "ON AXIS(103),":
                        case "ON AXIS(104),":
                        case "ON AXIS(105),":
                        case "ON AXIS(106),":
                        case "ON AXIS(107),":
                        case "ON AXIS(108),":
                        case "ON AXIS(109),":
                        case "ON AXIS(110),":
                        case "ON AXIS(111),":
                        case "ON AXIS(112),":
                        case "ON AXIS(113),":
                        case "ON AXIS(114),":
                        case "ON AXIS(115),":
                        case "ON AXIS(116),":
                        case "ON AXIS(117),":
                        case "ON AXIS(118),":
                        case "ON AXIS(119),":
                        case "ON AXIS(120),":
                        case "ON AXIS(121),":
                        case "ON AXIS(122),":
                        case "ON AXIS(123),":
                        case "ON AXIS(124),":
                        case "ON AXIS(125),":
                        case "ON AXIS(126),":
                        case "ON AXIS(127),":
                            TabSize = 0;
                            PreviousIsClosingBrace = false;
                            PreviousWasForeachToken = false;
                            break;
                    }

                    // A closer at depth 0, such as an unmatched ')', would make the depth
                    // negative; clamping keeps the tab count passed to StrDup at zero or more.
                    if (TabSize < 0)
                        TabSize = 0;

                    // A line holding only a single quote, or a quote and a comma, that directly
                    // follows a ')' or '}' line is handled here. Tabs are stripped before
                    // comparing because the previous line already received its tab prefix in the
                    // last iteration.
                    if (Strings.Replace(ArrayOfLines[I], "\t", "", 1, -1, CompareMethod.Binary) == Conversions.ToString('\'') || Strings.Replace(ArrayOfLines[I], "\t", "", 1, -1, CompareMethod.Binary) == '\'' + ",")
                    {
                        if (I > 0)
                        {
                            if (Strings.Replace(ArrayOfLines[I - 1], "\t", "", 1, -1, CompareMethod.Binary) == ")" | Strings.Replace(ArrayOfLines[I - 1], "\t", "", 1, -1, CompareMethod.Binary) == "}")
                            {
                                // Only depth 1 is lowered, to 0; at depth 2 or more the quote line
                                // keeps its indentation. The lowered depth also carries over to
                                // the following lines.
                                if (TabSize == 1)
                                {
                                    TabSize--;
                                }
                            }
                        }
                    }

                    // The prefix is added after the switch, so an opener is printed at the depth
                    // it opens and a closer at the depth after its own adjustment.
                    ArrayOfLines[I] = Strings.StrDup(TabSize, "\t") + ArrayOfLines[I];
                }
            }

            MDXString = Strings.Join(ArrayOfLines, "\r\n");
            // StripMultipleTokens is given the joined text and the line-break token, and its
            // result receives the final tab conversion.
            MDXString = StripMultipleTokens(MDXString, "\r\n");
            // Every tab in the text becomes four spaces, not only the indentation prefix, so one
            // level is four columns; depth 2 is eight spaces.
            MDXString = Strings.Replace(MDXString, "\t", Strings.StrDup(4, Strings.Chr(32)), 1, -1, CompareMethod.Binary);

            return MDXString;
        }
    }
}
