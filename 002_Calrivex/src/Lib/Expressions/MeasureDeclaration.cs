/*
 * Defines parser expressions for declaration statements: keyword-led definitions for measures,
 * dimensions, levels and members, a parameter declaration that collects name, type, default value
 * and source, and a case-insensitive parameter collection. Each definition class builds its
 * ordered Rules in the constructor, keyword first and then name. When a delimiter argument
 * arrives, a definition hands control back to its ParentExpression so the enclosing expression
 * keeps parsing. ParameterDeclaration fills its fields from OnRuleOk results and from the stream
 * of arguments passed to OnArgument, and Parameters stores finished declarations by lower-cased
 * name.
 */
using System;
using System.Collections.Generic;

namespace Calrivex.Lib.Expressions
{
    public class MeasureDefinition : KeywordArgumentsExpression
    {
        public MeasureDefinition()
            : base()
        {
            // The keyword rule is added before the name rule, so rule index 0 is the keyword and
            // index 1 is the name.
            Rule r = new Rule("Measure keyword", false, -1, false);
            r.Add(new KeywordExpression("measure"));
            Rules.Add(r);
            
            r = new Rule("Measure name", false, -1, false);
            r.Add(new WordExpression(""));
            r.Add(new MemberExpression(true));
            Rules.Add(r);
            
        }

        public override void OnArgument(Expression Argument)
        {
            // A delimiter ends this definition. Control moves to the parent and the delimiter is
            // forwarded to it, so the parent handles the separator instead of this definition
            // taking it as another argument.
            if (Argument is DelimiterExpression)
            {
                CurrentArgument = ParentExpression;
                CurrentArgument.OnArgument(Argument);
            }
            else
                base.OnArgument(Argument);
        }
    }

    public class DimensionDefinition : KeywordArgumentsExpression
    {
        public DimensionDefinition()
            : base()
        {
            Rule r = new Rule("Dimension Keyword", false, -1, false);
            r.Add(new KeywordExpression("dimension"));
            Rules.Add(r);

            r = new Rule("Dimension Name", false, -1, false);
            r.Add(new WordExpression(""));
            r.Add(new MemberExpression(true));
            // Unlike the measure, level and member definitions, the dimension name rule also holds
            // a FunctionExpression.
            r.Add(new FunctionExpression(true));
            Rules.Add(r);
        }

        public override void OnArgument(Expression Argument)
        {
            if (Argument is DelimiterExpression)
            {
                CurrentArgument = ParentExpression;
                CurrentArgument.OnArgument(Argument);
            }
            else
                base.OnArgument(Argument);
        }
    }

    public class LevelDefinition : KeywordArgumentsExpression
    {
        public LevelDefinition()
            : base()
        {
            Rule r = new Rule("Level Keyword", false, -1, false);
            r.Add(new KeywordExpression("level"));
            Rules.Add(r);

            r = new Rule("Level Name", false, -1, false);
            r.Add(new WordExpression(""));
            r.Add(new MemberExpression(true));
            Rules.Add(r);
        }

        public override void OnArgument(Expression Argument)
        {
            if (Argument is DelimiterExpression)
            {
                CurrentArgument = ParentExpression;
                CurrentArgument.OnArgument(Argument);
            }
            else
                base.OnArgument(Argument);
        }
    }

    public class MemberDefinition : KeywordArgumentsExpression
    {
        public MemberDefinition()
            : base()
        {
            Rule r = new Rule("Member Keyword", false, -1, false);
            r.Add(new KeywordExpression("member"));
            Rules.Add(r);

            r = new Rule("Member Name", false, -1, false);
            r.Add(new WordExpression(""));
            r.Add(new MemberExpression(true));
            Rules.Add(r);
        }

        public override void OnArgument(Expression Argument)
        {
            if (Argument is DelimiterExpression)
            {
                CurrentArgument = ParentExpression;
                CurrentArgument.OnArgument(Argument);
            }
            else
                base.OnArgument(Argument);
        }
    }

    /// <summary>
    /// Holds a single keyword rule and no name rule, and inherits OnArgument unchanged, so
    /// delimiters are not passed back to the parent here.
    /// </summary>
    public class ActionExpression : KeywordArgumentsExpression
    {
        public ActionExpression()
            : base()
        {
            Rule r = new Rule("Action Keyword", false, -1, false);
            r.Add(new KeywordExpression("member"));
            Rules.Add(r);
        }
    }

    /// <summary>
    /// Parameter declaration made of a name, an optional 'as', then a datatype and default value.
    /// Its fields are set either by the three-string constructor or during parsing through OnRuleOk
    /// and OnArgument.
    /// </summary>
    public class ParameterDeclaration : ExpressionWithArguments
    {
        private ParameterExpression mvarParameter;
        private Expression mvarType;
        private Expression mvarDefaultValue;

        /// <summary>
        /// mvarValue is the current value and starts out as the default value; assigning
        /// ParameterValue replaces it and leaves DefaultValue unchanged. mvarSource is set only by
        /// rule index 3 in OnRuleOk.
        /// </summary>
        private Expression mvarValue;
        private Expression mvarSource;


        public ParameterDeclaration() { }

        public ParameterDeclaration(bool DeclarationOnly) 
        {

            // With DeclarationOnly true, no rules are added. Otherwise rule 0 is the name, rule 1
            // is the 'as' keyword and rule 2 is the datatype and default value, matching the
            // indexes that OnRuleOk switches on.
            if (!DeclarationOnly)
            {
                Rule ar = new Rule("Name", false, -1, false);
                ar.Add(new ParameterExpression(""));
                Rules.Add(ar);

                ar = new Rule("As keyword", true, -1, false);
                ar.Add(new KeywordArgumentsExpression("as"));
                Rules.Add(ar);

                ar = new Rule("Datatype, default value ", false, -1, false);
                ar.Add(new VirtualFunctionExpression(true));
                Rules.Add(ar);
            }
        }

        public ParameterDeclaration(string Name, string type, string value)
        {
            mvarParameter = new ParameterExpression(Name);
            mvarType = new KeywordExpression(type);
            mvarDefaultValue = new WordExpression(value);
            // Value and default start as the same expression object; only ParameterValue's setter
            // later separates them.
            mvarValue = mvarDefaultValue;
        }

        /// <summary>
        /// Set once OnArgument has seen a second primary argument after the name. From then on, an
        /// 'as' or ',' ends this declaration.
        /// </summary>
        private bool mvarWasAs = false;

        public ParameterExpression Name
        {
            get
            {
                return mvarParameter;
            }
        }

        public Expression Type
        {
            get { return mvarType; }
        }

        public Expression DefaultValue
        {
            get { return mvarDefaultValue; }
        }

        public string ParameterValue
        {
            get { return mvarValue.Value; }
            // The string is parsed into a new expression through ExpressionWithArguments.TryParse,
            // and the getter reads that expression's Value. If mvarValue is null, as after the
            // parameterless constructor, the getter throws NullReferenceException.
            set { mvarValue = ExpressionWithArguments.TryParse(typeof(ExpressionWithArguments), value);}
        }
        public Expression ValueExpression
        {
            get { return mvarValue; }
        }

        public Expression Source { get { return mvarSource; } }
        

        public override bool OnRuleOk(int RuleIndex, Expression Expression)
        {
            switch (RuleIndex)
            {

                case 0:
                    // The name rule's result is cast to ParameterExpression, so any other
                    // expression type throws InvalidCastException here.
                    mvarParameter = (ParameterExpression)Expression;
                    break;

                case 2:

                    // The first primary argument becomes the type, but only while mvarType is
                    // still null, so a type set by the three-string constructor is kept. Each
                    // later primary that is not an operator overwrites both the default value and
                    // the current value, so the last one wins. Example: arguments Integer, an
                    // operator and 5 give Type Integer and DefaultValue 5.
                    foreach (Expression arg in ((FunctionExpression)Expression).Arguments)
                    {
                        if (arg is PrimaryExpression)
                        {
                            if (mvarType == null)
                            {
                                mvarType = arg;
                            }
                            else
                            {
                                if (arg is OperatorExpression)
                                    continue;

                                mvarDefaultValue = arg;
                                mvarValue = arg;
                            }
                        }
                    }

                    break;

                case 3:

                    // Here the first primary is only skipped, not stored. The last later
                    // non-operator primary becomes Source.
                    Expression firstPrimary = null;

                    foreach (Expression arg in ((FunctionExpression)Expression).Arguments)
                    {
                        if (arg is PrimaryExpression)
                        {
                            if (firstPrimary == null)     
                            {
                                firstPrimary = arg;
                            }
                            else
                            {
                                if (arg is OperatorExpression)
                                    continue;
                                mvarSource = arg;
                            }
                        }
                    }

                    break;
            }
            return base.OnRuleOk(RuleIndex, Expression);
        }

        public override void OnArgument(Expression Argument)
        {
            if (Argument is PrimaryExpression)
            {
                if (mvarWasAs)
                {
                    // The comparison with 'as' ignores case, while ',' must match exactly. Either
                    // one closes this declaration and is forwarded to the parent to handle.
                    if(Argument.Value.ToLower() == "as" || Argument.Value == ",")
                    {
                        CurrentArgument = ParentExpression;
                        ParentExpression.OnArgument(Argument);
                    }
                    else
                    {
                        base.OnArgument(Argument);
                    }
                }
                else
                {
                    // The first primary argument is cast and kept as the name, and the next one
                    // switches on mvarWasAs. Both are still passed to the base handler.
                    if(mvarParameter == null)
                        mvarParameter = (ParameterExpression)Argument;
                    else
                        mvarWasAs = true;
                    base.OnArgument(Argument);
                }
            }
            else
                base.OnArgument(Argument);
        }
    }

    /// <summary>
    /// Keys are the lower-cased parameter names, so lookups, Contains and Remove ignore case, and
    /// Keys returns the lower-cased forms.
    /// </summary>
    public class Parameters : System.Collections.Generic.IEnumerable<ParameterDeclaration>
    {
        private System.Collections.Generic.Dictionary<string, ParameterDeclaration> mvarDictionary = new System.Collections.Generic.Dictionary<string, ParameterDeclaration>();

        public void Add(ParameterDeclaration Item)
        {
            // Dictionary.Add throws ArgumentException when a parameter with the same name in any
            // casing is already stored. Item.Name must be set.
            mvarDictionary.Add(Item.Name.Value.ToLower(), Item);
        }

        public ParameterDeclaration this[string Name]
        {
            get
            {
                // A missing name throws KeyNotFoundException, so call Contains first when the name
                // may be absent.
                return mvarDictionary[Name.ToLower()];
            }
        }

        public int Count
        {
            get
            {
                return mvarDictionary.Count;
            }
        }

        public bool Contains(string Name)
        {
            return mvarDictionary.ContainsKey(Name.ToLower());
        }

        public System.Collections.Generic.ICollection<string> Keys
        {
            get
            {
                return mvarDictionary.Keys;
            }
        }

        public void Remove(string Name)
        {
            mvarDictionary.Remove(Name.ToLower());
        }

        public void Clear()
        {
            mvarDictionary.Clear();
        }

        #region IEnumerable<ParameterDeclaration> Members

        System.Collections.Generic.IEnumerator<ParameterDeclaration> System.Collections.Generic.IEnumerable<ParameterDeclaration>.GetEnumerator()
        {
            return mvarDictionary.Values.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return mvarDictionary.Values.GetEnumerator();
        }

        #endregion
    }
}
