/*
 * Configures MDX parsing. The constructor fills the rule set's tables of delimited sequences,
 * keywords, operator-to-function mappings and one function signature, then calls Prepare.
 * HandleKeywordArgument takes one word or a comma at a time and grows the expression tree in
 * place. It joins two-word keywords, opens blocks such as WITH, SELECT, FROM and WHERE inside an
 * MDX document node, and often sets CurrentArgument so later words land in the new block. Many
 * branches walk ParentExpression upward to find the enclosing document, WITH block or axis, and
 * some create a document with With, Select, From and Where parts when none is found.
 * CreateExpression runs a whole parse on a string and returns the first top-level result of the
 * requested type, and GetUserFriendlyTypeName maps expression types to display names.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calrivex.Lib.Expressions
{
    /// <summary>
    /// Defines the compiling behaviour of keywords, functions, etc.
    /// </summary>
    public class MDXDocumentRuleSet : DocumentRuleSet
    {
        /// <summary>
        /// This constructor makes sense because compiling MDX queries 
        /// requires very complex scripts.
        /// </summary>
        public MDXDocumentRuleSet()
        {
            // Each entry pairs an opening token with the token that ends it. The quote character
            // closes itself, and the line-comment forms "--", "//" and "rem" end at a line feed.
            // Block comments, parentheses and braces are declared with Stack, the quote and
            // single-quote sequences with CommitAll, and square brackets with RaiseError; what
            // each behaviour does is decided by SequenceDeclaration.
            SequenceDeclarations.Add(Expression.vbQuote, new SequenceDeclaration(Expression.vbQuote, Expression.vbQuote, SequenceDeclaration.NestingBehaviourEnum.CommitAll));
            SequenceDeclarations.Add("[", new SequenceDeclaration("[", "]", SequenceDeclaration.NestingBehaviourEnum.RaiseError));
            SequenceDeclarations.Add("'", new SequenceDeclaration("'", "'", SequenceDeclaration.NestingBehaviourEnum.CommitAll));
            SequenceDeclarations.Add("/*", new SequenceDeclaration("/*", "*/", SequenceDeclaration.NestingBehaviourEnum.Stack));
            // Convert.ToString turns the line-feed value into the string form that the closing
            // token of a sequence takes.
            SequenceDeclarations.Add("--", new SequenceDeclaration("--", Convert.ToString(Expression.vbLf), SequenceDeclaration.NestingBehaviourEnum.CommitAll));
            SequenceDeclarations.Add("//", new SequenceDeclaration("//", Convert.ToString(Expression.vbLf), SequenceDeclaration.NestingBehaviourEnum.CommitAll));
            SequenceDeclarations.Add("(", new SequenceDeclaration("(", ")", SequenceDeclaration.NestingBehaviourEnum.Stack));
            SequenceDeclarations.Add("}", new SequenceDeclaration("{", "}", SequenceDeclaration.NestingBehaviourEnum.Stack));
            SequenceDeclarations.Add("REM", new SequenceDeclaration("rem", Convert.ToString(Expression.vbLf), SequenceDeclaration.NestingBehaviourEnum.CommitAll));

            // Only a word registered here takes the keyword path in HandleKeywordArgument. Any
            // other word goes to the ordinary-word branch and becomes a plain WordExpression in
            // the current argument.
            KeywordDeclarations.Add("cp_mdx", new KeywordDeclaration("cp_mdx"));
            KeywordDeclarations.Add("text", new KeywordDeclaration("text"));
            KeywordDeclarations.Add("create", new KeywordDeclaration("create"));
            KeywordDeclarations.Add("calculated", new KeywordDeclaration("calculated"));
            KeywordDeclarations.Add("session", new KeywordDeclaration("session"));
            KeywordDeclarations.Add("global", new KeywordDeclaration("global"));
            KeywordDeclarations.Add("static", new KeywordDeclaration("static"));
            KeywordDeclarations.Add("dynamic", new KeywordDeclaration("dynamic"));
            KeywordDeclarations.Add("hidden", new KeywordDeclaration("hidden"));
            // Two-word keywords are registered as single entries with one space between the words.
            // HandleKeywordArgument builds the same form when it joins a first word to the keyword
            // that follows it.
            KeywordDeclarations.Add("calculated member", new KeywordDeclaration("calculated member"));
            KeywordDeclarations.Add("cube", new KeywordDeclaration("cube"));
            KeywordDeclarations.Add("storage", new KeywordDeclaration("storage"));
            KeywordDeclarations.Add("measure", new KeywordDeclaration("maeasure"));
            KeywordDeclarations.Add("level", new KeywordDeclaration("level"));
            KeywordDeclarations.Add("with", new KeywordDeclaration("with"));
            KeywordDeclarations.Add("member", new KeywordDeclaration("member"));
            KeywordDeclarations.Add("as", new KeywordDeclaration("as"));
            KeywordDeclarations.Add("set", new KeywordDeclaration("set"));
            KeywordDeclarations.Add("cache", new KeywordDeclaration("cache"));
            KeywordDeclarations.Add("cell", new KeywordDeclaration("cell"));
            KeywordDeclarations.Add("calculation", new KeywordDeclaration("calculation"));
            KeywordDeclarations.Add("cell calculation", new KeywordDeclaration("cell calculation"));
            KeywordDeclarations.Add("for", new KeywordDeclaration("for"));
            KeywordDeclarations.Add("select", new KeywordDeclaration("select"));
            KeywordDeclarations.Add("non", new KeywordDeclaration("non"));
            KeywordDeclarations.Add("empty", new KeywordDeclaration("empty"));
            KeywordDeclarations.Add("non empty", new KeywordDeclaration("non empty"));
            KeywordDeclarations.Add("dimension", new KeywordDeclaration("dimension"));
            KeywordDeclarations.Add("dimension properties", new KeywordDeclaration("dimension properties"));
            KeywordDeclarations.Add("on", new KeywordDeclaration("on"));
            KeywordDeclarations.Add("columns", new KeywordDeclaration("columns"));
            KeywordDeclarations.Add("rows", new KeywordDeclaration("rows"));
            KeywordDeclarations.Add("pages", new KeywordDeclaration("pages"));
            KeywordDeclarations.Add("sections", new KeywordDeclaration("sections"));
            KeywordDeclarations.Add("chapters", new KeywordDeclaration("chapters"));
            KeywordDeclarations.Add("from", new KeywordDeclaration("from"));
            KeywordDeclarations.Add("where", new KeywordDeclaration("where"));
            KeywordDeclarations.Add("rem", new KeywordDeclaration("rem"));
            KeywordDeclarations.Add("cell properties", new KeywordDeclaration("cell properties"));
            KeywordDeclarations.Add("when", new KeywordDeclaration("when"));
            KeywordDeclarations.Add("then", new KeywordDeclaration("then"));
            KeywordDeclarations.Add("case", new KeywordDeclaration("case"));
            KeywordDeclarations.Add("else", new KeywordDeclaration("else"));
            KeywordDeclarations.Add("end", new KeywordDeclaration("end"));
            KeywordDeclarations.Add("drillthrough", new KeywordDeclaration("drillthrough"));
            KeywordDeclarations.Add("maxrows", new KeywordDeclaration("maxrows"));
            KeywordDeclarations.Add("firstrowset", new KeywordDeclaration("firstrowset"));
            KeywordDeclarations.Add("use library", new KeywordDeclaration("use library"));

            // Note that the functions have to be format american
            Operators2Functions.Add("*", new Operator2Function("*", "crossjoin"));
            Operators2Functions.Add("/", new Operator2Function("/", "division"));
            // The third constructor argument is true only for "existing", "not", "!" and "&".
            // Every other mapping uses the two-argument constructor.
            Operators2Functions.Add("existing", new Operator2Function("existing", "existing", true));
            Operators2Functions.Add("+", new Operator2Function("+", "union"));
            Operators2Functions.Add("-", new Operator2Function("-", "except"));
            Operators2Functions.Add(":", new Operator2Function(":", "range"));
            Operators2Functions.Add("=", new Operator2Function("=", "eqvivalent"));
            Operators2Functions.Add("<>", new Operator2Function("<>", "not eqvivalent"));
            Operators2Functions.Add("!=", new Operator2Function("!=", "not eqvivalent"));
            Operators2Functions.Add(">", new Operator2Function(">", "higher than"));
            Operators2Functions.Add("<", new Operator2Function("<", "smaller than"));
            Operators2Functions.Add(">=", new Operator2Function(">=", "higher or equal to"));
            Operators2Functions.Add("<=", new Operator2Function("<=", "smaller or equal to"));
            Operators2Functions.Add("not", new Operator2Function("not", "negation", true));
            Operators2Functions.Add("!", new Operator2Function("!", "negation", true));
            Operators2Functions.Add("is", new Operator2Function("is", "is"));
            Operators2Functions.Add("and", new Operator2Function("and", "conjunction"));
            Operators2Functions.Add("&", new Operator2Function("&", "member key separator", true));
            Operators2Functions.Add("or", new Operator2Function("or", "disjunction"));
            Operators2Functions.Add("|", new Operator2Function("|", "disjunction"));
            // xor maps to a text rather than a single function name. The text combines two set
            // differences with "-" and "+", which the entries above map to except and union.
            Operators2Functions.Add("xor", new Operator2Function("xor", "(s1 - s2) + (s2 - s1)"));

            // Only one function signature is declared: sum, which takes two arguments, both typed
            // as WordExpression.
            FunctionDeclaration FunctionDeclaration;
            FunctionDeclaration = new FunctionDeclaration();
            FunctionDeclaration.Name = "sum";
            FunctionDeclaration.Arguments.Add(new ArgumentDeclaration("Argument 1", typeof(WordExpression)));
            FunctionDeclaration.Arguments.Add(new ArgumentDeclaration("Argument 2", typeof(WordExpression)));
            FunctionDeclarations.Add("sum", FunctionDeclaration);

            // Prepare is called only after all sequence, keyword, operator and function tables are
            // filled. A declaration placed below this call would be added after Prepare has run.
            Prepare();
        }

        /// <summary>
        /// The base document class manages the compilation of the code.
        /// </summary>
        public override int HandleKeywordArgument(Calrivex.Lib.Expressions.ExpressionWithArguments Argument, string Keyword, string Expression, int CharIndex)
        {
            // Holds the block that the chosen branch creates or finds. The with, select, from and
            // where branches test it for null to decide whether an existing part was found or a
            // new one must be built.
            KeywordArgumentsExpression KeywordArgumentsExpression = null;
            // If keyword is a delimiter, then close the current argument
            if (Keyword == ",")
            {
                // A comma becomes a DelimiterExpression inside the current argument rather than
                // inside Argument itself. The returned index steps past the comma's single
                // character; every other branch returns CharIndex unchanged.
                Argument.CurrentArgument.OnArgument(new DelimiterExpression(","));
                return CharIndex + 1;
            }
            // There are some keywords which require special treatment.
            else
            {
                // Probably someone used a double keyword, e.g. "SET AD_AD"
                if (DoubleKeywordDeclarations.Contains(Keyword))
                {

                    // Get the doublke keyword declaration
                    DoubleKeywordDeclaration DoubleKeywordDeclaration = DoubleKeywordDeclarations[Keyword];

                    // A two-word keyword needs a preceding first word. With no arguments yet, this
                    // test fails and Keyword falls through to the single-keyword handling below.
                    if (Argument.Arguments.Count > 0)
                    {
                        // Get the expression with which the match may start
                        Expression ArgumentOfInterest = Argument.Arguments[Argument.Arguments.Count - 1];
                        // Secondary expressions are stepped over, using each expression's Index to
                        // reach its previous sibling. When the sibling at Index 0 is itself
                        // secondary, ArgumentOfInterest becomes null and the loop ends, because
                        // null is not a SecondaryExpression. Example: for arguments [W, S1, S2]
                        // where S1 and S2 are secondary, the walk lands on W.
                        while (ArgumentOfInterest is SecondaryExpression)
                        {
                            if (ArgumentOfInterest.Index == 0)
                            {
                                ArgumentOfInterest = null;
                            }
                            else
                            {
                                ArgumentOfInterest = Argument.Arguments[ArgumentOfInterest.Index - 1];
                            }
                        }
                        // The pair can start only with a KeywordArgumentsExpression,
                        // KeywordExpression or WordExpression whose lowercased Value is among this
                        // declaration's FirstWords. Any other combination drops through to the
                        // single-keyword checks.
                        if (ArgumentOfInterest != null)
                        {

                            // This is the word at raw level
                            if (ArgumentOfInterest is KeywordArgumentsExpression | ArgumentOfInterest is KeywordExpression | ArgumentOfInterest is WordExpression)
                            {
                                // Check if this is a possible option
                                if (DoubleKeywordDeclaration.FirstWords.ContainsKey(ArgumentOfInterest.Value.ToLower()))
                                {
                                    // Create the double word
                                    string DoubleWord = ArgumentOfInterest.Value.ToLower() + " " + Keyword.ToLower();
                                    // DoubleWord is the lowercased first word, one space and the
                                    // lowercased keyword; for example "Cell" followed by
                                    // "Calculation" gives "cell calculation". Each case below
                                    // takes the first word and everything after it out of Argument
                                    // and puts one new block in their place, ending with the
                                    // keyword.
                                    switch (DoubleWord ?? "")
                                    {
                                        case "cell calculation":
                                            {
                                                // Get the scope
                                                var Scope = Argument;
                                                // The block goes to the nearest enclosing
                                                // WithExpression. If the walk reaches the root
                                                // without finding one, Argument itself is used.
                                                while (!(Scope is WithExpression))
                                                {
                                                    Scope = Scope.ParentExpression;
                                                    if (Scope == null)
                                                        break;
                                                }
                                                if (Scope == null)
                                                    Scope = Argument;
                                                KeywordArgumentsExpression = new WithCellCalculationExpression();
                                                // The first word's Value is copied into a new
                                                // KeywordExpression, so the block keeps its original
                                                // casing even though DoubleWord was lowercased.
                                                int StartIndex = ArgumentOfInterest.Index;

                                                // Get the complete keyword
                                                KeywordArgumentsExpression.Arguments.Add(new KeywordExpression(ArgumentOfInterest.Value));
                                                int EndIndex = Argument.Arguments.Count - 1;
                                                // StartIndex stays fixed during the loop. Each pass
                                                // reads the element one after StartIndex and then
                                                // removes the element at StartIndex, so removal
                                                // trails the read by one slot. Example: for [A,
                                                // cell, X, Y] with StartIndex 1 and EndIndex 3, the
                                                // loop copies X and then Y while removing cell and
                                                // then X, leaving [A, Y]. The RemoveAt after the
                                                // loop then drops Y, leaving [A].
                                                for (int i = ArgumentOfInterest.Index + 1; i <= EndIndex; i++)
                                                {
                                                    KeywordArgumentsExpression.Arguments.Add(Argument.Arguments[StartIndex + 1]);
                                                    Argument.Arguments.RemoveAt(StartIndex); // Move argument
                                                }

                                                // Remove the first "WORD" in Argument 
                                                Argument.Arguments.RemoveAt(StartIndex);

                                                // Keyword completed
                                                KeywordArgumentsExpression.Arguments.Add(new KeywordExpression(Keyword));

                                                // Add the argument
                                                Scope.OnArgument(KeywordArgumentsExpression);
                                                // The new block is both attached to Scope and made
                                                // current on Scope, and Scope may be an ancestor of
                                                // Argument.
                                                Scope.CurrentArgument = KeywordArgumentsExpression;
                                                return CharIndex;
                                            }

                                        case "dimension properties":
                                            {
                                                // DIMENSION PROPERTIES does not search the
                                                // ancestors. Its block is attached to Argument,
                                                // where the words were, and becomes Argument's
                                                // current argument.
                                                KeywordArgumentsExpression = new DimensionPropertiesExpression();

                                                // Get the complete keyword
                                                int StartIndex = ArgumentOfInterest.Index;

                                                // Just take the first
                                                KeywordArgumentsExpression.Arguments.Add(new KeywordExpression(ArgumentOfInterest.Value));
                                                int EndIndex = Argument.Arguments.Count - 1;
                                                {
                                                    var ArgumentList = Argument.Arguments;
                                                    int i = ArgumentOfInterest.Index + 1;
                                                    // This uses the same fixed-StartIndex move as cell
                                                    // calculation: reading at StartIndex + 1, removing
                                                    // at StartIndex, then one final RemoveAt. Together
                                                    // these take the first word and everything after it
                                                    // out of Argument.
                                                    for (; i <= EndIndex; i++)
                                                    {
                                                        KeywordArgumentsExpression.Arguments.Add(Argument.Arguments[StartIndex + 1]);
                                                        ArgumentList.RemoveAt(StartIndex); // Move argument
                                                    }
                                                }

                                                // Remove the first "WORD" in Argument 
                                                Argument.Arguments.RemoveAt(StartIndex);

                                                // Keyword completed
                                                KeywordArgumentsExpression.Arguments.Add(new KeywordExpression(Keyword));

                                                // Add the argument
                                                Argument.OnArgument(KeywordArgumentsExpression);
                                                Argument.CurrentArgument = KeywordArgumentsExpression;
                                                return CharIndex;
                                            }

                                        case "cell properties":
                                            {
                                                // Get the scope
                                                var Scope = Argument;
                                                // CELL PROPERTIES goes to the nearest enclosing
                                                // MDXDocumentExpression. If no document encloses
                                                // Argument, the block falls back to Argument.
                                                while (!(Scope is MDXDocumentExpression))
                                                {
                                                    Scope = Scope.ParentExpression;
                                                    if (Scope == null)
                                                        break;
                                                }
                                                if (Scope == null)
                                                    Scope = Argument;
                                                KeywordArgumentsExpression = new CellPropertiesExpression();
                                                int StartIndex = ArgumentOfInterest.Index;

                                                // Just take the first
                                                KeywordArgumentsExpression.Arguments.Add(new KeywordExpression(ArgumentOfInterest.Value));
                                                int EndIndex = Argument.Arguments.Count - 1;
                                                {
                                                    var ArgumentList = Argument.Arguments;
                                                    int i = ArgumentOfInterest.Index + 1;
                                                    for (; i <= EndIndex; i++)
                                                    {
                                                        KeywordArgumentsExpression.Arguments.Add(Argument.Arguments[StartIndex + 1]);
                                                        ArgumentList.RemoveAt(StartIndex); // Move argument
                                                    }
                                                }

                                                // Remove the first "WORD" in Argument 
                                                Argument.Arguments.RemoveAt(StartIndex);

                                                // Keyword completed
                                                KeywordArgumentsExpression.Arguments.Add(new KeywordExpression(Keyword));

                                                // Add the argument
                                                Scope.OnArgument(KeywordArgumentsExpression);
                                                // The block's parent here is Scope, while the
                                                // current-argument pointer that gets updated is
                                                // Argument's.
                                                Argument.CurrentArgument = KeywordArgumentsExpression;
                                                return CharIndex;
                                            }

                                        case "calculated member":
                                            {
                                                // CALCULATED MEMBER produces the same
                                                // WithMemberExpression type that MEMBER produces
                                                // inside a WITH block. Here it is attached to
                                                // Argument directly, with no ancestor search.
                                                KeywordArgumentsExpression = new WithMemberExpression();
                                                // Get the complete keyword
                                                int StartIndex = ArgumentOfInterest.Index;
                                                int EndIndex = Argument.Arguments.Count - 1;
                                                // Unlike the other cases, this loop starts at the
                                                // first word and both reads and removes at
                                                // StartIndex. The original first-word expression is
                                                // therefore moved as it is instead of being replaced
                                                // by a new KeywordExpression, and no extra RemoveAt
                                                // is needed. Example: for [A, calculated, N] with
                                                // StartIndex 1, the loop moves calculated and then
                                                // N, leaving [A].
                                                for (int i = ArgumentOfInterest.Index; i <= EndIndex; i++)
                                                {
                                                    KeywordArgumentsExpression.Arguments.Add(Argument.Arguments[StartIndex]);
                                                    Argument.Arguments.RemoveAt(StartIndex); // Move argument
                                                }
                                                KeywordArgumentsExpression.Arguments.Add(new KeywordExpression(Keyword));
                                                Argument.OnArgument(KeywordArgumentsExpression);
                                                Argument.CurrentArgument = KeywordArgumentsExpression;
                                                return CharIndex;
                                            }

                                        case "use library":
                                            {
                                                // Get the scope
                                                var Scope = Argument;
                                                KeywordArgumentsExpression = new UseLibraryExpression(false);
                                                int StartIndex = ArgumentOfInterest.Index;

                                                // Just take the first
                                                KeywordArgumentsExpression.Arguments.Add(new KeywordExpression(ArgumentOfInterest.Value));
                                                int EndIndex = Argument.Arguments.Count - 1;
                                                {
                                                    var ArgumentList = Argument.Arguments;
                                                    int i = ArgumentOfInterest.Index + 1;
                                                    for (; i <= EndIndex; i++)
                                                    {
                                                        KeywordArgumentsExpression.Arguments.Add(Argument.Arguments[StartIndex + 1]);
                                                        ArgumentList.RemoveAt(StartIndex); // Move argument
                                                    }
                                                }

                                                // Remove the first "WORD" in Argument 
                                                Argument.Arguments.RemoveAt(StartIndex);

                                                // Keyword completed
                                                KeywordArgumentsExpression.Arguments.Add(new KeywordExpression(Keyword));

                                                // Add the argument
                                                while (!(Scope is MDXDocumentExpression))
                                                {
                                                    Scope = Scope.ParentExpression;
                                                    if (Scope == null)
                                                        break;
                                                }
                                                // Without an enclosing document, a new one is built
                                                // with the library block first and new With, Select,
                                                // From and Where parts after it. The document is
                                                // added straight to Argument.Arguments rather than
                                                // through OnArgument.
                                                if (Scope == null)
                                                {
                                                    Scope = new MDXDocumentExpression();
                                                    Scope.OnArgument(KeywordArgumentsExpression);
                                                    Scope.OnArgument(new WithExpression());
                                                    Scope.OnArgument(new SelectExpression());
                                                    Scope.OnArgument(new FromExpression());
                                                    Scope.OnArgument(new WhereExpression());
                                                    Argument.Arguments.Add(Scope);
                                                }
                                                else
                                                {
                                                    // An existing document takes the block through
                                                    // Arguments.Add, so the block goes after whatever
                                                    // parts the document already holds.
                                                    Scope.Arguments.Add(KeywordArgumentsExpression);
                                                }
                                                // CurrentArgument is set on Argument in both cases,
                                                // whichever node received the block.
                                                Argument.CurrentArgument = KeywordArgumentsExpression;
                                                return CharIndex;
                                            }

                                        default:
                                            {
                                                KeywordArgumentsExpression = new KeywordArgumentsExpression();
                                                int StartIndex = ArgumentOfInterest.Index;
                                                int EndIndex = Argument.Arguments.Count - 1;
                                                // For any other registered pair, each moved argument
                                                // is rebuilt as a new WordExpression from its Value
                                                // alone, so the original expression objects are
                                                // dropped. Reading and removing at StartIndex on
                                                // each pass takes the arguments in order.
                                                for (int i = ArgumentOfInterest.Index; i <= EndIndex; i++)
                                                {
                                                    KeywordArgumentsExpression.OnArgument(new WordExpression(Argument.Arguments[StartIndex].Value));
                                                    Argument.Arguments.RemoveAt(StartIndex); // Move argument
                                                }
                                                KeywordArgumentsExpression.OnArgument(new KeywordExpression(Keyword));
                                                Argument.OnArgument(KeywordArgumentsExpression);
                                                // CurrentArgument is left as it was, so later plain
                                                // words still go to the previously current argument.
                                                return CharIndex;
                                            }
                                    }
                                }
                            }
                        }
                    }
                }
                // Probably someone used a single keyword, e.g. "SELECT"
                if (KeywordDeclarations.Contains(Keyword))
                {
                    {
                        // The switch compares the lowercased keyword, so SELECT, Select and select
                        // take the same branch.
                        switch (Keyword.ToLower() ?? "")
                        {
                            case "create":
                                {
                                    var Scope = Argument;
                                    // CREATE is placed in the nearest enclosing document. When
                                    // there is none, an MDXDocumentExpression with no With,
                                    // Select, From or Where parts is created and added straight to
                                    // Argument.Arguments.
                                    while (!(Scope is MDXDocumentExpression))
                                    {
                                        Scope = Scope.ParentExpression;
                                        if (Scope == null)
                                            break;
                                    }
                                    if (Scope == null)
                                    {
                                        Scope = new MDXDocumentExpression();
                                        Argument.Arguments.Add(Scope);
                                    }

                                    KeywordArgumentsExpression = new MDXCreateExpression();
                                    KeywordArgumentsExpression.Arguments.Add(new KeywordExpression(Keyword));
                                    Scope.Arguments.Add(KeywordArgumentsExpression);
                                    Argument.CurrentArgument = KeywordArgumentsExpression;
                                    return CharIndex;
                                }

                            case "measure":
                                {
                                    KeywordArgumentsExpression = new MeasureDefinition();
                                    KeywordArgumentsExpression.Arguments.Add(new KeywordExpression(Keyword));
                                    Argument.OnArgument(KeywordArgumentsExpression);
                                    Argument.CurrentArgument = KeywordArgumentsExpression;
                                    return CharIndex;
                                }

                            case "dimension":
                                {
                                    {
                                        var Scope = Argument;
                                        // Inside an axis, such as the one SELECT opens, DIMENSION
                                        // is only a plain keyword in that axis. Anywhere else it
                                        // opens a DimensionDefinition block that becomes current.
                                        while (!(Scope is AxisExpression))
                                        {
                                            Scope = Scope.ParentExpression;
                                            if (Scope == null)
                                                break;
                                        }
                                        if (Scope is AxisExpression)
                                        {
                                            Argument.OnArgument(new KeywordExpression(Keyword));
                                            return CharIndex;
                                        }
                                        else
                                        {
                                            KeywordArgumentsExpression = new DimensionDefinition();
                                            KeywordArgumentsExpression.Arguments.Add(new KeywordExpression(Keyword));
                                            Argument.OnArgument(KeywordArgumentsExpression);
                                            Argument.CurrentArgument = KeywordArgumentsExpression;
                                            return CharIndex;
                                        }
                                    }
                                }

                            case "level":
                                {
                                    KeywordArgumentsExpression = new LevelDefinition();
                                    KeywordArgumentsExpression.Arguments.Add(new KeywordExpression(Keyword));
                                    Argument.OnArgument(KeywordArgumentsExpression);
                                    Argument.CurrentArgument = KeywordArgumentsExpression;
                                    return CharIndex;
                                }

                            case "case":
                                {
                                    KeywordArgumentsExpression = new CaseExpression();
                                    KeywordArgumentsExpression.Arguments.Add(new KeywordExpression(Keyword));
                                    // CASE is appended with Arguments.Add rather than OnArgument,
                                    // unlike the neighbouring definition branches.
                                    Argument.Arguments.Add(KeywordArgumentsExpression);
                                    Argument.CurrentArgument = KeywordArgumentsExpression;
                                    return CharIndex;
                                }

                            case "with":
                                {
                                    MDXDocumentExpression Document;
                                    ExpressionWithArguments scope;
                                    {
                                        // From a document list, WITH first adds a new document and
                                        // continues with it. Inside a document, it appends a new
                                        // With block followed by new Select, From and Where parts.
                                        // Inside a function call, it nests a new four-part
                                        // document and takes that document's WithExpression.
                                        if (Argument is MDXDocumentsExpression)
                                        {
                                            var NewDocument = new MDXDocumentExpression();
                                            Argument.OnArgument(NewDocument);
                                            // Argument is re-pointed to the new document, so the
                                            // tests below and the final CurrentArgument assignment
                                            // see the document rather than the list.
                                            Argument = NewDocument;
                                        }
                                        scope = Argument;
                                        if (Argument is MDXDocumentExpression)
                                        {
                                            KeywordArgumentsExpression = new WithExpression();
                                            var ArgumentDocument = (MDXDocumentExpression)Argument;
                                            ArgumentDocument.OnArgument(KeywordArgumentsExpression);
                                            ArgumentDocument.OnArgument(new SelectExpression());
                                            ArgumentDocument.OnArgument(new FromExpression());
                                            ArgumentDocument.OnArgument(new WhereExpression());
                                        }
                                        else if (Argument is FunctionExpression)
                                        {
                                            var NewDocument = new MDXDocumentExpression();
                                            scope.OnArgument(NewDocument);
                                            NewDocument.OnArgument(new WithExpression());
                                            NewDocument.OnArgument(new SelectExpression());
                                            NewDocument.OnArgument(new FromExpression());
                                            NewDocument.OnArgument(new WhereExpression());
                                            KeywordArgumentsExpression = NewDocument.WithExpression;
                                        }
                                        // When Argument was neither a document nor a function
                                        // call, the walk climbs to the nearest
                                        // MDXDocumentsExpression. If one is found, a new four-part
                                        // document is added to it, and Argument is re-pointed to
                                        // the list so that CurrentArgument is set on the list. If
                                        // none is found, the new document is attached to Argument
                                        // itself.
                                        if (KeywordArgumentsExpression == null)
                                        {
                                            // Note how we go at this.
                                            // Look if there was an document above
                                            // If not, create one. Then we are in the same document.
                                            scope = Argument;
                                            // The loop body is empty; the header alone walks up
                                            // until a document list or the root is reached.
                                            for (; !(scope is MDXDocumentsExpression) && scope != null; scope = scope.ParentExpression)
                                            {
                                            }

                                            // There was a document, if not create one.
                                            if (scope is MDXDocumentsExpression)
                                            {
                                                Argument = scope;
                                                Document = new MDXDocumentExpression();
                                                scope.OnArgument(Document);
                                                KeywordArgumentsExpression = new WithExpression();
                                                Document.OnArgument(KeywordArgumentsExpression);
                                                Document.OnArgument(new SelectExpression());
                                                Document.OnArgument(new FromExpression());
                                                Document.OnArgument(new WhereExpression());
                                            }
                                            else
                                            {
                                                scope = Argument;
                                                Document = new MDXDocumentExpression();
                                                KeywordArgumentsExpression = new WithExpression();
                                                Document.OnArgument(KeywordArgumentsExpression);
                                                Document.OnArgument(new SelectExpression());
                                                Document.OnArgument(new FromExpression());
                                                Document.OnArgument(new WhereExpression());
                                                scope.OnArgument(Document);
                                            }
                                        }
                                    }
                                    // The keyword is added after any parts created above. By this
                                    // point Argument may be the original node, a new document or
                                    // the document list, depending on the branch taken.
                                    KeywordArgumentsExpression.OnArgument(new KeywordExpression(Keyword));
                                    Argument.CurrentArgument = KeywordArgumentsExpression;
                                    return CharIndex;
                                }

                            case "member":
                            case "set":
                            case "cache":
                                {
                                    // Note how we go at this.
                                    // Look if there was an document above
                                    ExpressionWithArguments Scope = Argument;
                                    // MEMBER, SET and CACHE look for whichever comes first when
                                    // walking up: a WithExpression or a CubeExpression.
                                    for (; Scope != null; Scope = Scope.ParentExpression)
                                    {
                                        if (Scope is WithExpression)
                                        {
                                            break;
                                        }
                                        if (Scope is CubeExpression)
                                        {
                                            break;
                                        }
                                    }
                                    // Outside both, the word is only a KeywordExpression, and
                                    // CurrentArgument is left unchanged.
                                    if (Scope == null)
                                    {
                                        Argument.OnArgument(new KeywordExpression(Keyword));
                                    }
                                    else if (Scope is CubeExpression)
                                    {
                                        // Inside a cube, any of the three words opens a
                                        // MemberDefinition on Argument, so SET and CACHE produce
                                        // the same block as MEMBER there.
                                        Scope = Argument;
                                        KeywordArgumentsExpression = new MemberDefinition();
                                        KeywordArgumentsExpression.OnArgument(new KeywordExpression(Keyword));
                                        Argument.OnArgument(KeywordArgumentsExpression);
                                        Argument.CurrentArgument = KeywordArgumentsExpression;
                                    }
                                    else
                                    {
                                        // Inside a WITH block, the word selects
                                        // WithMemberExpression, WithSetExpression or
                                        // WithCacheExpression. The block is attached to the
                                        // WithExpression that was found, which may be an ancestor
                                        // of Argument, while CurrentArgument is set on Argument.
                                        if (Keyword.ToLower() == "member")
                                            KeywordArgumentsExpression = new WithMemberExpression();
                                        else if (Keyword.ToLower() == "set")
                                            KeywordArgumentsExpression = new WithSetExpression();
                                        else if (Keyword.ToLower() == "cache")
                                            KeywordArgumentsExpression = new WithCacheExpression();
                                        KeywordArgumentsExpression.OnArgument(new KeywordExpression(Keyword));
                                        if (Scope == null)
                                            Argument.OnArgument(KeywordArgumentsExpression);
                                        else
                                            Scope.OnArgument(KeywordArgumentsExpression);
                                        Argument.CurrentArgument = KeywordArgumentsExpression;
                                    }
                                    return CharIndex;
                                }

                            case "cube":
                                {
                                    KeywordArgumentsExpression = new CubeExpression();
                                    KeywordArgumentsExpression.Arguments.Add(new KeywordExpression(Keyword));
                                    Argument.OnArgument(KeywordArgumentsExpression);
                                    Argument.CurrentArgument = KeywordArgumentsExpression;
                                    return CharIndex;
                                }

                            case "select":
                                {
                                    MDXDocumentExpression Document;
                                    ExpressionWithArguments scope;
                                    {
                                        if (Argument is MDXDocumentsExpression)
                                        {
                                            var NewDocument = new MDXDocumentExpression();
                                            Argument.OnArgument(NewDocument);
                                            Argument = NewDocument;
                                        }
                                        scope = Argument;
                                        // In a document, SELECT reuses the document's
                                        // SelectExpression if it has one and otherwise builds a
                                        // new one. Either way, new With, From and Where parts are
                                        // added around it through OnArgument.
                                        if (Argument is MDXDocumentExpression)
                                        {
                                            var ArgumentDocument = (MDXDocumentExpression)Argument;
                                            KeywordArgumentsExpression = ArgumentDocument.SelectExpression;
                                            if (KeywordArgumentsExpression == null)
                                                KeywordArgumentsExpression = new SelectExpression();
                                            Argument.OnArgument(new WithExpression());
                                            Argument.OnArgument(KeywordArgumentsExpression);
                                            Argument.OnArgument(new FromExpression());
                                            Argument.OnArgument(new WhereExpression());
                                        }
                                        else if (Argument is FunctionExpression)
                                        {
                                            // Inside a function call, SELECT nests a new four-part
                                            // document, as WITH does.
                                            var NewDocument = new MDXDocumentExpression();
                                            KeywordArgumentsExpression = new SelectExpression();
                                            NewDocument.OnArgument(new WithExpression());
                                            NewDocument.OnArgument(KeywordArgumentsExpression);
                                            NewDocument.OnArgument(new FromExpression());
                                            NewDocument.OnArgument(new WhereExpression());
                                            scope.OnArgument(NewDocument);
                                        }
                                        else
                                        {
                                            // Anywhere else, the walk looks for an enclosing
                                            // WithExpression and takes the Select part of the
                                            // document that holds it, so a SELECT after a WITH
                                            // continues the same query. The cast expects the WITH
                                            // block's parent to be an MDXDocumentExpression.
                                            var Ancestor = scope;
                                            for (; Ancestor != null; Ancestor = Ancestor.ParentExpression)
                                            {
                                                if (Ancestor is WithExpression)
                                                {
                                                    KeywordArgumentsExpression = ((MDXDocumentExpression)Ancestor.ParentExpression).SelectExpression;
                                                    break;
                                                }
                                            }
                                        }
                                        // With no Select part found, the same fallback as WITH
                                        // applies: a new four-part document is added to the
                                        // nearest document list, or to Argument when there is no
                                        // list.
                                        if (KeywordArgumentsExpression == null)
                                        {
                                            // Note how we go at this.
                                            // Look if there was an document above
                                            // If not, create one. Then we are in the same document.
                                            scope = Argument;
                                            for (; !(scope is MDXDocumentsExpression) && scope != null; scope = scope.ParentExpression)
                                            {
                                            }

                                            // There was a document, if not create one.
                                            if (scope is MDXDocumentsExpression)
                                            {
                                                Argument = scope;
                                                Document = new MDXDocumentExpression();
                                                scope.OnArgument(Document);
                                                KeywordArgumentsExpression = new SelectExpression();
                                                Document.OnArgument(new WithExpression());
                                                Document.OnArgument(KeywordArgumentsExpression);
                                                Document.OnArgument(new FromExpression());
                                                Document.OnArgument(new WhereExpression());
                                            }
                                            else
                                            {
                                                scope = Argument;
                                                Document = new MDXDocumentExpression();
                                                KeywordArgumentsExpression = new SelectExpression();
                                                Document.OnArgument(new WithExpression());
                                                Document.OnArgument(KeywordArgumentsExpression);
                                                Document.OnArgument(new FromExpression());
                                                Document.OnArgument(new WhereExpression());
                                                scope.OnArgument(Document);
                                            }
                                        }
                                    }
                                    KeywordArgumentsExpression.OnArgument(new KeywordExpression(Keyword));
                                    // After the keyword, a new AxisExpression is opened inside the
                                    // select and made current. Plain words handled next through
                                    // Argument.CurrentArgument therefore land in the axis rather
                                    // than in the select.
                                    AxisExpression AxisExpression = new AxisExpression();
                                    KeywordArgumentsExpression.OnArgument(AxisExpression);
                                    Argument.CurrentArgument = AxisExpression;
                                    return CharIndex;
                                }

                            case "from":
                                {
                                    ExpressionWithArguments scope;
                                    {
                                        var Current = Argument;
                                        scope = Current;
                                    }
                                    // FROM climbs to the nearest SelectExpression and uses the
                                    // From part of the document holding it; this cast expects the
                                    // select's parent to be an MDXDocumentExpression. With no
                                    // select above, a new FromExpression is attached to Argument.
                                    for (; scope != null; scope = scope.ParentExpression)
                                    {
                                        if (scope is SelectExpression)
                                        {
                                            KeywordArgumentsExpression = ((MDXDocumentExpression)scope.ParentExpression).FromExpression;
                                            break;
                                        }
                                    }
                                    if (KeywordArgumentsExpression == null)
                                    {
                                        var Current = Argument;
                                        KeywordArgumentsExpression = new FromExpression();
                                        Current.OnArgument(KeywordArgumentsExpression);
                                    }
                                    KeywordArgumentsExpression.OnArgument(new KeywordExpression(Keyword));
                                    Argument.CurrentArgument = KeywordArgumentsExpression;
                                    return CharIndex;
                                }

                            case "where":
                                {
                                    ExpressionWithArguments scope;
                                    {
                                        var Current = Argument;
                                        scope = Current;
                                    }
                                    // The test inside the loop looks at Argument, not at scope.
                                    // The document's WhereExpression is reused only when Argument
                                    // itself is a FromExpression whose parent is an
                                    // MDXDocumentExpression. In every other case the walk reaches
                                    // the root without a match, and a new WhereExpression is
                                    // attached to Argument below.
                                    for (; scope != null; scope = scope.ParentExpression)
                                    {
                                        if (Argument is FromExpression)
                                        {
                                            if (scope.ParentExpression is MDXDocumentExpression)
                                            {
                                                KeywordArgumentsExpression = ((MDXDocumentExpression)scope.ParentExpression).WhereExpression;
                                            }
                                            break;
                                        }
                                    }
                                    if (KeywordArgumentsExpression == null)
                                    {
                                        var Current = Argument;
                                        KeywordArgumentsExpression = new WhereExpression();
                                        Current.OnArgument(KeywordArgumentsExpression);
                                    }
                                    KeywordArgumentsExpression.OnArgument(new KeywordExpression(Keyword));
                                    Argument.CurrentArgument = KeywordArgumentsExpression;
                                    return CharIndex;
                                }

                            case "drillthrough":
                                {
                                    KeywordArgumentsExpression = new DrillThroughExpression();
                                    KeywordArgumentsExpression.Arguments.Add(new KeywordExpression(Keyword));
                                    Argument.OnArgument(KeywordArgumentsExpression);
                                    Argument.CurrentArgument = KeywordArgumentsExpression;
                                    return CharIndex;
                                }

                            // In C#, & binds tighter than |, so the special test reads as follows:
                            // a CPMDX, ParameterDeclaration or WithBaseExpression, or a
                            // MemberExpression whose parent is a WithBaseExpression or
                            // ParameterDeclaration. In those contexts AS becomes a plain keyword
                            // block on Argument, and CurrentArgument stays as it was.
                            case "as":
                                {
                                    // Some constructs require a special "AS"
                                    if (Argument is CPMDX | Argument is ParameterDeclaration | Argument is WithBaseExpression | Argument is MemberExpression & (Argument.ParentExpression is WithBaseExpression | Argument.ParentExpression is ParameterDeclaration))
                                    {
                                        KeywordArgumentsExpression = new KeywordArgumentsExpression();
                                        KeywordArgumentsExpression.OnArgument(new KeywordExpression(Keyword));
                                        Argument.OnArgument(KeywordArgumentsExpression);
                                    }
                                    else
                                    {
                                        // Try to find the last entry and take this
                                        int LastIndex = Argument.Arguments.Count - 1;
                                        // LastIndex steps back over trailing secondary expressions
                                        // to the last real argument. It ends at -1 when Argument
                                        // is empty or holds only secondary expressions.
                                        if (LastIndex > -1)
                                        {
                                            while (Argument.Arguments[LastIndex] is SecondaryExpression)
                                            {
                                                LastIndex -= 1;
                                                if (LastIndex < 0)
                                                    break;
                                            }
                                        }
                                        bool FirstArgument = true;
                                        Expression @object;
                                        if (LastIndex < 0)
                                        {
                                            FirstArgument = false;
                                            @object = null;
                                        }
                                        else
                                        {
                                            // Only the listed kinds count as the value that AS
                                            // follows: words, quoted text, sets, members, function
                                            // calls, tuple sets, CASE, strings, numbers, booleans,
                                            // nested AS expressions and parameters. Any other
                                            // kind, or no argument at all, leaves FirstArgument
                                            // false, and the AS block starts empty.
                                            @object = Argument.Arguments[LastIndex];
                                            if (@object is WordExpression) { }
                                            else if (@object is QuotedExpression) { }
                                            else if (@object is SetExpression) { }
                                            else if (@object is MemberExpression) { }
                                            else if (@object is FunctionExpression) { }
                                            else if (@object is TupleSetExpression) { }
                                            else if (@object is CaseExpression) { }
                                            else if (@object is StringExpression) { }
                                            else if (@object is NumericExpression) { }
                                            else if (@object is BooleanExpression) { }
                                            else if (@object is AsExpression) { }
                                            else if (@object is ParameterExpression) { }
                                            else
                                                FirstArgument = false;
                                        }
                                        // Then move all the related keywords after it into the new block
                                        KeywordArgumentsExpression = new AsExpression(false);
                                        if (FirstArgument == true)
                                        {
                                            // Check Parent
                                            if (@object.ParentExpression is MemberExpression | @object.ParentExpression is AsExpression)
                                            {
                                                // When that value sits inside a MemberExpression or
                                                // AsExpression, the whole parent is taken. It is
                                                // removed from its own parent, and the AS block is
                                                // attached to that same grandparent through
                                                // OnArgument.
                                                @object = @object.ParentExpression;
                                                var parent = @object.ParentExpression;
                                                KeywordArgumentsExpression.Arguments.Add(@object);
                                                parent.Arguments.Remove(@object);
                                                parent.OnArgument(KeywordArgumentsExpression);
                                            }
                                            else
                                            {
                                                // This is a subtlety: The first entry is pivotal! Here the AsExpression goes
                                                // We take the last entry and move it into the AS block

                                                // Set the rest in
                                                int StartIndex = Argument.Arguments.Count - 1;
                                                // Otherwise everything from the value to the end of
                                                // Argument moves into the block, including any
                                                // secondary expressions after it. Example: for [A,
                                                // M, S] with S secondary, LastIndex is 1; M and then
                                                // S are read and removed at index 1, leaving [A] and
                                                // a block holding [M, S].
                                                for (int i = LastIndex; i <= StartIndex; i++)
                                                {
                                                    KeywordArgumentsExpression.Arguments.Add(Argument.Arguments[LastIndex]);
                                                    Argument.Arguments.RemoveAt(LastIndex); // Move argument
                                                }
                                                Argument.OnArgument(KeywordArgumentsExpression);
                                            }
                                        }
                                        else
                                        {
                                            Argument.OnArgument(KeywordArgumentsExpression);
                                        }
                                        // The AS keyword goes in after the moved value, so the
                                        // block reads value then AS. CurrentArgument then points
                                        // at the block so it collects what follows.
                                        KeywordArgumentsExpression.OnArgument(new KeywordExpression(Keyword));
                                        Argument.CurrentArgument = KeywordArgumentsExpression;
                                    }
                                    return CharIndex;
                                }

                            default:
                                {
                                    // Other registered keywords, such as ON, COLUMNS or ROWS,
                                    // become a generic block holding only the keyword, and
                                    // CurrentArgument stays unchanged.
                                    KeywordArgumentsExpression = new KeywordArgumentsExpression();
                                    KeywordArgumentsExpression.OnArgument(new KeywordExpression(Keyword));
                                    Argument.OnArgument(KeywordArgumentsExpression);
                                    return CharIndex;
                                }
                        }
                    }
                }
                else
                {
                    // It is an ordinary word
                    ExpressionWithArguments scope = Argument.CurrentArgument;
                    // An unregistered word is appended to Argument.CurrentArgument, not to
                    // Argument, so it lands in whichever block an earlier keyword made current.
                    WordExpression WordExpression = new WordExpression(Keyword);
                    scope.OnArgument(WordExpression);
                    return CharIndex;
                }
            }
        }

        /// <summary>
        /// Matching uses the lowercased Type.Name, which leaves out the namespace. Any type not
        /// listed returns its Name unchanged.
        /// </summary>
        public static string GetUserFriendlyTypeName(Type Type)
        {
            switch (Type.Name.ToLower() ?? "")
            {
                case "withmemberexpression":
                    {
                        return "Member";
                    }

                case "withsetexpression":
                    {
                        return "Set";
                    }

                case "withcellcalculation":
                    {
                        return "Cell Calculation";
                    }

                case "withcacheexpression":
                    {
                        return "Cache";
                    }

                case "mdxdocumentexpression":
                    {
                        return "MDX Document";
                    }

                case "mdxdocumentsexpression":
                    {
                        return "MDX Documents";
                    }

                case "axisexpression":
                    {
                        return "Axis";
                    }

                case "whereexpression":
                    {
                        return "Slicer Specification";
                    }

                case "asexpression":
                    {
                        return "As Expression";
                    }

                default:
                    {
                        return Type.Name;
                    }
            }
        }

        /// <summary>
        /// The runtime type is used, so a derived expression is named after its own type; a null
        /// argument throws at GetType.
        /// </summary>
        public static string GetUserFriendlyTypeName(Expression Expression)
        {
            return GetUserFriendlyTypeName(Expression.GetType());
        }

        /// <summary>
        /// Create an expression of a specified type from another expression.
        /// </summary>
        public static Expression CreateExpression(Type Type, string Expression)
        {
            // Each call builds its own MDXDocumentRuleSet, whose Errors, Messages and Stack are
            // the ones read below.
            var ExpressionWithArguments = new ExpressionWithArguments(new MDXDocumentRuleSet());
            var Rule = new Rule(Type.Name, false, -1, false);
            // Activator.CreateInstance needs a public parameterless constructor on Type and throws
            // without one. For MemberExpression, an empty WordExpression is added to the rule as
            // well.
            Rule.Add((Expression)Activator.CreateInstance(Type));
            if (Type == typeof(MemberExpression))
                Rule.Add(new WordExpression(""));
            ExpressionWithArguments.Rules.Add(Rule);
            ExpressionWithArguments.GetArguments(1, Expression);
            // ConvertOperators2Functions runs after GetArguments, and both run before any error is
            // checked.
            ExpressionWithArguments.DocumentRuleSet.ConvertOperators2Functions();
            // Check for unclosed sequences
            if (ExpressionWithArguments.DocumentRuleSet.Errors.Count == 0)
            {
                foreach (StackEntry Item in ExpressionWithArguments.DocumentRuleSet.Stack)
                {
                    // Each entry left on Stack is reported with Start + 1 as its position and a
                    // snippet taken by Mid from Start + 2 for 100 characters, followed by "...".
                    // The string parameter named Expression hides the Expression type, so Mid is
                    // called through its full name.
                    ExpressionWithArguments.DocumentRuleSet.Messages.Add(new ErrorUnclosedSequence("bracket", Item.StartTag, Item.Argument.Start + 1, Calrivex.Lib.Expressions.Expression.Mid(Expression, Item.Argument.Start + 2, 100) + "...", Item.Argument));
                }
            }
            // CheckRules runs only when no errors exist yet. The first error, whichever stage
            // raised it, is thrown as a plain Exception carrying its message.
            if (ExpressionWithArguments.DocumentRuleSet.Errors.Count == 0)
                ExpressionWithArguments.CheckRules();
            if (ExpressionWithArguments.DocumentRuleSet.Errors.Count > 0)
                throw new Exception(ExpressionWithArguments.DocumentRuleSet.Errors[0].Message);
            // The method returns the first top-level parsed expression whose exact runtime type
            // matches an entry in the first rule, so subclasses do not match. For
            // MemberExpression, the empty WordExpression in the rule means a parsed WordExpression
            // also qualifies. With no match, the result is null.
            foreach (Expression ParsedExpression in ExpressionWithArguments.Arguments)
            {
                foreach (Expression RuleExpression in ExpressionWithArguments.Rules[0])
                {
                    if (ParsedExpression.GetType() == RuleExpression.GetType())
                        return ParsedExpression;
                }
            }
            return null;
        }
    }
}
