/*
 * Models one MDX statement. The parameterless constructor lists its parts in order (use library,
 * create, with, select, from, where, cell properties), and the parse fills Arguments with
 * whichever of them matched. OnRuleOk classifies the statement as Create or Select. When the
 * document sits inside a FunctionExpression as a subselect, OnRuleOk also reports parts a
 * subselect may not carry. The part properties search Arguments for the first expression of each
 * type, and Load drives the parse and turns its problems into messages on DocumentRuleSet.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Calrivex.Lib.Expressions
{
    [Serializable]
    public class MDXDocumentExpression : Document
    {
        /// <summary>
        /// Rule positions are the RuleIndex values OnRuleOk uses: 0 use library, 1 create, 2 with,
        /// 3 select, 4 from, 5 where, 6 cell properties.
        /// </summary>
        public MDXDocumentExpression() : base(new MDXDocumentRuleSet())
        {
            Rule tmpRule = new Rule("Use Library", true,-1);
            tmpRule.Add(new UseLibraryExpression(true));
            this.Rules.Add(tmpRule);
            tmpRule = new Rule("Create expression", true,6);
            tmpRule.Add(new MDXCreateExpression(true));
            this.Rules.Add(tmpRule);
            tmpRule = new Rule("With expression", true, 3, true);
            tmpRule.Add(new WithExpression());
            this.Rules.Add(tmpRule);
            tmpRule = new Rule("Select expression", false, 4, true);
            tmpRule.Add(new SelectExpression());
            this.Rules.Add(tmpRule);
            tmpRule = new Rule("From expression", false, -1,false);
            tmpRule.Add(new FromExpression());
            this.Rules.Add(tmpRule);
            tmpRule = new Rule("Where expression", true, -1, false);
            tmpRule.Add(new WhereExpression());
            this.Rules.Add(tmpRule);
            tmpRule = new Rule("Cell properties", true, -1);
            tmpRule.Add(new CellPropertiesExpression());
            this.Rules.Add(tmpRule);

        }
        /// <summary>
        /// Registers no rules and does not read its argument; this is the form placed as a
        /// candidate inside other rule lists, such as those of CPMDX and MDXDocumentsExpression.
        /// </summary>
        public MDXDocumentExpression(bool DeclarationOnly) : base() { ;}

        public enum TypeEnum { Select, Create, Alter, Drop, Unknown }

        /// <summary>
        /// Stays Unknown until OnRuleOk sees a create, with or select part; nothing in this class
        /// ever assigns Alter or Drop.
        /// </summary>
        private TypeEnum mvarDocumentType = TypeEnum.Unknown;
        public TypeEnum DocumentType
        {
            get
            {
                return this.mvarDocumentType;
            }
        }

        /// <summary>
        /// In a subselect the type is set to Select on every call. There, a use library, create,
        /// with or cell properties part with non-empty text adds ErrorInvalidExpression naming that
        /// part. At top level, a create part sets Create and stores its expression for
        /// CreateExpression, a with or select part sets Select, and the last of these calls decides
        /// the type.
        /// </summary>
        public override bool OnRuleOk(int RuleIndex, Expression Expression)
        {
            if (this.ParentExpression is FunctionExpression) // Select Expression 
            {
                this.mvarDocumentType = TypeEnum.Select;
                switch (RuleIndex)
                {
                    case 0:
                        if (Expression.Value != "")
                            DocumentRuleSet.Messages.Add(new ErrorInvalidExpression("Use Library", "Select Expression", Expression.Start, Expression.PreviousExpression.Value, Expression));
                        break;
                    case 1:
                        if (Expression.Value != "")
                            DocumentRuleSet.Messages.Add(new ErrorInvalidExpression("Create", "Select Expression", Expression.Start, Expression.PreviousExpression.Value, Expression));
                        break;
                    case 2:
                        if (Expression.Value != "")
                            DocumentRuleSet.Messages.Add(new ErrorInvalidExpression("With", "Select Expression", Expression.Start, Expression.PreviousExpression.Value, Expression));
                        break;
                    case 6:
                        if (Expression.Value != "")
                            DocumentRuleSet.Messages.Add(new ErrorInvalidExpression("Cell Properties", "Document End", Expression.Start, Expression.PreviousExpression.Value, Expression));
                        break;
                }   
            }
            else
            {
                switch (RuleIndex)
                {
                    case 1:
                        this.mvarDocumentType = TypeEnum.Create;
                        this.mvarCreateExpression = (MDXCreateExpression)Expression;
                        break;
                    case 2:
                        this.mvarDocumentType = TypeEnum.Select;
                        break;
                    case 3:
                        this.mvarDocumentType = TypeEnum.Select ;
                        break;
                }
            }
            return base.OnRuleOk(RuleIndex, Expression);
        }

        private MDXCreateExpression mvarCreateExpression = null;
        public MDXCreateExpression CreateExpression
        {
            get
            {
                return this.mvarCreateExpression;
            }
        }

        public bool IsSubselect
        {
            get
            {
                return this.ParentExpression is FunctionExpression;
            }
        }

        /// <summary>
        /// The word "properties", in any letter case, starts a new CellPropertiesExpression that
        /// holds the word as a keyword and is appended and made CurrentArgument; every other
        /// argument takes the default path.
        /// </summary>
        public override void OnArgument(Expression Argument)
        {
            if (Argument is WordExpression)
            {
                if (Argument.Value.ToLower() == "properties")
                {
                    CellPropertiesExpression tmpProperties = new CellPropertiesExpression();
                    tmpProperties.Arguments.Add(new KeywordArgumentsExpression(Argument.Value));
                    this.Arguments.Add(tmpProperties);
                    this.CurrentArgument = tmpProperties;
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
        /// Each part accessor returns the first argument of its type, or null when the parse
        /// produced none.
        /// </summary>
        public WithExpression WithExpression
        {
            get
            {
                foreach (Expression e in Arguments )
                {
                    if (e is WithExpression)
                        return (WithExpression)e;
                }
                return null;
            }
        }

        public SelectExpression SelectExpression
        {
            get
            {
                foreach (Expression e in Arguments)
                {
                    if (e is SelectExpression)
                        return (SelectExpression)e;
                }
                return null;
            }
            set
            {
                SelectExpression tmpExp = null;
                foreach (Expression e in Arguments)
                {
                    if (e is SelectExpression)
                    {
                        tmpExp = (SelectExpression)e;
                        break;
                    }
                }
                // A new select is appended only when none exists yet; otherwise it replaces the
                // old one in place.
                if (tmpExp == null)
                {
                    tmpExp = value;
                    Arguments.Add(tmpExp);
                }
                else
                {
                    // Writing into the old position keeps the select in the same place among the
                    // other parts.
                    Arguments[Arguments.IndexOf(tmpExp)] = value;
                    value.ParentExpression = this;
                }
            }

        }

        public FromExpression FromExpression
        {
            get
            {
                foreach (Expression e in Arguments)
                {
                    if (e is FromExpression)
                        return (FromExpression)e;
                }
                return null;
            }
        }

        public WhereExpression WhereExpression
        {
            get
            {
                foreach (Expression e in Arguments)
                {
                    if (e is WhereExpression)
                        return (WhereExpression)e;
                }
                return null;
            }
        }

        /// <summary>
        /// Never returns null: without a cell properties part it returns a fresh, empty
        /// CellPropertiesExpression that is not added to Arguments, so changes made to it do not
        /// reach the document.
        /// </summary>
        public Expressions.CellPropertiesExpression CellProperties
        {
            get
            {
                foreach (Expression e in Arguments)
                {
                    if (e is CellPropertiesExpression)
                        return (CellPropertiesExpression)e;
                }
                return new CellPropertiesExpression();
            }
        }

        /// <summary>
        /// Null or empty text returns at once without any message, and no parameter check follows.
        /// Later stages run only while not canceled. Bracket and rule checks run only while the
        /// rule set reports no errors, and any exception becomes an ErrorException message.
        /// </summary>
        public override void Load(string MDX)
        {
            try
            {
                if (this.Canceled) return;
                if (String.IsNullOrEmpty(MDX)) return;
                GetArguments(1, MDX);
                if (this.Canceled) return;
                DocumentRuleSet.ConvertOperators2Functions();
                if (this.Canceled) return;
                if (this.Canceled) return;
                if (this.Value != MDX) DocumentRuleSet.Messages.Add(new ErrorParsingExpression("MDX"));
                if (DocumentRuleSet.Errors.Count == 0)
                {
                    foreach (Expressions.StackEntry s in DocumentRuleSet.Stack)
                    {
                        if (this.Canceled) return;
                        DocumentRuleSet.Messages.Add(new ErrorUnclosedSequence("bracket", s.StartTag, s.Argument.Start, Expression.Mid(MDX, s.Argument.Start + 1, 100) + "...", s.Argument));
                    }
                }
                if (DocumentRuleSet.Errors.Count == 0)
                {
                    this.CheckRules();
                }
            }
            catch (System.Exception e)
            {
                DocumentRuleSet.Messages.Add(new ErrorException(e));
            }
        }
    }
}
