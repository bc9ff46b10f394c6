/*
 * Parses text holding MDX documents: its single rule offers an MDXDocumentExpression, and
 * OnArgument appends every argument as is, bypassing the default routing. Load stops at the first
 * stage that leaves errors or is canceled.
 */
using System;
using System.Collections.Generic;
using System.Data;


namespace Calrivex.Lib.Expressions
{
    [Serializable]
    public class  MDXDocumentsExpression : ExpressionWithArguments
    {
        public MDXDocumentsExpression() : base(new MDXDocumentRuleSet() )
        {
            var tmp = new Rule("MDX Document", true, 0);
            tmp.Add(new MDXDocumentExpression(true));
            this.Rules.Add(tmp);
        }
        public virtual void Load(string MDX)
        {
            try
            {
                GetArguments(1, MDX);
                if (this.Canceled) return;
                if (DocumentRuleSet.Errors.Count > 0) return;
                DocumentRuleSet.ConvertOperators2Functions();
                if (this.Canceled) return;
                if (DocumentRuleSet.Errors.Count > 0) return;
                // Stack entries left after parsing are reported as unclosed: "Quoted" when the
                // start tag is a single quote, "Bracket" otherwise.
                foreach (Expressions.StackEntry s in DocumentRuleSet.Stack)
                {
                    if (this.Canceled) return;
                    string BracketType;
                    if (s.StartTag == "'" )
                        BracketType = "Quoted";
                    else
                        BracketType = "Bracket";
                    DocumentRuleSet.Messages.Add(new ErrorUnclosedSequence(BracketType, s.StartTag, s.Argument.Start, Expression.Mid(MDX, s.Argument.Start + 1, 100) + "...", s.Argument));
                }
                if (this.Canceled) return;
                if (DocumentRuleSet.Errors.Count > 0) return;
                // Rules are checked here before the parsed Value is compared with the input, the
                // reverse of the order in MDXDocumentExpression.Load.
                this.CheckRules();
                if (this.Value != MDX) DocumentRuleSet.Messages.Add(new ErrorParsingExpression("MDX"));
            }
            catch (System.Exception e)
            {
                DocumentRuleSet.Messages.Add(new ErrorException(e));
            }
        }
        public override void OnArgument(Expression Argument)
        {
            Arguments.Add(Argument);
        }

    }
}
