/*
 * Parses a parameterised MDX text made of a "cp_mdx" keyword, comma-separated parameter
 * declarations, an "as" keyword and an MDX document, using the rule list built in the constructor.
 * As rules match, OnRuleOk keeps the matched MDX document and records each parameter declaration
 * by name in mvarParameters. Load runs the parse and reports parse and unclosed-bracket problems.
 * It then checks every parameter's default value for references that lead back to the same
 * parameter. CompiledDocument later walks a copy of the stored document and replaces each declared
 * parameter reference with a copy of that parameter's value expression.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Calrivex.Lib.Expressions
{
    public class CPMDX : Expressions.Document
    {
        /// <summary>
        /// Set by OnRuleOk when either MDX Document rule matches and null until then, so Document
        /// and CompiledDocument depend on a prior Load.
        /// </summary>
        private Expressions.MDXDocumentExpression mvarDocument;
        /// <summary>
        /// Filled only by OnRuleOk: the first declaration of a name is kept, and later ones with
        /// the same name raise ErrorDuplicateName instead of being added.
        /// </summary>
        private Expressions.Parameters mvarParameters = new Expressions.Parameters();

        /// <summary>
        /// Rules are added in order, and their positions are the RuleIndex values OnRuleOk switches
        /// on: 1 and 5 are the two MDX Document rules and 2 is Parameter.
        /// </summary>
        public CPMDX():base(new MDXDocumentRuleSet())
        {
            Rule tmpRule = new Rule("cp_mdx", true, 2);
            tmpRule.Add(new KeywordArgumentsExpression("cp_mdx"));
            this.Rules.Add(tmpRule);
            tmpRule = new Rule("MDX Document", true, 6);
            tmpRule.Add(new Expressions.MDXDocumentExpression(true));
            this.Rules.Add(tmpRule);
            tmpRule = new Rule("Parameter", true, 3);
            tmpRule.Add(new Expressions.ParameterDeclaration(true));
            this.Rules.Add(tmpRule);
            tmpRule = new Rule(",", true, 2, true);
            tmpRule.Add(new Expressions.DelimiterExpression(","));
            this.Rules.Add(tmpRule);
            tmpRule = new Rule("As keyword", false, -1, true);
            tmpRule.Add(new KeywordArgumentsExpression("as"));
            this.Rules.Add(tmpRule);
            tmpRule = new Rule("MDX Document", false);
            tmpRule.Add(new Expressions.MDXDocumentExpression(true));
            this.Rules.Add(tmpRule);
            tmpRule = new Rule(" ",true);
            tmpRule.Add(new Expressions.SpaceExpression(""));
            this.Rules.Add(tmpRule);
        }

        public Parameters Parameters
        {
            get
            {
                return this.mvarParameters;
            }
        }

        /// <summary>
        /// A bare ParameterExpression is wrapped in a new ParameterDeclaration. The declaration is
        /// parented to this document, appended to Arguments and made CurrentArgument, and then it
        /// receives the parameter as its first argument. All other arguments take the default path.
        /// </summary>
        public override void OnArgument(Expression Argument)
        {
            if (Argument is ParameterExpression)
            {
                ParameterDeclaration tmpDeclaration = new ParameterDeclaration(false);
                tmpDeclaration.ParentExpression = this;
                Arguments.Add(tmpDeclaration);
                this.CurrentArgument = tmpDeclaration;
                tmpDeclaration.OnArgument(Argument);
            }
            else
            {
                base.OnArgument(Argument);
            }
        }

        /// <summary>
        /// Any exception raised during the steps becomes an ErrorException message, so callers read
        /// DocumentRuleSet.Messages rather than catching. Cancellation is checked between stages
        /// and inside the bracket loop, and an early return skips every later check, including the
        /// parameter cycle check.
        /// </summary>
        public override void Load(string MDX)
        {
            try
            {
                if (this.Canceled) return;
                this.GetArguments(1, MDX);
                if (this.Canceled) return;
                DocumentRuleSet.ConvertOperators2Functions();
                if (this.Canceled) return;
                if (this.Value != MDX) DocumentRuleSet.Messages.Add(new ErrorParsingExpression("MDX"));
                if (DocumentRuleSet.Errors.Count == 0 )
                {
                    // Entries still on the stack after parsing are openings that were never
                    // closed. Each one gives ErrorUnclosedSequence with its start tag, its
                    // position, and up to 100 characters of text from that point followed by
                    // "...".
                    foreach (Expressions.StackEntry s in DocumentRuleSet.Stack)
                    {
                        if (this.Canceled) return;
                        DocumentRuleSet.Messages.Add(new ErrorUnclosedSequence("bracket", s.StartTag, s.Argument.Start, Expression.Mid(MDX, s.Argument.Start + 1, 100) + "...", s.Argument));
                    }
                }
                if (DocumentRuleSet.Errors.Count == 0 )
                {
                    this.CheckRules();
                }
                Expressions.ParameterDeclaration tmpDeclaration;
                bool tmpOk;
                Dictionary<string, string> tmpParameterNames = new Dictionary<string, string>();
                // This cycle check runs even when earlier stages reported errors. Each parameter
                // is checked on its own, with a dictionary seeded with its own name, so a
                // self-reference is caught. Every member of a cycle also gets its own
                // ErrorInfiniteLoop: if a defaults to a reference to b and b defaults to a,
                // checking a walks a, b, a and fails, and checking b fails the same way.
                foreach (string tmpName in this.mvarParameters.Keys)
                {
                    tmpOk = true;
                    tmpDeclaration = this.mvarParameters[tmpName];
                    tmpParameterNames.Clear();
                    tmpParameterNames.Add(tmpName, tmpName);

                    tmpOk = this.m_ParametersCheckFor(tmpParameterNames, tmpDeclaration.DefaultValue);
                    if (!tmpOk)
                    {
                        DocumentRuleSet.Messages.Add(new ErrorInfiniteLoop("parameter " + tmpName));
                    }
                }
            }
            catch (System.Exception e)
            {
                DocumentRuleSet.Messages.Add(new ErrorException(e));
            }
        }
        /// <summary>
        /// Depth-first walk of Expression. It returns false as soon as a parameter reference
        /// repeats a name already in Dictionary; otherwise it adds that parameter's name, follows
        /// its default value and removes the name again, so Dictionary holds only the current
        /// chain. Names are compared in lower case. References to undeclared
        /// parameters are passed over without error.
        /// </summary>
        private bool m_ParametersCheckFor(Dictionary<string, string> Dictionary, Expression Expression)
        {
            bool tmpRetVal = false;
            if (Expression is ParameterExpression)
            {
                if (Dictionary.ContainsKey(Expression.Value.ToLower()))
                {
                    return false;
                }
                else
                {
                    if (this.mvarParameters.Contains(Expression.Value.ToLower()))
                    {
                        Dictionary.Add(Expression.Value.ToLower(), Expression.Value.ToLower());
                        tmpRetVal = this.m_ParametersCheckFor(Dictionary, this.mvarParameters[Expression.Value.ToLower()].DefaultValue);
                        if (!tmpRetVal)
                            return false;
                        Dictionary.Remove(Expression.Value.ToLower());
                    }
                }
            }
            // A null expression matches neither type test and returns true, so a parameter with no
            // default value passes. Arguments are searched in order, and the first failure ends
            // the walk.
            if (Expression is ExpressionWithArguments)
            {
                foreach (Expressions.Expression e in ((ExpressionWithArguments)Expression).Arguments)
                {
                    tmpRetVal = m_ParametersCheckFor(Dictionary, e);
                    if (!tmpRetVal) return tmpRetVal;
                }
            }
            return true;
        }

        public MDXDocumentExpression Document
        {
            get
            {
                return this.mvarDocument;
            }
        }

        /// <summary>
        /// Case 2 takes the first ParameterExpression among the declaration's arguments as its
        /// name; a declaration without one is neither stored nor reported. The cast relies on rule
        /// 2 offering only ParameterDeclaration. The base result is returned in every case.
        /// </summary>
        public override bool OnRuleOk(int RuleIndex, Expression Expression)
        {
            ParameterExpression tmpParamName = null;
            switch (RuleIndex)
            {
                case 2:
                    foreach (Expressions.Expression e in ((ParameterDeclaration)Expression).Arguments)
                    {
                        if (e is ParameterExpression)
                        {
                            tmpParamName = (ParameterExpression)e;
                            break;
                        }
                    }
                    if (tmpParamName != null )
                    {
                        if (this.mvarParameters.Contains(tmpParamName.Value))
                        {
                            DocumentRuleSet.Messages.Add(new Expressions.ErrorDuplicateName("Parameter", tmpParamName.Value, Expression.Start, Expression));
                        }
                        else
                        {
                            this.mvarParameters.Add((ParameterDeclaration)Expression);
                        }
                    }
                    break;
                case 1:
                    this.mvarDocument = (Expressions.MDXDocumentExpression)Expression;
                    break;
                case 5:
                    this.mvarDocument = (MDXDocumentExpression)Expression;
                    break;
            }
            return base.OnRuleOk(RuleIndex, Expression);
        }

        /// <summary>
        /// Walks a Copy() of the stored document by NextExpression. Each ParameterExpression whose
        /// lower-case name is declared is replaced, at its Index in the parent's Arguments, by a
        /// copy of the declaration's ValueExpression. The walk resumes at that copy, so a value
        /// that is itself a parameter reference is replaced in turn. An undeclared reference adds
        /// ErrorInvalidExpression and is left in place.
        /// </summary>
        public MDXDocumentExpression CompiledDocument
        {
            get
            {
                MDXDocumentExpression tmpRet = (MDXDocumentExpression)this.mvarDocument.Copy();
                MDXDocumentExpression tmpDocument = (MDXDocumentExpression)tmpRet.Copy();
                Expression tmpArgument;
                ExpressionWithArguments tmpParent;
                Expression tmpExpression = tmpDocument;
                while (tmpExpression != null)
                {
                    if (tmpExpression is Expressions.ParameterExpression)
                    {
                        if (this.mvarParameters.Contains(tmpExpression.Value.ToLower()))
                        {
                            tmpArgument = this.mvarParameters[tmpExpression.Value].ValueExpression.Copy();
                            tmpParent = tmpExpression.ParentExpression;
                            tmpExpression.ParentExpression.Arguments[tmpExpression.Index] = tmpArgument;
                            // The inserted copy takes over the replaced reference's parent, so it
                            // sits in the tree where that node was.
                            tmpArgument.ParentExpression = tmpParent;
                            tmpExpression = tmpArgument;

                        }
                        else
                        {
                            DocumentRuleSet.Messages.Add(new ErrorInvalidExpression(tmpExpression.Value, tmpExpression.Start, "hellou" , tmpExpression));
                            tmpExpression = tmpExpression.NextExpression;
                        }
                    }
                    else
                    {
                        tmpExpression = tmpExpression.NextExpression; 
                    }
                }
                return tmpDocument;
            }
        }
    }
}
