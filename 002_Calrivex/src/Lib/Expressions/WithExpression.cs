/*
 * Parses the WITH part of an MDX statement: WithExpression expects the with keyword followed by
 * member, set, cache and cell calculation definitions, each a WithBaseExpression subclass with its
 * own rule list. During parsing, a definition that meets the start of another definition forwards
 * it to its parent, so definitions end up as siblings in WithExpression.Arguments. In member and
 * set definitions, an "as" that follows an earlier one folds the formula before it into an
 * AsExpression. After the base rule check, WithExpression.CheckRules indexes each named definition
 * by a key built through MemberNameExpression, reporting same-kind repeats as errors and
 * cross-kind repeats as warnings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Calrivex.Lib.Expressions;

namespace Calrivex.Lib.Expressions
{
    public class WithExpression : KeywordArgumentsExpression
    {
        public WithExpression() : base() { m_InitRules(); }
        public WithExpression(DocumentRuleSet Rules) : base(Rules) { m_InitRules(); }
        /// <summary>
        /// Shared by both constructors: rule 0 is the with keyword, and rule 1 offers all four
        /// definition kinds as candidates.
        /// </summary>
        private void m_InitRules()
        {
            Rule tmpRule = new Rule("With keyword", true, 1, true);
            tmpRule.Add(new KeywordExpression("with"));
            this.Rules.Add(tmpRule);
            tmpRule = new Rule("Member/cache/set/cell calculation", true, 1 );
            tmpRule.Add(new WithMemberExpression());
            tmpRule.Add(new WithSetExpression());
            tmpRule.Add(new WithCacheExpression());
            tmpRule.Add(new WithCellCalculationExpression());
            this.Rules.Add(tmpRule);
        }

        /// <summary>
        /// Every named member, set and cell calculation, keyed as in its own collection so that
        /// names can be compared across kinds; caches never enter it.
        /// </summary>
        private MDXElementsCollection<Expression> mvarItems = new MDXElementsCollection<Expression>();
        /// <summary>
        /// Members are keyed by hierarchy, level and name as built in CheckRules; sets and cell
        /// calculations by name alone; caches by arrival order.
        /// </summary>
        private MDXElementsCollection<WithMemberExpression> mvarMembers = new MDXElementsCollection<WithMemberExpression>();
        private MDXElementsCollection<WithSetExpression> mvarSets = new MDXElementsCollection<WithSetExpression>();
        private MDXElementsCollection<WithCacheExpression> mvarCaches = new MDXElementsCollection<WithCacheExpression>();
        private MDXElementsCollection<WithCellCalculationExpression> mvarCellCalculations = new MDXElementsCollection<WithCellCalculationExpression>();

        /// <summary>
        /// Definitions forward the next definition they meet to this method, so each one is
        /// appended here as a sibling and becomes CurrentArgument.
        /// </summary>
        public override void OnArgument(Expression Argument)
        {
            if (Argument is WithBaseExpression)
            {
                this.Arguments.Add(Argument);
                this.CurrentArgument = (WithBaseExpression)Argument;
            }
            else
            {
                base.OnArgument(Argument);
            }
        }

        /// <summary>
        /// Name indexing runs only when the base rule check passes. Duplicates it finds add
        /// messages but do not change the returned value, and the collections are added to without
        /// being cleared first.
        /// </summary>
        public override bool CheckRules()
        {
            bool tmpRetVal = base.CheckRules();
            if (tmpRetVal)
            {
                bool tmpErrorFound;
                Expressions.Expression tmpExpression;
                Expressions.MemberNameExpression tmpMemberName;
                string tmpKeyName;
                foreach (Expression e in Arguments)
                {
                    tmpErrorFound = false;
                    // Each named kind yields its name expression, which is used for message
                    // positions, and a MemberNameExpression that splits that name into parts.
                    if (e is WithMemberExpression || e is WithSetExpression || e is WithCellCalculationExpression)
                    {
                        if (e is WithMemberExpression)
                        {
                            tmpExpression = ((WithMemberExpression)e).NameExpression;
                            tmpMemberName = ((WithMemberExpression)e).Name;
                        }
                        else if (e is WithSetExpression)
                        {
                            tmpExpression = ((WithSetExpression)e).NameExpression;
                            tmpMemberName = ((WithSetExpression)e).Name;
                        }
                        else if (e is WithCellCalculationExpression)
                        {
                            tmpExpression = ((WithCellCalculationExpression)e).NameExpression;
                            tmpMemberName = ((WithCellCalculationExpression)e).Name;
                        }
                        else
                        {
                            tmpExpression = null;
                            tmpMemberName = null;
                        }
                        // A member key is the lower-case hierarchy plus "." unless the hierarchy
                        // is measures. Then comes the name alone when the level is
                        // "measureslevel", or otherwise the level, "." and the name, keeping their
                        // case. A name with Words [Measures] and [Profit] and a bare Profit both
                        // give "Profit" and so clash, while [Time].[Year].[Total] gives
                        // "time.Year.Total".
                        if (e is WithMemberExpression)
                        {
                            if (tmpMemberName.Hierarchy.ToLower() == "measures")
                                tmpKeyName = "";
                            else
                            {
                                tmpKeyName = tmpMemberName.Hierarchy.ToLower() + ".";
                            }
                            if (tmpMemberName.Level.ToLower() == "measureslevel")
                                tmpKeyName += tmpMemberName.Name;
                            else
                                tmpKeyName += tmpMemberName.Level + "." + tmpMemberName.Name;
                            if (mvarMembers.Contains(tmpKeyName))
                            {
                                DocumentRuleSet.Messages.Add(new ErrorDuplicateName("Member", tmpMemberName.Name, tmpExpression.Start, tmpExpression));
                                tmpErrorFound = true;
                            }
                            else
                            {
                                mvarMembers.Add(tmpKeyName, (WithMemberExpression)e);
                            }
                        }
                        else if (e is WithSetExpression)
                        {
                            // Sets, like cell calculations below, are keyed by name alone, with no
                            // hierarchy or level part.
                            tmpKeyName = tmpMemberName.Name;
                            if (mvarSets.Contains(tmpKeyName))
                            {
                                DocumentRuleSet.Messages.Add(new ErrorDuplicateName("Set", tmpKeyName, tmpExpression.Start, tmpExpression));
                                tmpErrorFound = true;
                            }
                            else
                            {
                                mvarSets.Add(tmpKeyName, (WithSetExpression)e);
                            }
                        }
                        else if (e is WithCellCalculationExpression)
                        {
                            tmpKeyName = tmpMemberName.Name;
                            if (mvarCellCalculations.Contains(tmpKeyName))
                            {
                                DocumentRuleSet.Messages.Add(new ErrorDuplicateName("Cell Calculation", tmpKeyName, tmpExpression.Start, tmpExpression));
                                tmpErrorFound = true;
                            }
                            else
                            {
                                mvarCellCalculations.Add(tmpKeyName, (WithCellCalculationExpression)e);
                            }
                        }
                        else
                        {
                            tmpKeyName = "";
                        }
                        // A definition already reported as a same-kind duplicate skips this step.
                        // Otherwise a key held by another kind, such as a set and a member both
                        // keyed "Profit", gives WarningDuplicateName naming both kinds, and the
                        // later definition stays out of Items.
                        if (!tmpErrorFound)
                        {
                            if (mvarItems.Contains(tmpKeyName))
                            {
                                DocumentRuleSet.Messages.Add(new WarningDuplicateName(tmpKeyName, MDXDocumentRuleSet.GetUserFriendlyTypeName(mvarItems[tmpKeyName]), MDXDocumentRuleSet.GetUserFriendlyTypeName(e), tmpExpression.Start, tmpExpression));
                                tmpErrorFound = true;
                            }
                            else
                            {
                                mvarItems.Add(tmpKeyName, (WithBaseExpression)e);
                            }
                        }
                    }
                    else if (e is WithCacheExpression)
                    {
                        // Caches carry no name here and are keyed "C1", "C2" and so on in arrival
                        // order, so they never clash.
                        mvarCaches.Add("C" + Convert.ToString(mvarCaches.Count + 1), (WithCacheExpression)e);
                    }

                }
            }
            return tmpRetVal;
        }

        internal MDXElementsCollection<Expression> Items
        {
            get
            {
                return this.mvarItems;
            }
        }
        public MDXElementsCollection<WithMemberExpression> Members
        {
            get
            {
                return this.mvarMembers;
            }
        }

        public MDXElementsCollection<WithSetExpression> Sets
        {
            get
            {
                return this.mvarSets;
            }
        }

        public MDXElementsCollection<WithCacheExpression> Caches
        {
            get
            {
                return this.mvarCaches;
            }
        }

        public MDXElementsCollection<WithCellCalculationExpression> CellCalculations
        {
            get
            {
                return this.mvarCellCalculations;
            }
        }
    }

    /// <summary>
    /// Reads hierarchy, level and name out of a definition's name expression without changing it.
    /// Each property recomputes from the wrapped expression on every call and drops any bracket
    /// pair around a part.
    /// </summary>
    public class MemberNameExpression
    {
        private Expression mvarExpression;
        public MemberNameExpression(Expression Expression)
        {
            this.mvarExpression = Expression;
        }

        /// <summary>
        /// Only a MemberExpression of two or more words has a hierarchy, namely its first word; any
        /// other expression, or a first word of "measureslevel", gives "measures".
        /// </summary>
        public string Hierarchy
        {
            get
            {
                if (mvarExpression is Expressions.MemberExpression)
                {
                    if (((Expressions.MemberExpression)mvarExpression).Words.Count > 1 )
                    {
                        Expressions.Expression tmpInput = ((Expressions.MemberExpression)mvarExpression).Words[0];
                        string tmpRetVal;
                        // A leading "[" is dropped, and a trailing "]" too when present, so
                        // "[Time]" gives "Time".
                        if (Expression.Left(tmpInput.Value , 1 ) == "[")
                        {
                            if (Expression.Right(tmpInput.Value , 1 ) == "]" )
                                tmpRetVal = Expression.Mid(tmpInput.Value , 2 , tmpInput.Value.Length  - 2 );
                            else
                                tmpRetVal = Expression.Mid(tmpInput.Value, 2, tmpInput.Value.Length - 1);
                        }
                        else
                        {
                            tmpRetVal = tmpInput.Value;
                        }
                        if (tmpRetVal.ToLower() == "measureslevel")
                            return "measures";
                        else
                            return tmpRetVal;
                    }
                    else
                    {
                        return "measures";
                    }
                }
                else
                {
                    return "measures";
                }
            }
        }

        /// <summary>
        /// Only a three-word MemberExpression has a named level, namely its middle word; two words,
        /// any other count and any other expression give "measureslevel", which CheckRules treats
        /// as no level.
        /// </summary>
        public string Level
        {
            get
            {
                if (mvarExpression is Expressions.MemberExpression)
                {
                    if (((Expressions.MemberExpression)mvarExpression).Words.Count == 2)
                        return "measureslevel";
                    else if (((Expressions.MemberExpression)mvarExpression).Words.Count == 3)
                    {
                        Expressions.Expression tmpInput = ((Expressions.MemberExpression)mvarExpression).Words[1];
                        string tmpRetVal;
                        if (Expression.Left(tmpInput.Value, 1) == "[")
                        {
                            if (Expression.Right(tmpInput.Value, 1) == "]")
                                tmpRetVal = Expression.Mid(tmpInput.Value, 2, tmpInput.Value.Length - 2);
                            else
                                tmpRetVal = Expression.Mid(tmpInput.Value, 2, tmpInput.Value.Length - 1);
                        }
                        else
                        {
                            tmpRetVal = tmpInput.Value;
                        }
                        return tmpRetVal;
                    }
                    else
                        return "measureslevel";
                }
                else
                {
                    return "measureslevel";
                }
            }
        }

        /// <summary>
        /// The last word of a two- or three-word MemberExpression; for any other word count or
        /// expression, the whole Value. A four-word name therefore returns its full text while
        /// Hierarchy still returns its first word.
        /// </summary>
        public string Name
        {
            get
            {
                Expression tmpInput;
                if (mvarExpression is Expressions.MemberExpression)
                {
                    if (((Expressions.MemberExpression)mvarExpression).Words.Count == 3)
                        tmpInput =  ((Expressions.MemberExpression)mvarExpression).Words[2];
                    else if (((Expressions.MemberExpression)mvarExpression).Words.Count == 2)
                        tmpInput =  ((Expressions.MemberExpression)mvarExpression).Words[1];
                    else
                        tmpInput =  mvarExpression;
                }
                else
                    tmpInput = mvarExpression;

                if (Expression.Left(tmpInput.Value, 1) == "[")
                {
                    if (Expression.Right(tmpInput.Value, 1) == "]")
                        return Expression.Mid(tmpInput.Value, 2, tmpInput.Value.Length - 2);
                    else
                        return Expression.Mid(tmpInput.Value, 2, tmpInput.Value.Length - 1);
                }
                else
                {
                    return tmpInput.Value;
                }
            }
        }
    }

    /// <summary>
    /// Adds no members; the definition classes derive from it so that WithExpression and each
    /// definition can recognise, with one type test, an incoming argument that starts a new
    /// definition.
    /// </summary>
    public abstract class WithBaseExpression : KeywordArgumentsExpression
    {
        public WithBaseExpression() : base() { ;}
        public WithBaseExpression(DocumentRuleSet RuleSet) : base(RuleSet) { ;}

    }

    public class WithMemberExpression : WithBaseExpression
    {
        public WithMemberExpression() : base() { m_InitRules(); }
        public WithMemberExpression(DocumentRuleSet DocumentRuleSet ) : base(DocumentRuleSet){ m_InitRules(); }

        /// <summary>
        /// Rule positions match OnRuleOk: 2 is the member name, 4 the formula with its candidate
        /// forms, and 5 the member properties.
        /// </summary>
        private void m_InitRules()
        {
            Rule tmpRule = new Rule("Calculated Keyword", true, 1, true);
            tmpRule.Add(new KeywordArgumentsExpression("calculated"));
            this.Rules.Add(tmpRule);
            tmpRule = new Rule("Member Keyword");
            tmpRule.Add(new KeywordExpression("member"));
            this.Rules.Add(tmpRule);
            tmpRule = new Rule("Member Name");
            tmpRule.Add(new WordExpression(""));
            tmpRule.Add(new MemberExpression());
            this.Rules.Add(tmpRule);
            tmpRule = new Rule("As Keyword");
            tmpRule.Add(new KeywordArgumentsExpression("as"));
            this.Rules.Add(tmpRule);
            tmpRule = new Rule("Member Expression");
            tmpRule.Add(new WordExpression(""));
            tmpRule.Add(new Expressions.QuotedFunctionExpression(true));
            tmpRule.Add(new MemberExpression(true));
            tmpRule.Add(new FunctionExpression(true));
            tmpRule.Add(new VirtualFunctionExpression(true));
            tmpRule.Add(new CaseExpression(true));
            tmpRule.Add(new StringExpression());
            tmpRule.Add(new AsExpression(true));
            tmpRule.Add(new ParameterExpression(""));
            this.Rules.Add(tmpRule);
            tmpRule = new Rule("Member properties", true);
            tmpRule.Add(new WithPropertiesExpression());
            this.Rules.Add(tmpRule);
        }

        /// <summary>
        /// A new definition is handed to the parent WithExpression, which is also made
        /// CurrentArgument, so that definition becomes a sibling rather than a child; without a
        /// parent it stays here. A delimiter starts a WithPropertiesExpression that receives the
        /// delimiter first and becomes current.
        /// </summary>
        public override void OnArgument(Expression Argument)
        {
            if (Argument is Expressions.WithBaseExpression )
            {
                this.CurrentArgument = this.ParentExpression;
                if (this.ParentExpression != null)
                    this.ParentExpression.OnArgument(Argument);
                else
                    base.OnArgument(Argument);
            }
            else if (Argument is DelimiterExpression)
            {
                WithPropertiesExpression tmpWithProperties = new WithPropertiesExpression();
                this.Arguments.Add(tmpWithProperties);
                tmpWithProperties.OnArgument(Argument);
                this.CurrentArgument = tmpWithProperties;
            }
            else if (Argument is KeywordArgumentsExpression)
            {
                // On an "as" after an earlier one, the arguments already here after the last
                // earlier "as" are fed into a new AsExpression and removed from this expression.
                // That AsExpression then takes the new "as", is appended and becomes current. With
                // member, X, as and A present, the result is member, X, as and an AsExpression
                // given A and the new "as". Without an earlier "as", the keyword is added
                // normally.
                AsExpression tmpMemberProperties = null;
                if (Argument.Value.ToLower() == "as")
                {
                    foreach (Expression e in this.Arguments)
                    {
                        // Each earlier "as" starts a new collector, so only the arguments after
                        // the last one are gathered.
                        if (tmpMemberProperties != null)
                            tmpMemberProperties.OnArgument(e);
                        if (e is KeywordArgumentsExpression && e.Value.ToLower() == "as")
                            tmpMemberProperties = new AsExpression(false);
                    }
                    if (tmpMemberProperties == null)
                        base.OnArgument(Argument);
                    else
                    {
                        // Only what the AsExpression kept in its own Arguments is removed from
                        // this expression.
                        foreach (Expression e in tmpMemberProperties.Arguments)
                        {
                            this.Arguments.Remove(e);
                        }
                        tmpMemberProperties.OnArgument(Argument);
                        this.Arguments.Add(tmpMemberProperties);
                        this.CurrentArgument = tmpMemberProperties;
                    }

                }
                else
                {
                    base.OnArgument(Argument);
                }
            }
            else
            {
                base.OnArgument(Argument);
            }
        }

        /// <summary>
        /// Cases follow rule positions: 2 name, 4 formula, 5 properties. The cast in case 5 relies
        /// on that rule offering only WithPropertiesExpression.
        /// </summary>
        public override bool OnRuleOk(int RuleIndex, Expression Expression)
        {
            switch (RuleIndex)
            {
                case 2:
                    this.mvarNameExpression = Expression;
                    break;
                case 4:
                    this.mvarFormulaExpression = Expression;
                    break;
                case 5:
                    this.mvarMemberPropertiesExpression = (WithPropertiesExpression)Expression;
                    break;
            }
            return base.OnRuleOk(RuleIndex, Expression);
        }

        private Expression mvarNameExpression;
        public Expression NameExpression
        {
            get
            {
                return this.mvarNameExpression;
            }
            // Puts the new expression at the old one's Index in Arguments, so a name must already
            // have been matched before this setter is used.
            set
            {
                int tmpIndex = mvarNameExpression.Index;
                Arguments.RemoveAt(tmpIndex);
                Arguments.Insert(tmpIndex, value);
                mvarNameExpression = value;
            }
        }
        /// <summary>
        /// Built fresh from the current name expression on every call; WithExpression.CheckRules
        /// uses it to form keys.
        /// </summary>
        internal Expressions.MemberNameExpression Name
        {
            get
            {
                return new MemberNameExpression(this.mvarNameExpression);
            }
        }

        private Expression mvarFormulaExpression;
        public Expression FormulaExpression
        {
            get
            {
                return this.mvarFormulaExpression;
            }
            // Same in-place swap as NameExpression, at the old formula's Index, so a formula must
            // already be matched.
            set
            {
                int tmpIndex = mvarFormulaExpression.Index;
                Arguments.RemoveAt(tmpIndex);
                Arguments.Insert(tmpIndex, value);
                mvarFormulaExpression = value;
            }
        }

        /// <summary>
        /// Starts as an empty WithPropertiesExpression, so the property is not null before the
        /// properties rule matches; OnRuleOk case 5 replaces it.
        /// </summary>
        private WithPropertiesExpression mvarMemberPropertiesExpression = new WithPropertiesExpression();
        public WithPropertiesExpression MemberPropertiesExpression
        {
            get
            {
                return this.mvarMemberPropertiesExpression;
            } 
        }
    }

    public class WithSetExpression : WithBaseExpression
    {
        public WithSetExpression() : base() { m_InitRules(); }
        public WithSetExpression(DocumentRuleSet DocumentRuleSet) : base(DocumentRuleSet) { m_InitRules(); }

        /// <summary>
        /// Rule positions match OnRuleOk: 1 is the set name and 3 the set expression with its
        /// candidate forms.
        /// </summary>
        private void m_InitRules()
        {
            Rule tmpRule = new Rule("set", false, -1);
            tmpRule.Add(new KeywordExpression("set"));
            this.Rules.Add(tmpRule);
            tmpRule = new Rule("set name", false, -1);
            tmpRule.Add(new WordExpression(""));
            this.Rules.Add(tmpRule);
            tmpRule = new Rule("as keyword", false, -1);
            tmpRule.Add(new KeywordArgumentsExpression("as"));
            this.Rules.Add(tmpRule);
            tmpRule = new Rule("set expression", false, -1);
            tmpRule.Add(new WordExpression(""));
            tmpRule.Add(new MemberExpression(true));
            tmpRule.Add(new Expressions.QuotedFunctionExpression(true));
            tmpRule.Add(new FunctionExpression(true));
            tmpRule.Add(new SetFunctionExpression(true));
            tmpRule.Add(new CaseExpression(true));
            tmpRule.Add(new VirtualFunctionExpression(false, false));
            tmpRule.Add(new AsExpression(true));
            tmpRule.Add(new ParameterExpression(""));
            this.Rules.Add(tmpRule);
        }

        public override bool OnRuleOk(int RuleIndex, Expression Expression)
        {
            switch (RuleIndex)
            {
                case 1:
                    this.mvarNameExpression = Expression;
                    break;
                case 3:
                    this.mvarFormulaExpression = Expression;
                    break;
            }
            return base.OnRuleOk(RuleIndex, Expression);
        }

        private Expression mvarNameExpression;
        public Expression NameExpression
        {
            get
            {
                return mvarNameExpression;
            }
        }
        internal Expressions.MemberNameExpression Name
        {
            get
            {
                return new MemberNameExpression(this.mvarNameExpression);
            }
        }

       

        private Expression mvarFormulaExpression;
        public Expression FormulaExpression
        {
            get
            {
                return this.mvarFormulaExpression;
            }
        }
        /// <summary>
        /// Routes arguments like WithMemberExpression.OnArgument, except that a delimiter gets no
        /// special handling and takes the default path.
        /// </summary>
        public override void OnArgument(Expression Argument)
        {
            if (Argument is Expressions.WithBaseExpression )
            {
                this.CurrentArgument = this.ParentExpression;
                if (this.ParentExpression != null )
                    this.ParentExpression.OnArgument(Argument);
                else
                    base.OnArgument(Argument);
            }
            else if (Argument is KeywordArgumentsExpression)
            {
                AsExpression tmpMemberProperties = null;
                if (Argument.Value.ToLower() == "as")
                {
                    foreach (Expression e in this.Arguments)
                    {
                        if (tmpMemberProperties != null)
                            tmpMemberProperties.OnArgument(e);
                        if (e is KeywordArgumentsExpression && e.Value.ToLower() == "as" )
                            tmpMemberProperties = new AsExpression(false);
                    }
                    if (tmpMemberProperties == null)
                    {
                        base.OnArgument(Argument);
                    }
                    else
                    {
                        foreach (Expression e in tmpMemberProperties.Arguments)
                        {
                            this.Arguments.Remove(e);
                        }
                        tmpMemberProperties.OnArgument(Argument);
                        this.Arguments.Add(tmpMemberProperties);
                        this.CurrentArgument = tmpMemberProperties;
                    }
                }
                else
                {
                    base.OnArgument(Argument);
                }
            }
            else
            {
                base.OnArgument(Argument);
            }
        }
    }

    public class WithCacheExpression : WithBaseExpression
    {
        public WithCacheExpression() : base() { m_InitRules(); } 
        public WithCacheExpression(DocumentRuleSet DocumentRuleSet) : base(DocumentRuleSet) { m_InitRules(); }

        /// <summary>
        /// A cache has no name rule: OnRuleOk keeps the expression from position 2, and
        /// WithExpression keys caches by arrival order.
        /// </summary>
        private void m_InitRules()
        {
            Rule tmpRule = new Rule("Cache keyword");
            tmpRule.Add(new KeywordExpression("cache"));
            this.Rules.Add(tmpRule);
            tmpRule = new Rule("As keyword");
            tmpRule.Add(new KeywordArgumentsExpression("as"));
            Rules.Add(tmpRule);
            tmpRule = new Rule("Cache expression");
            tmpRule.Add(new WordExpression(""));
            tmpRule.Add(new QuotedFunctionExpression(true));
            tmpRule.Add(new MemberExpression(true));
            tmpRule.Add(new FunctionExpression(true));
            tmpRule.Add(new VirtualFunctionExpression(true));
            tmpRule.Add(new ParameterExpression(""));
            Rules.Add(tmpRule);
        }

        public override bool OnRuleOk(int RuleIndex, Expression Expression)
        {
            switch (RuleIndex)
            {
                case 2:
                    this.mvarCacheExpression = Expression;
                    break;
            }
            return base.OnRuleOk(RuleIndex, Expression);
        }

        private Expression mvarCacheExpression;
        public Expression CacheExpression
        {
            get
            {
                return this.mvarCacheExpression;
            }
        }

        /// <summary>
        /// A new definition goes to the parent, which also becomes current, and a delimiter opens a
        /// WithPropertiesExpression as in WithMemberExpression; there is no "as" folding here.
        /// </summary>
        public override void OnArgument(Expression Argument)
        {
            if (Argument is WithBaseExpression)
            {
                this.CurrentArgument = this.ParentExpression;
                this.ParentExpression.OnArgument(Argument);
            }
            else if (Argument is DelimiterExpression)
            {
                WithPropertiesExpression tmpWithProperties = new WithPropertiesExpression();
                this.Arguments.Add(tmpWithProperties);
                tmpWithProperties.OnArgument(Argument);
                this.CurrentArgument = tmpWithProperties;
            }
            else
            {
                base.OnArgument(Argument);
            }
        }
    }
}
