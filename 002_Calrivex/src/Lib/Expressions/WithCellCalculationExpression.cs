/*
 * Parser nodes for the pieces of an MDX-style statement: cell calculations, property lists, SELECT
 * axes, FROM, WHERE, cell and dimension properties, CASE, DRILLTHROUGH, USE LIBRARY, AS aliases
 * and CREATE/CUBE. Each constructor builds an ordered list of Rule objects, each holding the
 * candidate expressions allowed at that position. OnRuleOk overrides receive the expression that
 * satisfied a rule together with that rule's position in Rules, and keep it in a field, so
 * reordering the Rules.Add calls silently changes what each field holds. OnArgument overrides
 * route each incoming token in one of three ways: they add it here, wrap it in a new child that
 * becomes CurrentArgument, or hand CurrentArgument back to ParentExpression so the enclosing node
 * continues. SelectExpression also checks its axes after the base rule check.
 */
namespace Calrivex.Lib.Expressions {
    /// <summary>
    /// Defines the CELL CALCULATION structure.
    /// </summary>
    public class WithCellCalculationExpression : WithBaseExpression {
        /// <summary>
        /// Holds the identifier matched by rule 2, "Cell Calculation Identifier".
        /// </summary>
        private Expression mvarNameExpression;
        /// <summary>
        /// Holds the rule 4 match, "Set Expression", which the SetExpression property exposes.
        /// </summary>
        private Expression mvarFormulaNameExpression;
        /// <summary>
        /// Holds the rule 6 match, "Calculation Formula".
        /// </summary>
        private Expression mvarFormulaExpression;
        /// <summary>
        /// Starts as an empty property list, so CellCalculationPropertiesExpression is not null
        /// when no properties follow. Rule 7 replaces it.
        /// </summary>
        private WithPropertiesExpression mvarCellPropertiesExpresion = new WithPropertiesExpression();

        /// <summary>
        /// The parameterless form and the DocumentRuleSet form differ only in what reaches the base
        /// constructor. Both build the same rules.
        /// </summary>
        public WithCellCalculationExpression() {
            m_InitRules();
        }

        public WithCellCalculationExpression(DocumentRuleSet DocumentRuleSet) : base(DocumentRuleSet) {
            m_InitRules();
        }

        /// <summary>
        /// The Rules.Add order sets the indices OnRuleOk switches on: 0 "cell", 1 "calculation", 2
        /// identifier, 3 "for", 4 set, 5 "as", 6 formula, 7 properties. Inserting a rule anywhere
        /// shifts every later index.
        /// </summary>
        private void m_InitRules() {
            Rule parseRule;
            parseRule = new Rule("Cell Calculation Keyword");
            parseRule.Add(new KeywordExpression("cell"));
            Rules.Add(parseRule);
            parseRule = new Rule("Cell Calculation Keyword");
            parseRule.Add(new KeywordExpression("calculation"));
            Rules.Add(parseRule);
            parseRule = new Rule("Cell Calculation Identifier");
            parseRule.Add(new WordExpression());
            Rules.Add(parseRule);
            parseRule = new Rule("For Keyword");
            parseRule.Add(new KeywordArgumentsExpression("for"));
            Rules.Add(parseRule);
            // The set may be a plain word, a function or a parameter.
            parseRule = new Rule("Set Expression");
            parseRule.Add(new WordExpression());
            parseRule.Add(new FunctionExpression());
            parseRule.Add(new ParameterExpression());
            Rules.Add(parseRule);
            parseRule = new Rule("As Keyword");
            parseRule.Add(new KeywordArgumentsExpression("as"));
            Rules.Add(parseRule);
            // The formula alternatives go from a plain word to nested forms. AsExpression(true)
            // adds no rules of its own; its constructor builds rules only when given false.
            parseRule = new Rule("Calculation Formula");
            parseRule.Add(new WordExpression());
            parseRule.Add(new QuotedFunctionExpression(true));
            parseRule.Add(new MemberExpression(true));
            parseRule.Add(new FunctionExpression(true));
            parseRule.Add(new AsExpression(true));
            parseRule.Add(new ParameterExpression());
            Rules.Add(parseRule);
            // The trailing property list is the only rule that yields a WithPropertiesExpression,
            // which is why OnRuleOk can cast its match.
            parseRule = new Rule("Calculation Properties", true, -1, false);
            parseRule.Add(new WithPropertiesExpression());
            Rules.Add(parseRule);
        }

        /// <summary>
        /// Only the identifier, set, formula and properties matches are kept. Keyword rules 0, 1, 3
        /// and 5 fall through. The base result is always returned, so the base still sees every
        /// match.
        /// </summary>
        public override bool OnRuleOk(int RuleIndex, Expression Expression) {
            switch (RuleIndex) {
                case 2:
                    mvarNameExpression = Expression;
                    break;
                case 4:
                    mvarFormulaNameExpression = Expression;
                    break;
                case 6:
                    mvarFormulaExpression = Expression;
                    break;
                case 7:
                    // This cast relies on rule 7 holding WithPropertiesExpression as its only
                    // candidate.
                    mvarCellPropertiesExpresion = (WithPropertiesExpression)Expression;
                    break;
            }
            return base.OnRuleOk(RuleIndex, Expression);
        }

        /// <summary>
        /// Builds a new MemberNameExpression on every read. If rule 2 never matched, it wraps a
        /// null field.
        /// </summary>
        public MemberNameExpression Name {
            get {
                return (new MemberNameExpression(mvarNameExpression));
            }
        }

        public Expression NameExpression {
            get {
                return (mvarNameExpression);
            }
        }

        /// <summary>
        /// Despite its name, this returns the rule 4 match held in mvarFormulaNameExpression.
        /// </summary>
        public Expression SetExpression {
            get {
                return (mvarFormulaNameExpression);
            }
        }

        public Expression FormulaExpression {
            get {
                return (mvarFormulaExpression);
            }
        }

        public WithPropertiesExpression CellCalculationPropertiesExpression {
            get {
                return (mvarCellPropertiesExpresion);
            }
        }

        /// <summary>
        /// Tokens are routed by type. A WithBaseExpression means another WITH clause begins, so
        /// control returns to the parent, or stays in the base handling when there is no parent. A
        /// delimiter opens a property list. An "as" keyword may wrap earlier formula tokens into an
        /// alias.
        /// </summary>
        public override void OnArgument(Expression Argument) {
            if (Argument is WithBaseExpression) {
                // CurrentArgument is moved to the parent before the hand-off, so tokens after the
                // new clause no longer reach this calculation.
                CurrentArgument = ParentExpression;
                if (ParentExpression != null) ParentExpression.OnArgument(Argument); else base.OnArgument(Argument);
            } else if (Argument is DelimiterExpression) {
                // The delimiter itself is the first thing the new property list receives. Making
                // the list current sends the following name=value tokens into it rather than into
                // this node.
                WithPropertiesExpression propertiesExpression = new WithPropertiesExpression();
                Arguments.Add(propertiesExpression);
                propertiesExpression.OnArgument(Argument);
                CurrentArgument = propertiesExpression;
            } else if (Argument is KeywordArgumentsExpression) {
                AsExpression newAsExpression = null;
                // The comparison lowercases the value, so "AS" and "As" also take this branch.
                if (Argument.Value.ToLower() == "as") {
                    Expression aExpression;
                    // Each argument after an earlier "as" keyword is fed into a fresh
                    // AsExpression. Each later "as" replaces it, so only the tokens after the last
                    // prior "as" survive. Example: with [..., as, F] already stored and a new "as"
                    // arriving, the AsExpression receives F.
                    foreach (Expression aExpression_loopVariable in Arguments) {
                        aExpression = aExpression_loopVariable;
                        if (newAsExpression != null) newAsExpression.OnArgument(aExpression);
                        if (aExpression is KeywordArgumentsExpression && aExpression.Value.ToLower() == "as") newAsExpression = new AsExpression(false);
                    }
                    // When no "as" appears among the existing arguments, the incoming "as" is
                    // treated as an ordinary token.
                    if (newAsExpression == null) {
                        base.OnArgument(Argument);
                    } else {
                        // Each expression that the AsExpression now lists among its Arguments is
                        // removed from this list, so it is not held twice. The earlier "as"
                        // keyword itself stays here.
                        foreach (Expression aExpression_loopVariable in newAsExpression.Arguments) {
                            aExpression = aExpression_loopVariable;
                            Arguments.Remove(aExpression);
                        }
                        // The incoming "as" goes into the alias after the moved tokens. The alias
                        // is then appended and made current, so the following name token reaches
                        // it.
                        newAsExpression.OnArgument(Argument);
                        Arguments.Add(newAsExpression);
                        CurrentArgument = newAsExpression;
                    }
                } else base.OnArgument(Argument);
            } else base.OnArgument(Argument);
        }
    }
    /// <summary>
    /// Defines a sequence of Parameter=Value pairs.
    /// </summary>
    public class WithPropertiesExpression : KeywordArgumentsExpression {
        /// <summary>
        /// Builds three rules in order: 0 an optional leading comma, 1 one property declaration
        /// parsed as a VirtualFunctionExpression, 2 a comma after it.
        /// </summary>
        public WithPropertiesExpression() {
            // Propert= expected after a comma
            Rule properyAssignmentRule = new Rule(",", false, 1, true);
            properyAssignmentRule.Add(new DelimiterExpression(","));
            Rules.Add(properyAssignmentRule);
            properyAssignmentRule = new Rule("Property Declaration", true, 2);
            properyAssignmentRule.Add(new VirtualFunctionExpression(true));
            Rules.Add(properyAssignmentRule);
            // Comma expected after Property
            properyAssignmentRule = new Rule(",", true, 1, true);
            properyAssignmentRule.Add(new DelimiterExpression(","));
            Rules.Add(properyAssignmentRule);
        }

        /// <summary>
        /// Builds a new GList from this node and the VirtualFunctionExpression type on every read,
        /// so it reflects the arguments as they are at that moment.
        /// </summary>
        public GList Properties {
            get {
                return (new GList(this, typeof(VirtualFunctionExpression)));
            }
        }

        /// <summary>
        /// Adds nothing to the base handling. All routing comes from KeywordArgumentsExpression.
        /// </summary>
        public override void OnArgument(Expression Argument) {
            base.OnArgument(Argument);
        }

    }
    /// <summary>
    /// Defines the statement structure for specifying axes and their tuples.
    /// </summary>
    public class SelectExpression : KeywordArgumentsExpression {
        /// <summary>
        /// The rules are 0 the "select" keyword, 1 one axis, 2 a comma. Splitting at commas into
        /// sibling axes happens in AxisExpression.OnArgument, which appends to this node's
        /// Arguments.
        /// </summary>
        public SelectExpression() {
            // Keyword
            Rule parseRule = new Rule("Select keyword", false, -1, false);
            parseRule.Add(new KeywordExpression("select"));
            Rules.Add(parseRule);
            // Axis expression
            parseRule = new Rule("Axis expression", true, -1, false);
            parseRule.Add(new AxisExpression());
            Rules.Add(parseRule);
            // ,
            parseRule = new Rule(",", true, 1, true);
            parseRule.Add(new DelimiterExpression(","));
            Rules.Add(parseRule);
        }

        /// <summary>
        /// Runs the base rule check first, and the axis checks only when that passes. ExistingAxes
        /// is indexed by axis number: slot n holds the first axis that claimed number n. Every axis
        /// with an invalid name and every duplicate adds its own message, because the loop does not
        /// stop on an error.
        /// </summary>
        public override bool CheckRules() {
            bool functionResult;
            System.Collections.Generic.List<AxisExpression> ExistingAxes = new System.Collections.Generic.List<AxisExpression>();

            functionResult = base.CheckRules();
            if (functionResult) {
                AxesExpressions axesExpressions = new AxesExpressions(this);
                AxisExpression axisExpression;
                foreach (Expression aExpression in axesExpressions) {
                    axisExpression = (AxisExpression)aExpression;
                    // GetAxisIndex returns -1 for anything outside
                    // columns/rows/pages/sections/chapters, axis(n) or a plain number from 0 to
                    // 99.
                    if (axisExpression.AxisIndex == -1) {
                        DocumentRuleSet.Messages.Add(new ErrorInvalidExpression("Axis Name", axisExpression.Start, "", axisExpression));
                        functionResult = false;
                    } else {
                        // Pads the list with nulls up to this axis's slot, so the index below is
                        // always in range. Example: axes ON 0 then ON 2 grow the list to [A0] and
                        // then [A0, null, A2].
                        ResizeList(ExistingAxes, axisExpression.AxisIndex + 1);
                        // A second axis mapping to a taken slot, such as ON columns and ON 0 in
                        // one query, is reported as a duplicate. The first axis keeps the slot.
                        if (ExistingAxes[axisExpression.AxisIndex] == null)
                            ExistingAxes[axisExpression.AxisIndex] = axisExpression;
                        else {
                            functionResult = false;
                            DocumentRuleSet.Messages.Add(new ErrorInvalidExpression("Duplicate Axis Name", axisExpression.Start, "", axisExpression));
                        }
                    }
                }
                // Gaps are checked only when every axis was valid and unique. The last slot is
                // always filled by the axis that grew the list, so the loop stops one short of it
                // and the inner while always reaches a non-null slot.
                if (functionResult) {
                    for (int index = 0; index < (ExistingAxes.Count - 1); index++) {
                        axisExpression = ExistingAxes[index];
                        // Only the first gap is reported, naming the axis after it. Example: [A0,
                        // null, A2] stops at index 1, advances to 2, reports Pages, then breaks.
                        if (axisExpression == null) {
                            while (ExistingAxes[index] == null) index++;
                            functionResult = false;
                            DocumentRuleSet.Messages.Add(new ErrorAxisGap(ExistingAxes[index].AxisName, ExistingAxes[index].Start, "", ExistingAxes[index]));
                            break;
                        }
                    }
                }
            }
            return (functionResult);
        }

        /// <summary>
        /// Grows the list with null entries and never shrinks it.
        /// </summary>
        private void ResizeList(System.Collections.Generic.List<AxisExpression> List, int Size) {
            if (List.Count < Size) {
                List.AddRange(new AxisExpression[Size - List.Count]);
            }
        }
        /// <summary>
        /// Pads with nulls as ResizeList does, then stores the item at Index, overwriting any entry
        /// already there.
        /// </summary>
        private void ListAddAtIndex(System.Collections.Generic.List<AxisExpression> List, int Index, AxisExpression Item) {
            if (List.Count < Index + 1)
                List.AddRange(new AxisExpression[Index + 1 - List.Count]);
            List[Index] = Item;
        }
        /// <summary>
        /// Returns a new view over this node's axis arguments on each read.
        /// </summary>
        public AxesExpressions Axes {
            get {
                return (new AxesExpressions(this));
            }
        }
    }
    /// <summary>
    /// Define the list structure for a series of axes expressions.
    /// </summary>
    public class AxesExpressions : GList {
        /// <summary>
        /// A typed list view over the AxisExpression arguments of a SelectExpression. The indexer
        /// and Remove depend on the parent being that SelectExpression.
        /// </summary>
        public AxesExpressions(SelectExpression SelectExpression) : base(SelectExpression, typeof(AxisExpression)) {
        }

        public SelectExpression SelectExpression {
            get {
                return ((SelectExpression)Parent);
            }
        }

        /// <summary>
        /// Hides the base indexer so callers get AxisExpression without casting. A non-axis element
        /// would make the cast throw.
        /// </summary>
        new public AxisExpression this[int Index] {
            get {
                return ((AxisExpression)base[Index]);
            }
        }

        /// <summary>
        /// Removes an axis from the select's Arguments together with one adjacent comma, so the
        /// remaining axes stay comma-separated. With a single axis only the axis itself is removed.
        /// </summary>
        public void Remove(Expression Item) {
            SelectExpression selExpression = SelectExpression;
            if (Count > 1) {
                int index;
                Expression removeArg;
                int firstInt;
                int lastInt;
                int step;
                // For the first axis, the comma after it goes. For any other axis, the comma
                // before it goes. AxisExpression.OnArgument places each comma immediately before
                // the axis it creates.
                if (IndexOf(Item) == 0) {
                    index = selExpression.Arguments.IndexOf(Item) + 1;
                    firstInt = index;
                    lastInt = (selExpression.Arguments.Count - 1);
                    step = 1;
                } else {
                    index = selExpression.Arguments.IndexOf(Item) - 1;
                    firstInt = (selExpression.Arguments.Count - 1);
                    lastInt = index;
                    step = -1;
                }
                // The removal slot stays fixed, because each RemoveAt shifts the next element into
                // it. The loop stops as soon as a delimiter is removed. Example: from [..., A0,
                // ',', A1, ',', A2], removing A1 drops the comma before it, then A1, leaving [...,
                // A0, ',', A2].
                for (int count = firstInt; step > 0 ? count <= lastInt : count >= lastInt; count += step) {
                    removeArg = selExpression.Arguments[index];
                    selExpression.Arguments.RemoveAt(index);
                    if (removeArg is DelimiterExpression) {
                        break;
                    }
                }
            }
            selExpression.Arguments.Remove(Item);
        }
    }
    /// <summary>
    /// Defines the statement structure for an axis statement.
    /// </summary>
    public class AxisExpression : KeywordArgumentsExpression {
        /// <summary>
        /// Set by rule 0 only when NON EMPTY appears, which is what IsNonEmpty tests.
        /// </summary>
        private KeywordArgumentsExpression mvarNonEmptyExpression;
        private Expression mvarAxisExpression;
        /// <summary>
        /// Starts as an empty list, so DimensionProperties is never null before rule 2 matches.
        /// </summary>
        private DimensionPropertiesExpression mvarDimensionProperties = new DimensionPropertiesExpression();
        /// <summary>
        /// Holds the rule 4 match, from which AxisIndex and AxisName are computed.
        /// </summary>
        private Expression mvarAxisName;

        /// <summary>
        /// The Rules.Add order gives the indices used by OnRuleOk: 0 non empty, 1 axis expression,
        /// 2 dimension properties, 3 "on", 4 axis name.
        /// </summary>
        public AxisExpression() {
            // [Optional] Non Empty
            Rule parseRule = new Rule("Non Empty", true, -1, true);
            parseRule.Add(new KeywordArgumentsExpression("non empty"));
            Rules.Add(parseRule);
            // Function, tuple, property, cube, ID
            parseRule = new Rule("Axis expression", false, -1, true);
            parseRule.Add(new FunctionExpression(true));
            parseRule.Add(new SetFunctionExpression(true));
            parseRule.Add(new VirtualFunctionExpression(true));
            parseRule.Add(new MemberExpression(true));
            parseRule.Add(new WordExpression());
            parseRule.Add(new CaseExpression(true));
            parseRule.Add(new AsExpression(true));
            parseRule.Add(new ParameterExpression());
            Rules.Add(parseRule);
            // [Optional] dimension properties
            parseRule = new Rule("Dimension Properties", true, -1, true);
            parseRule.Add(new DimensionPropertiesExpression());
            Rules.Add(parseRule);
            // On
            parseRule = new Rule("On", false, -1, true);
            parseRule.Add(new KeywordArgumentsExpression("on"));
            Rules.Add(parseRule);
            // Columns, rows, axis($INT), value in '0,99'
            parseRule = new Rule("Axis Name", false, -1, false);
            parseRule.Add(new FunctionExpression(true));
            parseRule.Add(new KeywordArgumentsExpression("columns"));
            parseRule.Add(new KeywordArgumentsExpression("rows"));
            parseRule.Add(new KeywordArgumentsExpression("paragraphs"));
            parseRule.Add(new KeywordArgumentsExpression("sections"));
            parseRule.Add(new KeywordArgumentsExpression("pages"));
            parseRule.Add(new KeywordArgumentsExpression("chapters"));
            // Adds one WordExpression for each text "0" through "99", the same 0–99 range that
            // GetAxisIndex accepts for numeric axis names.
            for (int count = 0; count <= 99; count++) parseRule.Add(new WordExpression(System.Convert.ToString(count)));
            Rules.Add(parseRule);
        }

        /// <summary>
        /// A comma ends this axis. The comma and a fresh AxisExpression are appended to the parent
        /// select as siblings, and the new axis becomes current, so the following tokens build the
        /// next axis.
        /// </summary>
        public override void OnArgument(Expression Argument) {
            if (Argument is DelimiterExpression) {
                AxisExpression newAxis = new AxisExpression();
                ParentExpression.Arguments.Add(Argument);
                ParentExpression.Arguments.Add(newAxis);
                CurrentArgument = newAxis;
            } else if (Argument is DimensionPropertiesExpression) {
                // This is added to whatever is current, which may be a nested node rather than
                // this axis, and then becomes current itself.
                CurrentArgument.Arguments.Add(Argument);
                CurrentArgument = (DimensionPropertiesExpression)Argument;
            } else if (Argument.Value.ToLower() == "properties") {
                DimensionPropertiesExpression newProperties = new DimensionPropertiesExpression();
                Arguments.Add(newProperties);
                newProperties.Arguments.Add(Argument);
                CurrentArgument = newProperties;
            } else Arguments.Add(Argument);
        }
        /// <summary>
        /// Every match also goes through base.OnRuleOk, whose result is returned.
        /// </summary>
        public override bool OnRuleOk(int RuleIndex, Expression Expression) {
            MDXDocumentExpression mDXDocumentExpression;
            switch (RuleIndex) {
                case 0:
                    // NON EMPTY inside a subselect adds an error message, but the keyword is still
                    // recorded below.
                    mDXDocumentExpression = (MDXDocumentExpression)FindDocument();
                    if (mDXDocumentExpression != null) {
                        if (mDXDocumentExpression.IsSubselect) DocumentRuleSet.Messages.Add(new ErrorInvalidExpression(Expression.Value, "Axis Expression", Expression.Start, "select", Expression));
                    }
                    mvarNonEmptyExpression = (KeywordArgumentsExpression)Expression;
                    break;
                case 1:
                    mvarAxisExpression = Expression;
                    break;
                case 2:
                    mvarDimensionProperties = (DimensionPropertiesExpression)Expression;
                    break;
                case 3:
                    // 'On' Keyword - don't care
                    break;
                case 4:
                    mvarAxisName = Expression;
                    break;
            }
            return (base.OnRuleOk(RuleIndex, Expression));
        }

        public bool IsNonEmpty {
            get {
                return (mvarNonEmptyExpression != null);
            }
        }

        public KeywordArgumentsExpression NonEmptyExpression {
            get {
                return (mvarNonEmptyExpression);
            }
        }

        public Expression Axis {
            get {
                return (mvarAxisExpression);
            }
        }

        public Expression AxisNameExpression {
            get {
                return (mvarAxisName);
            }
        }

        public string AxisName {
            get {
                // Maps the index back to a display name in the same order GetAxisIndex uses. Other
                // values, including -1, fall to the default, giving for example "Axis7" or
                // "Axis-1".
                int axisIndex = GetAxisIndex(mvarAxisName);
                switch (axisIndex) {
                    case 0:
                        return ("Columns");
                    case 1:
                        return ("Rows");
                    case 2:
                        return ("Pages");
                    case 3:
                        return ("Sections");
                    case 4:
                        return ("Chapters");
                    default:
                        return ("Axis" + System.Convert.ToString(axisIndex));
                }
            }
        }

        /// <summary>
        /// Returns the first FunctionExpression found before the "on" keyword. When there is none,
        /// it wraps the last word or member seen before "on", or a new empty word, in a new
        /// FunctionExpression between "(" and ")" brackets. The wrapper is built on each read and
        /// is not stored in Arguments.
        /// </summary>
        public FunctionExpression FirstFunction {
            get {
                // Axis should contain a tuple, a function, a property or a cube
                Expression anExpression = null;
                FunctionExpression FunctionExpression;
                WordExpression crossJoin;

                foreach (Expression argument in Arguments) {
                    if (argument is FunctionExpression) return ((FunctionExpression)argument);
                    if (argument is WordExpression) anExpression = argument;
                    else if (argument is MemberExpression) anExpression = argument;
                    if ((argument is KeywordExpression || argument is KeywordArgumentsExpression) && argument.Value.ToLower() == "on") {
                        // Reached the end of the axis expression
                        break;
                    }
                }
                if (anExpression == null) anExpression = new WordExpression();
                crossJoin = new WordExpression("crossjoin");
                FunctionExpression = new FunctionExpression();
                FunctionExpression.Arguments.Add(new BracketExpression("("));
                // The original parent is saved and restored around the Add, so the wrapped
                // expression still points at this axis whatever the Add does to ParentExpression.
                ExpressionWithArguments parentarg = anExpression.ParentExpression;
                FunctionExpression.Arguments.Add(anExpression);
                anExpression.ParentExpression = parentarg;
                FunctionExpression.Arguments.Add(new BracketExpression(")"));
                return (FunctionExpression);
            }
        }

        public int AxisIndex {
            get {
                return (GetAxisIndex(mvarAxisName));
            }
        }

        /// <summary>
        /// Returns 0–4 for columns, rows, pages, sections and chapters, the number for axis(n) or a
        /// plain number in 0–99, and -1 otherwise. Examples: "Rows" gives 1, "axis(3)" gives 3,
        /// "100" gives -1. Names are compared in lowercase.
        /// </summary>
        public static int GetAxisIndex(Expression AxisName) {
            if (AxisName == null) return (-1);
            try {
                int functionResult;
                if (AxisName is FunctionExpression) {
                    if (((FunctionExpression)AxisName).FunctionName.ToLower() == "axis") {
                        // Only the first function argument is read. Any exception, such as a
                        // missing argument or Convert.ToInt32 failing on the text, is caught below
                        // and yields -1.
                        Expression aaxisName = ((FunctionExpression)AxisName).FunctionArguments[0];
                            if (IsNumeric(aaxisName.Value)) {
                                if (System.Convert.ToInt32(aaxisName.Value) < 0 || System.Convert.ToInt32(aaxisName.Value) > 99) functionResult = -1; else
                                functionResult = System.Convert.ToInt32(aaxisName.Value);
                            } else {
                                functionResult = -1;
                            }
                    } else {
                        functionResult = -1;
                    }
                } else {
                    if (IsNumeric(AxisName.Value)) {
                        if (System.Convert.ToInt32(AxisName.Value) < 0 || System.Convert.ToInt32(AxisName.Value) > 99) functionResult = -1; else 
                            functionResult = System.Convert.ToInt32(AxisName.Value);
                    } else {
                        string switchVAR1 = AxisName.Value.ToLower();
                        switch (switchVAR1) {
                            case "columns":
                                functionResult = 0;
                                break;
                            case "rows":
                                functionResult = 1;
                                break;
                            case "pages":
                                functionResult = 2;
                                break;
                            case "sections":
                                functionResult = 3;
                                break;
                            case "chapters":
                                functionResult = 4;
                                break;
                            default:
                                functionResult = -1;
                                break;
                        }
                    }
                }
                return (functionResult);
            } catch {
                return (-1);
            }

        }

        public DimensionPropertiesExpression DimensionProperties {
            get {
                return (mvarDimensionProperties);
            }
        }
    }
    /// <summary>
    /// A DIMENSION PROPERTIES list in an axis. The rules are 0 "dimension", 1 "properties" in any
    /// of three expression forms, 2 one property, 3 a comma.
    /// </summary>
    public class DimensionPropertiesExpression : KeywordArgumentsExpression {
        public DimensionPropertiesExpression() {
            // Keyword DIMENSION
            Rule parseRule = new Rule("Dimension Properties Keyword", true, 1, true);
            parseRule.Add(new KeywordExpression("dimension"));
            Rules.Add(parseRule);
            // Keyword PROPERTIES
            parseRule = new Rule("Dimension Properties Keyword", true, 2, true);
            parseRule.Add(new WordExpression("properties"));
            parseRule.Add(new KeywordExpression("properties"));
            parseRule.Add(new KeywordArgumentsExpression("properties"));
            Rules.Add(parseRule);
            // Comma expected after property
            parseRule = new Rule("Dimension Property", true, -1, false);
            parseRule.Add(new MemberExpression());
            parseRule.Add(new WordExpression());
            parseRule.Add(new KeywordExpression());
            parseRule.Add(new KeywordArgumentsExpression());
            Rules.Add(parseRule);
            // ","
            parseRule = new Rule(",", true, 2, true);
            parseRule.Add(new DelimiterExpression(","));
            Rules.Add(parseRule);
        }

        /// <summary>
        /// Selects by MemberExpression type, so properties given as plain words are not listed
        /// here.
        /// </summary>
        public GList Properties {
            get {
                return (new GList(this, typeof(MemberExpression)));
            }
        }

        /// <summary>
        /// An "on" token ends the property list. Control and the token go back to the parent axis,
        /// which then parses the ON clause.
        /// </summary>
        public override void OnArgument(Expression Argument) {
            if (Argument.Value.ToLower() == "on") {
                CurrentArgument = ParentExpression;
                ParentExpression.OnArgument(Argument);
            } else base.OnArgument(Argument);
        }
    }
    /// <summary>
    /// Defines the statement structure for restricting the cube over
    /// which a query runs.
    /// </summary>
    public class FromExpression : KeywordArgumentsExpression {
        /// <summary>
        /// Holds the rule 1 match: the cube name, subcube function or parameter.
        /// </summary>
        private Expression mvarContextExpression;

        public FromExpression() {
            Rule parseRule;
            parseRule = new Rule("From keyword", false, -1, true);
            parseRule.Add(new KeywordExpression("from"));
            Rules.Add(parseRule);
            parseRule = new Rule("Cube/Subcube");
            parseRule.Add(new WordExpression());
            parseRule.Add(new FunctionExpression());
            parseRule.Add(new ParameterExpression());
            Rules.Add(parseRule);
        }

        /// <summary>
        /// Unlike most overrides here, this returns true directly without calling base.OnRuleOk.
        /// </summary>
        public override bool OnRuleOk(int RuleIndex, Expression Expression) {
            if (RuleIndex == 1) mvarContextExpression = Expression;
            return true;
        }
        public Expression ContextExpression {
            get {
                return (mvarContextExpression);
            }
        }
        /// <summary>
        /// A nested document, or a word "properties", ends the FROM clause. Control and the token
        /// are handed back to the parent so it can continue with them.
        /// </summary>
        public override void OnArgument(Expression Argument) {
            if (Argument is MDXDocumentExpression) {
                CurrentArgument = ParentExpression;
                ParentExpression.OnArgument(Argument);
            } else {
                if (Argument is WordExpression) {
                    if (Argument.Value.ToLower() == "properties") {
                        CurrentArgument = ParentExpression;
                        ParentExpression.OnArgument(Argument);
                    } else base.OnArgument(Argument);
                } else {
                    base.OnArgument(Argument);
                }
            }
        }
    }
    /// <summary>
    /// Defines the structure of a slicer axis.
    /// </summary>
    public class WhereExpression : KeywordArgumentsExpression {
        /// <summary>
        /// Starts as a bare Expression, so SlicerSpecification is not null when no WHERE body was
        /// matched.
        /// </summary>
        private Expression mvarSlicerSpecification = new Expression();

        public WhereExpression() {
            Rule parseRule = new Rule("Where keyword", true, 1, true);
            parseRule.Add(new KeywordExpression("where"));
            Rules.Add(parseRule);
            parseRule = new Rule("Where expression", true, -1, false);
            parseRule.Add(new WordExpression());
            parseRule.Add(new MemberExpression());
            parseRule.Add(new FunctionExpression());
            parseRule.Add(new VirtualFunctionExpression(true));
            parseRule.Add(new CaseExpression(true));
            parseRule.Add(new ParameterExpression());
            Rules.Add(parseRule);
        }
        /// <summary>
        /// As in FromExpression, this records only rule 1 and returns true without calling
        /// base.OnRuleOk.
        /// </summary>
        public override bool OnRuleOk(int RuleIndex, Expression Expression) {
            if (RuleIndex == 1) mvarSlicerSpecification = Expression;
            return true;
        }

        public Expression SlicerSpecification {
            get {
                return (mvarSlicerSpecification);
            }
        }

        /// <summary>
        /// Works like AxisExpression.FirstFunction, but compares "on" without lowercasing and
        /// builds the bracketed wrapper with a collection initializer, leaving the wrapped
        /// expression's parent unrestored.
        /// </summary>
        public FunctionExpression FirstFunction {
            get {
                // Where should contain a tuple, a function, a property or a cube
                Expression anExpression = null;
                WordExpression aggregate;

                foreach (Expression argument in Arguments) {
                    if (argument is FunctionExpression) return ((FunctionExpression)argument);
                    if (argument is WordExpression) anExpression = argument;
                    else if (argument is MemberExpression) anExpression = argument;
                    if ((argument is KeywordExpression || argument is KeywordArgumentsExpression) && argument.Value == "on") {
                        // Reached the end of the axis expression
                        break;
                    }
                }
                if (anExpression == null) anExpression = new WordExpression();
                aggregate = new WordExpression("crossjoin");
                return (new FunctionExpression { Arguments = { new BracketExpression("("), anExpression, new BracketExpression(")") } });
            }
        }

        /// <summary>
        /// A "properties" word ends the slicer. Control and the token return to the parent so a
        /// following property clause is parsed there.
        /// </summary>
        public override void OnArgument(Expression Argument) {
            if (Argument is WordExpression) {
                if (Argument.Value.ToLower() == "properties") {
                    CurrentArgument = ParentExpression;
                    ParentExpression.OnArgument(Argument);
                } else base.OnArgument(Argument);
            } else base.OnArgument(Argument);
        }
    }
    /// <summary>
    /// Defines the structure for modifying cell properties.
    /// </summary>
    public class CellPropertiesExpression : KeywordArgumentsExpression {
        /// <summary>
        /// The rules are 0 "cell", 1 "properties" in keyword or keyword-argument form, 2 one
        /// property (word or parameter), 3 a comma.
        /// </summary>
        public CellPropertiesExpression() {
            // Keyword CELL
            Rule parseRule = new Rule("Cell Properties Keyword", true, 1, true);
            parseRule.Add(new KeywordExpression("cell"));
            Rules.Add(parseRule);
            // Keyword PROPERTIES
            parseRule = new Rule("Cell Properties Keyword", true, 2, true);
            parseRule.Add(new KeywordExpression("properties"));
            parseRule.Add(new KeywordArgumentsExpression("properties"));
            Rules.Add(parseRule);
            // Comma expected after property
            parseRule = new Rule("Cell Property", true, -1, false);
            parseRule.Add(new WordExpression());
            parseRule.Add(new ParameterExpression());
            Rules.Add(parseRule);
            parseRule = new Rule(",", true, 2, true);
            parseRule.Add(new DelimiterExpression(","));
            Rules.Add(parseRule);
        }

        /// <summary>
        /// Lists only WordExpression arguments, so parameter properties are left out.
        /// </summary>
        public GList Properties {
            get {
                return (new GList(this, typeof(WordExpression)));
            }
        }
        /// <summary>
        /// As in DimensionPropertiesExpression, an "on" token closes the list and is re-sent to the
        /// parent.
        /// </summary>
        public override void OnArgument(Expression Argument) {
            if (Argument.Value.ToLower() == "on") {
                CurrentArgument = ParentExpression;
                ParentExpression.OnArgument(Argument);
            } else base.OnArgument(Argument);
        }
    }
    /// <summary>
    /// Defines the structure of a CASE expression.
    /// </summary>
    public class CaseExpression : KeywordArgumentsExpression {
        /// <summary>
        /// The rules are 0 "case", 1 "when", 2 condition, 3 "then", 4 result, 5 repeated "when", 6
        /// "else", 7 "end".
        /// </summary>
        public CaseExpression() {
            // Case
            Rule parseRule = new Rule("Case keyword");
            parseRule.Add(new KeywordExpression("case"));
            Rules.Add(parseRule);
            // When
            parseRule = new Rule("When keyword");
            parseRule.Add(new KeywordArgumentsExpression("when"));
            Rules.Add(parseRule);
            // Logical Expression
            parseRule = new Rule("Logical expression");
            parseRule.Add(new FunctionExpression(true));
            parseRule.Add(new VirtualFunctionExpression(true));
            Rules.Add(parseRule);
            // Then
            parseRule = new Rule("Then keyword");
            parseRule.Add(new KeywordArgumentsExpression("then"));
            Rules.Add(parseRule);
            // Result Expression
            parseRule = new Rule("Result Expression");
            parseRule.Add(new WordExpression());
            parseRule.Add(new MemberExpression(true));
            parseRule.Add(new QuotedExpression());
            parseRule.Add(new SetFunctionExpression(true));
            parseRule.Add(new FunctionExpression(true));
            parseRule.Add(new CaseExpression(true));
            parseRule.Add(new VirtualFunctionExpression(true));
            Rules.Add(parseRule);
            // [Optional] Repeat WHEN
            parseRule = new Rule("When keyword", true, 2, true);
            parseRule.Add(new KeywordArgumentsExpression("when"));
            Rules.Add(parseRule);
            // Else
            parseRule = new Rule("Else keyword", true, 4, true);
            parseRule.Add(new KeywordArgumentsExpression("else"));
            Rules.Add(parseRule);
            // End Keyword
            parseRule = new Rule("End keyword");
            parseRule.Add(new KeywordArgumentsExpression("end"));
            Rules.Add(parseRule);
        }
        /// <summary>
        /// Builds no rules. This is the form used as a candidate inside other rules.
        /// </summary>
        public CaseExpression(bool DeclarationOnly) { }
        /// <summary>
        /// "end" is kept inside this CASE before control returns to the parent, so a nested CASE
        /// closes only itself and the outer one keeps parsing.
        /// </summary>
        public override void OnArgument(Expression Argument) {
            if (Argument is KeywordArgumentsExpression) {
                if (Argument.Value.ToLower() == "end") {
                    Arguments.Add(Argument);
                    CurrentArgument = ParentExpression;
                } else base.OnArgument(Argument);
            } else base.OnArgument(Argument);
        }
    }
    /// <summary>
    /// Defines the structure of a DRILLTHROUGH statement.
    /// </summary>
    public class DrillThroughExpression : KeywordArgumentsExpression {
        /// <summary>
        /// The rules are 0 "drillthrough", then optional MAXROWS and FIRSTROWSET keywords each
        /// followed by a word value, then a full MDX document at rule 5.
        /// </summary>
        public DrillThroughExpression() {
            // Drillthrough keyword
            Rule parseRule = new Rule("DRILLTHROUGH Keyword");
            parseRule.Add(new KeywordExpression("drillthrough"));
            Rules.Add(parseRule);
            // MAXROWS keyword
            parseRule = new Rule("MAXROWS Keyword", true, 2, true);
            parseRule.Add(new KeywordArgumentsExpression("maxrows"));
            Rules.Add(parseRule);
            // MAXROWS expression
            parseRule = new Rule("MAXROWS Value", true, -1, false);
            parseRule.Add(new WordExpression());
            Rules.Add(parseRule);
            // FIRSTROWSET keyword
            parseRule = new Rule("FIRSTROWSET Keyword", true, 4, true);
            parseRule.Add(new KeywordArgumentsExpression("firstrowset"));
            Rules.Add(parseRule);
            // FIRSTROWSET expression
            parseRule = new Rule("FIRSTROWSET Value", true, -1, false);
            parseRule.Add(new WordExpression());
            Rules.Add(parseRule);
            // MDX Document
            parseRule = new Rule("MDX Document");
            parseRule.Add(new MDXDocumentExpression(true));
            Rules.Add(parseRule);
        }
        /// <summary>
        /// Builds no rules, like the other boolean constructors in this file.
        /// </summary>
        public DrillThroughExpression(bool DeclaraionOnly) { }
    }
    /// <summary>
    /// Defines the structure for using external libraries.
    /// </summary>
    public class UseLibraryExpression : KeywordArgumentsExpression {
        /// <summary>
        /// True builds no rules. False builds "use", "library", a string library name and a comma.
        /// </summary>
        public UseLibraryExpression(bool DeclarationOnly) {
            if (DeclarationOnly) { } else {
                // Keyword USE
                Rule parseRule = new Rule("Use library keyword");
                parseRule.Add(new KeywordExpression("use"));
                Rules.Add(parseRule);
                // Keyword LIBRARY
                parseRule = new Rule("Use library keyword");
                parseRule.Add(new KeywordExpression("library"));
                Rules.Add(parseRule);
                // Library Name
                parseRule = new Rule("Library");
                parseRule.Add(new StringExpression());
                Rules.Add(parseRule);
                // Comma expected after library name
                parseRule = new Rule(",", true, 2, true);
                parseRule.Add(new DelimiterExpression(","));
                Rules.Add(parseRule);
            }
        }
    }
    /// <summary>
    /// This class is used to make name references
    /// </summary>
    public class AsExpression : KeywordArgumentsExpression {
        /// <summary>
        /// Becomes true once a KeywordExpression "as" has passed through OnArgument, and is never
        /// reset.
        /// </summary>
        private bool mvarWasAs = false;
        public AsExpression() { }
        /// <summary>
        /// The rules are 0 the aliased expression, 1 "as" in either keyword form, 2 the alias name.
        /// True leaves the rule list empty.
        /// </summary>
        public AsExpression(bool IsDeclarationOnly) {
            if (!IsDeclarationOnly) {
                Rule parseRule;
                parseRule = new Rule("Expression", false, 1, true);
                parseRule.Add(new MemberExpression());
                parseRule.Add(new WordExpression());
                parseRule.Add(new QuotedExpression());
                parseRule.Add(new SetExpression());
                parseRule.Add(new FunctionExpression(true));
                parseRule.Add(new SetFunctionExpression(true));
                parseRule.Add(new TupleSetExpression());
                parseRule.Add(new CaseExpression(true));
                parseRule.Add(new StringExpression());
                parseRule.Add(new NumericExpression());
                parseRule.Add(new BooleanExpression());
                parseRule.Add(new AsExpression(true));
                parseRule.Add(new ParameterExpression());
                Rules.Add(parseRule);
                parseRule = new Rule("As", false, 2, true);
                parseRule.Add(new KeywordExpression("as"));
                parseRule.Add(new KeywordArgumentsExpression("as"));
                Rules.Add(parseRule);
                parseRule = new Rule("Name");
                parseRule.Add(new WordExpression());
                Rules.Add(parseRule);
            }
        }
        /// <summary>
        /// Only the name match (rule 2) is handled. The base result is returned for every rule.
        /// </summary>
        public override bool OnRuleOk(int RuleIndex, Expression Expression) {
            MDXDocumentExpression mDXDocumentExpression;
            Expression nExpression;
            int switchVAR1 = RuleIndex;
            switch (switchVAR1) {
                case 2:
                    mDXDocumentExpression = null;
                    nExpression = ParentExpression;
                    // The loop does not stop at the first match, so it keeps the outermost
                    // MDXDocumentExpression among the ancestors.
                    for (; nExpression != null; nExpression = nExpression.ParentExpression) {
                        if (nExpression is MDXDocumentExpression) mDXDocumentExpression = (MDXDocumentExpression)nExpression;
                    }
                    if (mDXDocumentExpression != null) {
                        // A name already registered gets a duplicate-name warning and is not added
                        // again, so the first registration stays in Items.
                        if (mDXDocumentExpression.WithExpression.Items.Contains(Expression.Value)) {
                            DocumentRuleSet.Messages.Add(new WarningDuplicateName(Expression.Value, Expression.Start, Expression));
                        } else mDXDocumentExpression.WithExpression.Items.Add(Expression.Value, this);
                    }
                    break;
            }
            return base.OnRuleOk(RuleIndex, Expression);
        }
        /// <summary>
        /// After "as", only a nested alias or a word (the name) stays here. Any other primary
        /// expression ends the alias: control climbs past every enclosing AsExpression to the first
        /// other ancestor, which becomes current and receives the token.
        /// </summary>
        public override void OnArgument(Expression Argument) {
            if (mvarWasAs && Argument is PrimaryExpression) {
                if (Argument is AsExpression) base.OnArgument(Argument);
                else if (Argument is WordExpression) base.OnArgument(Argument);
                else {
                    Expression nParent = ParentExpression;
                    while (nParent is AsExpression) nParent = nParent.ParentExpression;
                    CurrentArgument = (ExpressionWithArguments)nParent;
                    CurrentArgument.OnArgument(Argument);
                }
            } else {
                if (Argument is KeywordExpression && Argument.Value.ToLower() == "as") mvarWasAs = true;
                base.OnArgument(Argument);
            }
        }
    }
    /// <summary>
    /// Defines the structure of an entire MDX CREATE expression.
    /// </summary>
    public class MDXCreateExpression : KeywordArgumentsExpression {
        /// <summary>
        /// Builds no rules, for use as a rule candidate.
        /// </summary>
        public MDXCreateExpression(bool DeclarationOnly) { }
        /// <summary>
        /// The rules are 0 "create", 1 scope keywords, 2 cube, 3 action, 4 member or set
        /// definition, 5 terminator.
        /// </summary>
        public MDXCreateExpression() {
            // Create keyword
            Rule parseRule = new Rule("Create expression", false, -1, false);
            parseRule.Add(new KeywordExpression("create"));
            Rules.Add(parseRule);
            // Create session/global/static/dynamic/hidden
            parseRule = new Rule("Declaratives", true, 1, false);
            parseRule.Add(new KeywordArgumentsExpression("session"));
            parseRule.Add(new KeywordArgumentsExpression("global"));
            parseRule.Add(new KeywordArgumentsExpression("static"));
            parseRule.Add(new KeywordArgumentsExpression("dynamic"));
            parseRule.Add(new KeywordArgumentsExpression("hidden"));
            Rules.Add(parseRule);
            // Cube
            parseRule = new Rule("Cube", true, 5, false);
            parseRule.Add(new CubeExpression());
            Rules.Add(parseRule);
            // Action
            parseRule = new Rule("Action", true, 5, false);
            parseRule.Add(new KeywordExpression("action"));
            Rules.Add(parseRule);
            // Make sure there is a member/set/cube/action expression
            parseRule = new Rule("Member/set/cube/action keyword", false, 4);
            parseRule.Add(new WithMemberExpression());
            parseRule.Add(new WithSetExpression());
            Rules.Add(parseRule);
            // Terminator
            parseRule = new Rule("Terminator", true, -1, false);
            parseRule.Add(new Expression());
            Rules.Add(parseRule);
        }
        /// <summary>
        /// Gets the list of MDXWithExpressions in the DEFINE part of the document.
        /// </summary>
        public GList Members {
            get {
                return (new GList(this, typeof(WithMemberExpression)));
            }
        }

        /// <summary>
        /// Gets the list of MDXSets in the DEFINE part of a WITH expression.
        /// </summary>
        public GList Sets {
            get {
                return (new GList(this, typeof(WithSetExpression)));
            }
        }

        /// <summary>
        /// Gets the list of MDXCubes in the DEFINE part of a WITH expression.
        /// </summary>
        public GList Cubes {
            get {
                return (new GList(this, typeof(CubeExpression)));
            }
        }

        /// <summary>
        /// Gets the list of actions in the DEFINE part of a WITH expression.
        /// </summary>
        public GList Actions {
            get {
                return (new GList(this, typeof(ActionExpression)));
            }
        }

        /// <summary>
        /// When a cube arrives, every argument after the first is moved, in order, to the front of
        /// the cube's Arguments before the cube is added here. Example: [create, session] plus a
        /// cube leaves [create], with "session" moved to cube position 0 where its own Session rule
        /// can match.
        /// </summary>
        public override void OnArgument(Expression Argument) {
            if (Argument is CubeExpression) {
                int lastIndex = Arguments.Count - 1;
                // Index 1 is always removed, because each RemoveAt shifts the next argument into
                // that slot, and count - 1 keeps the moved arguments in their original order.
                for (int count = 1; count <= lastIndex; count++) {
                    ((CubeExpression)Argument).Arguments.Insert(count - 1, Arguments[1]);
                    Arguments.RemoveAt(1);
                }
                base.OnArgument(Argument);
            } else {
                base.OnArgument(Argument);
            }
        }
    }
    /// <summary>
    /// Defines an MDX Create Cube statement.
    /// </summary>
    public class CubeExpression : KeywordArgumentsExpression {
        /// <summary>
        /// The rules are 0 "session", 1 "global", 2 "cube", 3 name, 4 "cube", 5 name, 6 "storage",
        /// 7 quoted filename, 8 FROM clause. The cube keyword and name each appear twice.
        /// </summary>
        public CubeExpression() {
            Rule parseRule;
            // Session|Global Optional
            parseRule = new Rule("Session", true, 2, true);
            parseRule.Add(new KeywordArgumentsExpression("session"));
            Rules.Add(parseRule);
            parseRule = new Rule("Session/global keyword", false, 4, true);
            parseRule.Add(new KeywordArgumentsExpression("global"));
            Rules.Add(parseRule);
            // Cube (Local Cube)
            parseRule = new Rule("Cube Keyword");
            parseRule.Add(new KeywordExpression("cube"));
            Rules.Add(parseRule);
            parseRule = new Rule("Local Cube Name", false, 8, true);
            parseRule.Add(new WordExpression());
            Rules.Add(parseRule);
            // Cube Keyword
            parseRule = new Rule("Cube Keyword");
            parseRule.Add(new KeywordExpression("cube"));
            Rules.Add(parseRule);
            parseRule = new Rule("Local Cube Name", false, -1, true);
            parseRule.Add(new WordExpression());
            Rules.Add(parseRule);
            // STORAGE expected after cube name
            parseRule = new Rule("Storage Keyword", false, -1, false);
            parseRule.Add(new KeywordArgumentsExpression("storage"));
            Rules.Add(parseRule);
            // Name (might be an expression)
            parseRule = new Rule("Filename");
            parseRule.Add(new QuotedExpression());
            Rules.Add(parseRule);
            // The FROM clause here reuses FromExpression, so its routing of a nested document or
            // "properties" back to the parent also applies inside CREATE CUBE.
            parseRule = new Rule("From Keyword", false, -1, false);
            parseRule.Add(new FromExpression());
            Rules.Add(parseRule);
        }
    }
}
