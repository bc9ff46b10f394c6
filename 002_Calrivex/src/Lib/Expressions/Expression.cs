/*
 * Models the pieces of an MDX-style expression parse and works out what each piece yields.
 * FunctionExpression and its subclasses each declare their grammar as an ordered list of Rule
 * objects in the constructor. The parser calls OnRuleOk with the index of the matched rule, and
 * the subclass records the parts it needs: a name, operands or a return type. After parsing,
 * ReturnType labels a call as a set, a tuple or a set of tuples using marker types. GetTuples then
 * turns nested calls into explicit TupleExpression lists, crossing the arguments of
 * tuple-returning calls. MemberExpression decides which incoming tokens it keeps and which it
 * passes to its parent, and GList and Arguments are the collections behind argument access.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Calrivex.Lib;
using Microsoft.AnalysisServices.AdomdClient;
namespace Calrivex.Lib.Expressions
{
    //**************************************************************
    // EXPRESSIONS FOR PRELIMINARY ANALYSIS
    //**************************************************************
    public class FunctionExpression : ExpressionWithArguments
    {
        /// <summary>
        /// Set by OnRuleOk when rule 0 matches; while it is null, FunctionName reports "crossjoin".
        /// </summary>
        private Expression mvarFunctionName;
        #region "Constructors"
        /// <summary>
        /// The rule order fixes the indices OnRuleOk sees: 0 name, 1 "(", 2 argument, 3 ",", 4 ")".
        /// Nested alternatives are declaration-only instances (constructed with true), because
        /// adding a parameterless FunctionExpression here would build this same grammar again and
        /// recurse without end.
        /// </summary>
        public FunctionExpression()
        {
            //Set rules
            Rule _rule;
            _rule = new Rule("function name", true, -1, false);
            _rule.Add(new Expressions.WordExpression(""));
            _rule.Add(new Expressions.MemberExpression());
            _rule.Add(new Expressions.KeywordArgumentsExpression());
            Rules.Add(_rule);
            _rule = new Rule("(", false, -1, false); //Begins function declaration
            _rule.Add(new Expressions.BracketExpression("("));
            Rules.Add(_rule);
            _rule = new Rule("argument", true, -1, false);
            _rule.Add(new Expressions.WordExpression(""));
            _rule.Add(new Expressions.StringExpression());
            _rule.Add(new Expressions.MemberExpression());
            _rule.Add(new Expressions.FunctionExpression(true));
            _rule.Add(new Expressions.SetFunctionExpression(true));
            _rule.Add(new Expressions.VirtualFunctionExpression(true));
            _rule.Add(new Expressions.MDXDocumentExpression(true));
            _rule.Add(new Expressions.CaseExpression(true));
            _rule.Add(new Expressions.QuotedExpression());
            _rule.Add(new Expressions.AsExpression(true));
            _rule.Add(new Expressions.MeasureDefinition());
            _rule.Add(new Expressions.DimensionDefinition());
            _rule.Add(new Expressions.LevelDefinition());
            _rule.Add(new Expressions.MemberDefinition());
            _rule.Add(new ParameterExpression(""));
            Rules.Add(_rule);
            // The 2 passed here equals the index of the argument rule above.
            _rule = new Rule(",", true, 2, true);
            _rule.Add(new Expressions.DelimiterExpression(","));
            Rules.Add(_rule);
            _rule = new Rule(")", false, -1, false); //Ends function declaration
            _rule.Add(new Expressions.BracketExpression(")"));
            Rules.Add(_rule);
        }
        /// <summary>
        /// Builds no rules. Instances serve as alternatives inside other rule lists. Subclasses
        /// chain here so they start with an empty rule list and add only their own rules.
        /// </summary>
        public FunctionExpression(bool IsDeclarationOnly)
        {
            //Do nothing
        }
        #endregion "Constructors"


        /// <summary>
        /// Records only the name (rule 0). Brackets, arguments and commas are accepted as they
        /// come, and the result is always true.
        /// </summary>
        public override bool OnRuleOk (int RuleIndex, Expression Expression)
        {
            switch (RuleIndex)
            {
                case 0:
                    this.mvarFunctionName = Expression;
                    break;
            }
            return true;
        }

        /// <summary>
        /// A call with no recorded name reports "crossjoin" and so yields TupleExpression. For any
        /// other unlisted name, such as Order(CrossJoin(a,b)), ContainsTuples finds the
        /// tuple-returning argument and the result is TupleSetExpression. With only words, members
        /// or plain sets as arguments the result is SetExpression.
        /// </summary>
        public virtual System.Type ReturnType
        {
            get
            {
                // Lowercasing makes the name match case-insensitive, so CrossJoin and CROSSJOIN
                // reach the same case.
                string strName = FunctionName.ToLower();
                switch (strName)
                {
                    case "crossjoin":
                        {
                            return typeof(TupleExpression);
                        }
                    case "nonemptycrossjoin":
                        {
                            return typeof(TupleExpression);
                        }
                    case "extract":
                        {
                            return typeof(SetExpression);
                        }
                    case "generate":
                        {
                            return typeof(SetExpression);
                        }
                    case "strtotuple":
                        {
                            return typeof(TupleExpression);
                        }
                }
                // Reached for every name not listed above, so the kind of the arguments decides
                // the result.
                if (ContainsTuples(this)) return typeof(TupleSetExpression);
                return typeof(SetExpression);
            }
        }
        /// <summary>
        /// Depth-first search over the nested calls among the arguments. It returns true at the
        /// first call that yields a tuple or a tuple set. An empty argument list, or one made only
        /// of words and members, gives false.
        /// </summary>
        public static bool ContainsTuples(FunctionExpression FunctionExpression)
        {
            System.Type SetType = typeof(SetExpression);
            System.Type TupleType = typeof(TupleExpression);
            System.Type TupleSetType = typeof(TupleSetExpression);
            foreach (Expression argument in FunctionExpression.FunctionArguments)
            {
                if (argument is FunctionExpression)
                {
                    if (((FunctionExpression)argument).ReturnType == TupleSetType)
                    {
                        return true;
                    }
                    else if (((FunctionExpression)argument).ReturnType == TupleType)
                    {
                        return true;
                    }
                    else if (((FunctionExpression)argument).ReturnType == SetType)
                    {
                        // Set-returning calls are searched again one level down. For example,
                        // Order(Generate(CrossJoin(a,b), x)) is a tuple set because Generate
                        // reports SetExpression but holds a CrossJoin.
                        if (ContainsTuples((FunctionExpression)argument)) return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Returns the first WordExpression that comes before any bracket. It gives null when a
        /// bracket comes first or there is no word, so a name matched as a MemberExpression is
        /// never returned.
        /// </summary>
        private Expression FunctionNameExpression
        {
            get
            {
                foreach (Expression oArg in this.Arguments)
                {
                    if (oArg is WordExpression)
                    {
                        return oArg;
                    }
                    else if (oArg is BracketExpression)
                    {
                        return null;
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// Recomputed by GetTuples on every read; nothing is cached.
        /// </summary>
        public List<TupleExpression> Tuples
        {
            get
            {
                return GetTuples(this);
            }
        }
        /// <summary>
        /// Expands a call into tuples according to its ReturnType. Any other return type, such as
        /// NumericExpression, WordExpression or null, gives an empty list. The tuples produced are
        /// new TupleExpression lists that hold the original argument expressions.
        /// </summary>
        public static List<TupleExpression> GetTuples(FunctionExpression FunctionExpression)
        {
            List<TupleExpression> GTuples = new List<TupleExpression>();
            List<TupleExpression> Tuples;
            TupleExpression Tuple;
            System.Type oReturnType = FunctionExpression.ReturnType;

            if (oReturnType == typeof(TupleSetExpression))
            {
                switch (FunctionExpression.FunctionName.ToLower())
                {
                    // For Order, only the first argument is expanded. The expressions that follow
                    // it contribute no tuples.
                    case "order":
                        if (FunctionExpression.Arguments.Count > 0)
                        {
                            Expression oExpr = FunctionExpression.FunctionArguments[0];
                            if (oExpr is FunctionExpression)
                            {
                                Tuples = ((FunctionExpression)oExpr).Tuples;
                                GTuples.AddRange(Tuples);
                            }
                        }
                        break;
                    default:
                        // Concatenates the tuples of each nested call in argument order. Words and
                        // members at this level contribute nothing.
                        foreach (Expression oExpression in FunctionExpression.FunctionArguments)
                        {
                            Expression oExpr = oExpression;
                            if (oExpr is FunctionExpression)
                            {
                                Tuples = ((FunctionExpression)oExpr).Tuples;
                                GTuples.AddRange(Tuples);
                            }
                        }
                        break;
                }
            }
            else if (oReturnType == typeof(TupleExpression))
            {
                // Builds a cartesian product from left to right. Example: CrossJoin(F, b), where F
                // expands to [a1] and [a2] and b is a word. The first argument seeds [a1],[a2],
                // and the second crosses them with [b], giving [a1,b],[a2,b].
                foreach (Expression oExpression in FunctionExpression.FunctionArguments)
                {
                    Expression oExpr = oExpression;
                    List<TupleExpression> T;
                    if (oExpr is FunctionExpression)
                    {
                        T = ((FunctionExpression)oExpr).Tuples;
                    }
                    else
                    {
                        // A non-function argument becomes a one-element tuple, so it takes part in
                        // the product as a single position.
                        Tuple = new TupleExpression();
                        Tuple.Add(oExpr);
                        T = new List<TupleExpression>();
                        T.Add(Tuple);
                    }
                    List<TupleExpression> Tuples2 = new List<TupleExpression>();
                    // Each existing tuple is joined with each new tuple, existing members first.
                    // Two tuples crossed with three give six, grouped by the existing tuple.
                    if (GTuples.Count > 0 && T.Count > 0)
                    {
                        //Combine every tuple in B with every tuple in A
                        foreach (TupleExpression BaseTuple in GTuples)
                        {
                            foreach (TupleExpression NewTuple in T)
                            {
                                Tuple = NewTuple;
                                TupleExpression C = new TupleExpression();
                                foreach (Expression i in BaseTuple)
                                {
                                        C.Add(i);
                                }
                                foreach (Expression i in Tuple)
                                {
                                        C.Add(i);
                                }
                                Tuples2.Add(C);
                            }
                        }
                        // The product replaces the accumulator, so the next argument crosses with
                        // the combined tuples.
                        GTuples.Clear();
                        GTuples.AddRange(Tuples2);
                    }
                    else
                    {
                        // The first argument that yields tuples seeds the accumulator with copies.
                        // When T is empty the accumulator is left as it was, so a nested call that
                        // yields no tuples is skipped and does not empty the product.
                        if (T.Count > 0)
                        {
                            foreach (TupleExpression NewTuple in T)
                            {
                                Tuple = NewTuple;
                                TupleExpression C = new TupleExpression();
                                foreach (Expression i in Tuple)
                                {
                                    C.Add(i);
                                }
                                Tuples2.Add(C);
                            }
                            GTuples.Clear();
                            GTuples.AddRange(Tuples2);
                        }
                    }
                }
            }
            else if (oReturnType == typeof(SetExpression))
            {
                // A plain set call is not expanded; the call itself becomes the only member of one
                // tuple.
                Tuple = new TupleExpression();
                Tuple.Add(FunctionExpression);
                GTuples.Add(Tuple);
            }
            return GTuples;
        }
        /// <summary>
        /// Both branches give "crossjoin", whatever the argument count, so an unnamed call is
        /// treated as a crossjoin by ReturnType and GetTuples.
        /// </summary>
        public virtual string FunctionName
        {
            get
            {
                if (mvarFunctionName == null)
                {
                    if (this.FunctionArguments.Count > 1)
                    {
                        return "crossjoin";
                    }
                    else
                    {
                        return "crossjoin";
                    }
                }
                else
                {
                    return mvarFunctionName.Value;
                }
            }
        }
        /// <summary>
        /// Returns the arguments inside the brackets, in order, keeping only words, members and
        /// nested calls.
        /// </summary>
        public virtual List<Expression> FunctionArguments
        {
            get
            {
                List<Expression> arguments = new List<Expression>();
                bool FunctionDeclared = false;
                foreach (Expression oArg in this.Arguments)
                {
                    // The flag turns on at the first bracket and stays on, so a name that comes
                    // before "(" is never counted as an argument.
                    if (oArg is BracketExpression) FunctionDeclared = true;
                    if (FunctionDeclared)
                    {
                        if (oArg is WordExpression)
                        {
                            arguments.Add(oArg);
                        }
                        else if (oArg is MemberExpression)
                        {
                            arguments.Add(oArg);
                        }
                        else if (oArg is FunctionExpression)
                        {
                            arguments.Add(oArg);
                        }
                    }
                }
                return arguments;
            }
        }
    }
    /// <summary>
    /// Treats an operator expression such as a * b, a : b or a &amp; b as a function call, so it
    /// takes part in ReturnType, ContainsTuples and GetTuples like a named call.
    /// </summary>
    public class VirtualFunctionExpression : FunctionExpression
    {
        /// <summary>
        /// The left operand, recorded when rule 0 matches.
        /// </summary>
        private Expression mvarOperand1;
        /// <summary>
        /// The right operand, recorded when rule 2 matches.
        /// </summary>
        private Expression mvarOperand2;

        #region "Constructors"
        /// <summary>
        /// The implicit base() call runs FunctionExpression's parameterless constructor, so
        /// instances made this way carry the function-call rules rather than the operator rules.
        /// </summary>
        public VirtualFunctionExpression()
        {
        }
        /// <summary>
        /// Chains to base(true) so that none of the function-call rules are inherited. The binary
        /// layout is rule 0 left operand, rule 1 operator, rule 2 right operand. The unary layout
        /// drops the left operand, which makes the operator rule 0 and the operand rule 1.
        /// </summary>
        public VirtualFunctionExpression(bool IsUnary, bool IsDeclarationOnly): base(true)
        {
            Rule _rule;

            if (!IsUnary)
            {
                _rule = new Rule("Argument 1", false, -1, false);
                _rule.Add(new Expressions.WordExpression(""));
                _rule.Add(new Expressions.StringExpression());
                _rule.Add(new Expressions.QuotedExpression());
                _rule.Add(new Expressions.MemberExpression());
                _rule.Add(new Expressions.FunctionExpression(true));
                _rule.Add(new Expressions.SetFunctionExpression(true));
                _rule.Add(new Expressions.VirtualFunctionExpression(true));
                _rule.Add(new Expressions.CaseExpression(true));
                _rule.Add(new ParameterExpression(""));
                // Keyword alternatives are offered only for the left operand; the right-operand
                // rule below does not list them.
                _rule.Add(new Expressions.KeywordExpression(""));
                _rule.Add(new Expressions.KeywordArgumentsExpression(""));
                Rules.Add(_rule);
            }

            _rule = new Rule("Operator", false, -1, false);
            _rule.Add(new Expressions.OperatorExpression("", false));
            Rules.Add(_rule);

            _rule = new Rule("Argument 2", false, -1, false);
            _rule.Add(new Expressions.WordExpression(""));
            _rule.Add(new Expressions.StringExpression());
            _rule.Add(new Expressions.QuotedExpression());
            _rule.Add(new Expressions.MemberExpression());
            _rule.Add(new Expressions.FunctionExpression(true));
            _rule.Add(new Expressions.SetFunctionExpression(true));
            _rule.Add(new Expressions.VirtualFunctionExpression(true));
            _rule.Add(new Expressions.CaseExpression(true));
            _rule.Add(new Expressions.ParameterExpression(""));
            Rules.Add(_rule);
        }
        public VirtualFunctionExpression(bool IsDeclarationOnly):base(true)
        {
            //Do nothing
        }
        #endregion "Constructors"

        /// <summary>
        /// Does not call the base method, so mvarFunctionName stays null; FunctionName is
        /// overridden here and does not use it.
        /// </summary>
        public override bool OnRuleOk(int RuleIndex, Expression Expression)
        {
            if (RuleIndex == 0)
            {
                mvarOperand1 = Expression;
            }
            else if (RuleIndex == 2)
            {
                mvarOperand2 = Expression;
            }
            return true;
        }

        public Expression Operand1
        {
            get
            {
                return mvarOperand1;
            }
        }
        public Expression Operand2
        {
            get
            {
                return mvarOperand2;
            }
        }
        /// <summary>
        /// The first OperatorExpression among the arguments decides the type. Arithmetic inside a
        /// WITH MEMBER gives NumericExpression. Outside one, "*" gives TupleExpression, so
        /// GetTuples crosses the operands. "+", "-" and "/" give TupleSetExpression when an operand
        /// call yields a tuple, and SetExpression otherwise. ":" and "&amp;" give SetExpression,
        /// and any other operator, such as "=", gives BooleanExpression. With no operator the
        /// result is null, which GetTuples expands to nothing.
        /// </summary>
        public override System.Type ReturnType
        {
            get
            {
                ExpressionWithArguments oExpr = default(ExpressionWithArguments);
                System.Type TupleType = typeof(TupleExpression);
                System.Type TupleSetType = typeof(TupleSetExpression);
                foreach (Expression oArgument in this.Arguments)
                {
                    if (oArgument is OperatorExpression)
                    {
                        if (oArgument.Value == "*" | oArgument.Value == "+" | oArgument.Value == "-" | oArgument.Value == "/")
                        {
                            // Walks the ancestors starting above this expression; any
                            // WithMemberExpression on the way means the arithmetic is numeric.
                            for (oExpr = this.ParentExpression; oExpr != null; oExpr = oExpr.ParentExpression)
                            {
                                //In measure
                                if (oExpr is Expressions.WithMemberExpression)
                                {
                                    return typeof(NumericExpression);
                                }
                            }
                            if (oArgument.Value == "*")
                            {
                                return typeof(TupleExpression);
                            }
                            // Checks the operands of the expression that holds the operator; one
                            // tuple-returning operand is enough to make the result a tuple set.
                            foreach (Expression oArg in ((FunctionExpression)oArgument.ParentExpression).FunctionArguments)
                            {
                                if (oArg is FunctionExpression)
                                {
                                    if (((FunctionExpression)oArg).ReturnType == TupleType)
                                    {
                                        return TupleSetType;
                                    }
                                }
                            }
                            return typeof(SetExpression);
                        }
                        else if (oArgument.Value == ":")
                        {
                            //If Sequential
                            return typeof(SetExpression);
                        }
                        else if (oArgument.Value == "&")
                        {
                            return typeof(SetExpression);
                        }
                        else
                        {
                            return typeof(BooleanExpression);
                        }
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// Operator expressions have no brackets, so there is no bracket gate here. Both operands
        /// are returned in order when they are words, members or calls, and the operator itself is
        /// skipped.
        /// </summary>
        public override List<Expression> FunctionArguments
        {
            get
            {
                List<Expression> arguments = new List<Expression>();
                foreach (Expression oArg in this.Arguments)
                {
                    if (oArg is WordExpression)
                    {
                        arguments.Add(oArg);
                    }
                    else if (oArg is MemberExpression)
                    {
                        arguments.Add(oArg);
                    }
                    else if (oArg is FunctionExpression)
                    {
                        arguments.Add(oArg);
                    }
                }
                return arguments;
            }
        }
        /// <summary>
        /// "*" under a WithMemberExpression becomes "multiplication". Every other operator, and "*"
        /// outside one, is looked up in the rule set's Operators2Functions table. With no operator
        /// the name falls back to "crossjoin". This ancestor walk starts at the operator's parent,
        /// while the walk in ReturnType starts above this expression.
        /// </summary>
        public override string FunctionName
        {
            get
            {
                foreach (Expression oArgument in this.Arguments)
                {
                    if (oArgument is OperatorExpression)
                    {
                        if (oArgument.Value == "*")
                        {
                            for (Expression oExpr = oArgument.ParentExpression; oExpr != null; oExpr = oExpr.ParentExpression)
                            {
                                //In measure
                                if (oExpr is Expressions.WithMemberExpression)
                                {
                                    return "multiplication";
                                }
                            }
                            return this.DocumentRuleSet.Operators2Functions[oArgument.Value].Function2;
                        }
                        else
                        {
                            return this.DocumentRuleSet.Operators2Functions[oArgument.Value].Function2;
                        }
                    }
                }
                return "crossjoin";
            }
        }
    }
    /// <summary>
    /// A brace-delimited set literal such as {a, b}, parsed as a call named "set".
    /// </summary>
    public class SetFunctionExpression : FunctionExpression
    {
        #region "Constructors"
        /// <summary>
        /// Chains to base(true) so the parenthesis grammar is not inherited. The rules are 0 "{", 1
        /// argument, 2 ",", 3 "}", and the 1 given to the comma rule equals the argument rule's
        /// index. The "{" is a BracketExpression, so the inherited FunctionArguments starts
        /// collecting right after it.
        /// </summary>
        public SetFunctionExpression()
            :base(true)
        {
            Rule _rule;
            _rule = new Rule("{", false, -1, false); //Begins function declaration
            _rule.Add(new Expressions.BracketExpression("{"));
            Rules.Add(_rule);
            _rule = new Rule("argument", true, -1, false);
            _rule.Add(new Expressions.WordExpression(""));
            _rule.Add(new Expressions.MemberExpression());
            _rule.Add(new Expressions.FunctionExpression(true));
            _rule.Add(new Expressions.SetFunctionExpression(true));
            _rule.Add(new Expressions.VirtualFunctionExpression(true));
            _rule.Add(new Expressions.AsExpression(true));
            _rule.Add(new ParameterExpression(""));
            _rule.Add(new Expressions.StringExpression());
            Rules.Add(_rule);
            _rule = new Rule(",", true, 1, true);
            _rule.Add(new Expressions.DelimiterExpression(","));
            Rules.Add(_rule);
            _rule = new Rule("}", false, -1, false); //Ends function declaration
            _rule.Add(new Expressions.BracketExpression("}"));
            Rules.Add(_rule);
        }
        public SetFunctionExpression(bool IsDeclarationOnly)
        :base(IsDeclarationOnly)
        {
        }
        #endregion "Constructors"

        /// <summary>
        /// Never reports TupleExpression. {CrossJoin(a,b)} is a tuple set, which GetTuples expands
        /// by concatenating the inner tuples, while {a, b} stays a plain set.
        /// </summary>
        public override System.Type ReturnType
        {
            get
            {
                if (FunctionExpression.ContainsTuples(this)) return typeof(TupleSetExpression);
                return typeof(SetExpression);
            }
        }

        public override string FunctionName
        {
            get
            {
                return "set";
            }
        }
    }
    /// <summary>
    /// Parses with the parenthesis grammar through the implicit base() call. Because it reports
    /// WordExpression, GetTuples returns no tuples for it and ContainsTuples passes over it.
    /// </summary>
    public class MemberFunctionExpression : FunctionExpression
    {
        #region "Constructors"
        public MemberFunctionExpression()
        {
        }
        #endregion "Constructors"

        public override System.Type ReturnType
        {
            get
            {
                return typeof(WordExpression);
            }
        }

    }
    public class KeywordArgumentsExpression : ExpressionWithArguments
    {
        #region "Constructors"
        public KeywordArgumentsExpression()
        { }
        /// <summary>
        /// The keyword is stored as the first argument, before any parsed content.
        /// </summary>
        public KeywordArgumentsExpression(string Keyword)
        {
            this.Arguments.Add(new KeywordExpression(Keyword));
        }
        public KeywordArgumentsExpression(DocumentRuleSet RuleSet) : base(RuleSet)
        {
        }
        #endregion "Constructors"
        /// <summary>
        /// An exact KeywordArgumentsExpression passes without any rule checks. Only derived types
        /// run the inherited checks, because the test compares the exact runtime type.
        /// </summary>
        public override bool CheckRules()
        {
            if (this.GetType() == typeof(KeywordArgumentsExpression)) return true;
            return base.CheckRules();
        }
    }
    /// <summary>
    /// A single word token; the function-name and argument rules use it as one alternative.
    /// </summary>
    public class WordExpression : PrimaryExpression
    {
        #region "Constructors"
        public WordExpression()
        { }
        public WordExpression(string Expression)
            : base(Expression)
        { }
        #endregion "Constructors"
    }
    /// <summary>
    /// Marker type that VirtualFunctionExpression.ReturnType gives for operators other than
    /// arithmetic, ":" and "&amp;".
    /// </summary>
    public class BooleanExpression : PrimaryExpression
    {
        #region "Constructors"
        public BooleanExpression()
        {}
        #endregion "Constructors"
    }
    /// <summary>
    /// Marker type for arithmetic inside a WITH MEMBER; GetTuples expands it to no tuples.
    /// </summary>
    public class NumericExpression : PrimaryExpression
    {
        #region "Constructors"
        public NumericExpression()
        { }
        #endregion "Constructors"
    }
    /// <summary>
    /// A string literal. FunctionArguments does not pick it up through its word, member or function
    /// tests.
    /// </summary>
    public class StringExpression : PrimaryExpression
    {
        #region "Constructors"
        public StringExpression()
        { }
        public StringExpression(string Expression)
            : base(Expression)
        {}
        #endregion "Constructors"
    }
    /// <summary>
    /// A single-quoted body whose result type is taken from what it contains, unless an invalid
    /// character turns it into plain quoted text.
    /// </summary>
    public class QuotedFunctionExpression : FunctionExpression //Function expression with quotes - top level functions
    {
        /// <summary>
        /// Set only when an InvalidCharacterExpression is accepted as the argument; while it is
        /// null, ReturnType is derived from the contents.
        /// </summary>
        private System.Type mvarReturnType;

        #region "Constructors"
        /// <summary>
        /// Chains to base(true), then declares rule 0 the opening quote, rule 1 the argument and
        /// rule 2 the closing quote.
        /// </summary>
        public QuotedFunctionExpression()
            : base(true)
        {
            //Set rules
            Rule _rule;
            _rule = new Rule("'", false, -1, false);
            _rule.Add(new Expressions.BracketExpression("'"));
            Rules.Add(_rule);
            _rule = new Rule("argument", true, -1, false);
            _rule.Add(new Expressions.StringExpression());
            _rule.Add(new Expressions.WordExpression(""));
            _rule.Add(new Expressions.MemberExpression());
            _rule.Add(new Expressions.FunctionExpression(true));
            _rule.Add(new Expressions.SetFunctionExpression(true));
            _rule.Add(new Expressions.VirtualFunctionExpression(true));
            Rules.Add(_rule);
            _rule = new Rule("'", false, -1, false);
            _rule.Add(new Expressions.BracketExpression("'"));
            Rules.Add(_rule);
        }
        public QuotedFunctionExpression(bool IsDeclarationOnly)
            : base(IsDeclarationOnly)
        {
            //Do nothing
        }
        #endregion "Constructors"

        public override string FunctionName
        {
            get
            {
                return "Quotes";
            }
        }

        /// <summary>
        /// Returns true only once mvarReturnType has been set. Every call before that, including
        /// the one for the opening quote, returns false. The base method is not called, so no
        /// function name is recorded.
        /// </summary>
        public override bool OnRuleOk(int RuleIndex, Expression Expression)
        {
            switch (RuleIndex)
            {
                case 1:
                    if (Expression is InvalidCharacterExpression)
                    {
                        mvarReturnType = typeof(QuotedExpression);
                    }
                    break;
            }
            return (this.mvarReturnType != null);
        }

        /// <summary>
        /// Calls the static rule check directly rather than base.CheckRules().
        /// </summary>
        public override bool CheckRules()
        {
            return ExpressionWithArguments.CheckRulesOfExpressionWithArguments(this);
        }

        /// <summary>
        /// Once an invalid character has been seen, the result is QuotedExpression. Otherwise the
        /// first argument decides: '{CrossJoin(a,b)}' reports TupleSetExpression through the nested
        /// call, a bare word reports WordExpression (its own runtime type), and empty quotes report
        /// QuotedExpression.
        /// </summary>
        public override System.Type ReturnType
        {
            get
            {
                if (this.mvarReturnType == null)
                {
                    if (this.FunctionArguments.Count > 0)
                    {
                        if (this.FunctionArguments[0] is FunctionExpression)
                        {
                            return ((FunctionExpression)this.FunctionArguments[0]).ReturnType;
                        }
                        else
                        {
                            return this.FunctionArguments[0].GetType();
                        }
                    }
                    else
                    {
                        return typeof(QuotedExpression);
                    }
                }
                else
                {
                    return this.mvarReturnType;
                }
            }
        }
    }
    public class QuotedExpression : PrimaryExpression
    {
        #region "Constructors"
        public QuotedExpression()
        { }
        
        public QuotedExpression(string Expression)
            :base(Expression)
        { }
        #endregion "Constructors"
    }
    /// <summary>
    /// A dotted member path such as [A].[B].&amp;[1]. OnArgument keeps the separators, the "&amp;"
    /// key markers and the path parts, and sends anything that ends the path to the parent.
    /// </summary>
    public class MemberExpression : ExpressionWithArguments
    {
        /// <summary>
        /// True at the start and after each separator or "&amp;"; cleared when a part is stored.
        /// </summary>
        private bool mvarWordExpected = true;
        /// <summary>
        /// The parts matched through OnRuleOk, in order. Separators are not kept here.
        /// </summary>
        private List<Expression> mvarWords = new List<Expression>();

        #region "Constructors"
        /// <summary>
        /// Rule 0 is a path part and rule 1 the "." separator; the 0 given to the separator rule
        /// equals the part rule's index.
        /// </summary>
        public MemberExpression()
        {
            //Set rules
            Rule _rule;
            _rule = new Rule("Argument", false, -1, false);
            _rule.Add(new Expressions.WordExpression(""));
            _rule.Add(new Expressions.MemberExpression(true));
            _rule.Add(new FunctionExpression(true));
            _rule.Add(new Expressions.SetFunctionExpression(true));
            Rules.Add(_rule);
            _rule = new Rule(".", true, 0, true);
            _rule.Add(new Expressions.MemberSeparatorExpression(""));
            Rules.Add(_rule);
        }
        public MemberExpression(bool DeclarationOnly)
        {
            //Do nothing
        }
        public MemberExpression(DocumentRuleSet RuleSet) : base(RuleSet)
        {
            //Do nothing
        }
        #endregion "Constructors"

        internal bool WordExpected
        {
            get
            {
                return this.mvarWordExpected;
            }
            set
            {
                this.mvarWordExpected = value;
            }
        }
        public List<Expression> Words
        {
            get
            {
                return this.mvarWords;
            }
        }

        #region "Events"
        /// <summary>
        /// Rule indices 0 and 2 record a part; this class declares only rules 0 and 1. The base
        /// result is passed back.
        /// </summary>
        public override bool OnRuleOk(int RuleIndex, Expression Expression)
        {
            if (RuleIndex == 0 | RuleIndex == 2)
            {
                if (this.mvarWords.Count == 0)
                {
                    // Runs only while Words is empty, so the operator alternative is added once
                    // per instance, letting parts after the first be operator expressions.
                    this.Rules[0].Add(new VirtualFunctionExpression(true)); //Return rule
                }
                else
                {
                    // An operator-expression part sets GotoRule on rule 0 back to 0.
                    if (Expression is VirtualFunctionExpression) this.Rules[0].GotoRule = 0;
                }
                mvarWords.Add(Expression);
            }
            else if (RuleIndex == 1)
            {
                // After a separator, the rule that follows is marked as necessary.
                this.Rules[1].MakeNextNecessary = true;
            }
            return base.OnRuleOk(RuleIndex, Expression);
        }
        /// <summary>
        /// Decides whether each incoming token extends this member or ends it. Separators and
        /// "&amp;" reopen the path, a part is kept while a part is expected, and a call or nested
        /// member is always kept. Any other operator, or a token that arrives when no part is
        /// expected, is sent to the parent.
        /// </summary>
        public override void OnArgument(Expression Argument)
        {
            if (Argument is Expressions.MemberSeparatorExpression)
            {
                mvarWordExpected = true;
                this.Arguments.Add(Argument);
            }
            else if (Argument is Expressions.OperatorExpression)
            {
                if (((Expressions.OperatorExpression)Argument).Value == "&")
                {
                    mvarWordExpected = true;
                    this.Arguments.Add(Argument);
                }
                else
                {
                    // CurrentArgument is pointed at the parent, and the parent gets the operator,
                    // so a + b continues in the enclosing expression.
                    this.CurrentArgument = this.ParentExpression;
                    this.CurrentArgument.OnArgument(Argument);
                }
            }
            else if (Argument is Expressions.SecondaryExpression)
            {
                // Secondary expressions are kept without changing WordExpected.
                this.Arguments.Add(Argument);
            }
            else if (mvarWordExpected)
            {
                this.Arguments.Add(Argument);
                mvarWordExpected = false;
            }
            else if (Argument is Expressions.FunctionExpression)
            {
                this.Arguments.Add(Argument);
                mvarWordExpected = false;
            }
            else if (Argument is Expressions.MemberExpression)
            {
                this.Arguments.Add(Argument);
                mvarWordExpected = false;
            }
            else
            {
                // Same hand-off to the parent as for other operators: a token after a finished
                // part, with no separator between them, belongs to the enclosing expression.
                this.CurrentArgument = this.ParentExpression;
                this.CurrentArgument.OnArgument(Argument);
            }
        }

        #endregion "Events"
    }
    /// <summary>
    /// Used mostly as a type marker in ReturnType checks. Every property here returns null, so
    /// callers get null for the dimension, hierarchy and level unique names.
    /// </summary>
    public class SetExpression : PrimaryExpression
    {
        private Expression DimensionArgument
        {
            get
            {
                return null;
            }
        }
        private Expression LevelArgument
        {
            get
            {
                return null;
            }
        }
        private Expression HierarchyArgument
        {
            get
            {
                return null;
            }
        }
        private Expression m_GetLevelArgument()
        {
            return null;
        }
        public String DimensionUniqueName
        {
            get
            {
                return null;
            }
        }
        public String HierarchyUniqueName
        {
            get
            {
                return null;
            }
        }
        public String LevelUniqueName
        {
            get
            {
                return null;
            }
        }

        public SetExpression()
        {}
    }
    /// <summary>
    /// One tuple: an ordered list of member or set expressions. GetTuples builds these by
    /// concatenation, with one position per crossed argument.
    /// </summary>
    public class TupleExpression: List<Expression>
    {
        public TupleExpression()
        {}
    }
    /// <summary>
    /// Marker type for calls that yield several tuples.
    /// </summary>
    public class TupleSetExpression : ExpressionWithArguments
    {
        public TupleSetExpression()
        {
        }
    }
    //**************************************************************
    // CLASSES FOR CREATING EXPRESSIONS
    //**************************************************************
    [Serializable]
    public class Document : ExpressionWithArguments
    {
        #region "Constructors"
        public Document()
        {
        }
        public Document(DocumentRuleSet RuleSet) : base(RuleSet)
        {
        }
        /// <summary>
        /// Has an empty body at this level, so calling Load on a plain Document parses nothing.
        /// </summary>
        public virtual void Load(string Expression)
        {
        }
        #endregion "Constructors"
    }
    /// <summary>
    /// A filtered view over the parent's arguments that exposes only those whose runtime type
    /// equals the given type exactly. Items of derived types are left out, so a view of
    /// FunctionExpression skips SetFunctionExpression. The view acts as its own enumerator.
    /// </summary>
    public class GList : IEnumerator<Expression>, IEnumerable<Expression>
    {
        private ExpressionWithArguments mvarParentExpression;
        public ExpressionWithArguments Parent
        {
            get
            {
                return this.mvarParentExpression;
            }
        }
        /// <summary>
        /// Compared with GetType() ==, never with is.
        /// </summary>
        private Type mvarType;
        /// <summary>
        /// The enumeration cursor, kept on the view itself. It starts at -1, before the first
        /// argument, and indexes the parent's full argument list.
        /// </summary>
        private int mvarIndex = -1;

        #region "Constructors/Destructors"
        public GList(ExpressionWithArguments ParentExpression, Type ListType)
        {
            this.mvarParentExpression = ParentExpression;
            this.mvarType = ListType;
        }
        #endregion "Constructors/Destructors"

        #region "Members"
        /// <summary>
        /// Searches the parent's whole argument list, whatever the type.
        /// </summary>
        public bool Contains(Expression Item)
        {
            return mvarParentExpression.Arguments.Contains(Item);
        }
        public int Count
        {
            get
            {
                int cnt = 0;
                foreach (Expression oExpression in mvarParentExpression.Arguments)
                {
                    // Counts only exact type matches; with no matches the count is 0.
                    if (oExpression.GetType() == mvarType) cnt++;
                }
                return cnt;
            }
        }
        /// <summary>
        /// The position counts only matching items. Example: arguments [Word, Bracket, Word]; for a
        /// Word view, the second Word has index 1. Items not in the view give -1.
        /// </summary>
        public int IndexOf(Expression Item)
        {
            int Index = 0;
            foreach (Expression oExpression in mvarParentExpression.Arguments)
            {
                if (oExpression.GetType() == mvarType)
                {
                    if (oExpression == Item)
                    {
                        return Index;
                    }
                    Index++;
                }
            }
            return -1;
        }
        /// <summary>
        /// Uses the same filtered numbering as IndexOf. An index past the last match gives null.
        /// </summary>
        public Expression this[int Index]
        {
            get
            {
                int Index2 = 0;
                foreach (Expression oExpression in mvarParentExpression.Arguments)
                {
                    if (oExpression.GetType() == mvarType)
                    {
                        if (Index2 == Index)
                        {
                            return oExpression;
                        }
                        Index2++;
                    }
                }
                return null;
            }
        }
        #endregion "Members"

        #region IEnumerator Members
        /// <summary>
        /// Reads the parent's full list at the cursor, which MoveNext has placed on a matching
        /// item.
        /// </summary>
        Expression IEnumerator<Expression>.Current
        {
            get { return mvarParentExpression.Arguments[mvarIndex]; }
        }
        void IDisposable.Dispose() { System.GC.SuppressFinalize(this); }
        object System.Collections.IEnumerator.Current
        {
            get
            {
                return mvarParentExpression.Arguments[mvarIndex];
            }
        }
        /// <summary>
        /// Moves past the current position and skips arguments of other types. It returns false
        /// once the cursor passes the end of the parent's list.
        /// </summary>
        bool System.Collections.IEnumerator.MoveNext()
        {
            mvarIndex += 1;
            while (mvarIndex < mvarParentExpression.Arguments.Count)
            {
                if (mvarParentExpression.Arguments[mvarIndex].GetType() == mvarType)
                {
                    break;
                }
                mvarIndex += 1;
            }
            return (mvarIndex < mvarParentExpression.Arguments.Count);
        }

        void System.Collections.IEnumerator.Reset()
        {
            mvarIndex = -1;
        }
        #endregion     

        #region IEnumerable Members

        /// <summary>
        /// Returns the view itself, so the enumerator and the list share one cursor.
        /// </summary>
        IEnumerator<Expression> IEnumerable<Expression>.GetEnumerator()
        {
            return this;
        }

        IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this;
        }
        #endregion
    }
    /// <summary>
    /// The argument list of an expression. Add and Insert also point each item's ParentExpression
    /// back at the owning expression.
    /// </summary>
    public class Arguments : IEnumerable<Expression>
    {
        private ExpressionWithArguments mvarParent;
        private List<Expression> mvarList = new List<Expression>();

        public Arguments(ExpressionWithArguments Parent)
        {
            this.mvarParent = Parent;
        }
        /// <summary>
        /// Setting the parent link here is what lets code walk upward through ParentExpression, as
        /// the WITH MEMBER checks do.
        /// </summary>
        public virtual void Add(Expression Item)
        {
            mvarList.Add(Item);
            Item.ParentExpression = mvarParent;
        }
        public void Insert(int Index, Expression Item)
        {
            mvarList.Insert(Index, Item);
            Item.ParentExpression = mvarParent;
        }
        public int IndexOf(Expression Item)
        {
            return this.mvarList.IndexOf(Item);
        }
        public bool Contains(Expression Item)
        {
            return this.mvarList.Contains(Item);
        }
        public int Count
        {
            get
            {
                return this.mvarList.Count;
            }
        }
        /// <summary>
        /// The setter replaces the item at that position and does not set its ParentExpression.
        /// </summary>
        public Expression this[int Index]
        {
            get
            {
                return this.mvarList[Index];
            }
            set
            {
                this.mvarList[Index] = value;
            }
        }
        public void Remove(Expression Item)
        {
            this.mvarList.Remove(Item);
        }
        public void RemoveAt(int Index)
        {
            this.mvarList.RemoveAt(Index);
        }

        /// <summary>
        /// Gives internal code the backing list itself; items added through it bypass the parent
        /// assignment in Add.
        /// </summary>
        internal List<Expression> List
        {
            get
            {
                return this.mvarList;
            }
        }

        public void Clear()
        {
            this.mvarList.Clear();
        }

        #region IEnumerable<Expression> Members

        System.Collections.Generic.IEnumerator<Expression> IEnumerable<Expression>.GetEnumerator()
        {
            return this.mvarList.GetEnumerator();
        }
        #endregion

        #region IEnumerable Members
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.mvarList.GetEnumerator();
        }
        #endregion
    }
}
