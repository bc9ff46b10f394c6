using System;
using System.Collections.Generic;

namespace Calrivex.Lib.Expressions
{
    /// <summary>
    /// One step of an expression's grammar: the expressions listed are the alternatives that may
    /// stand at this place. An argument matches an alternative of the same type whose Value is empty
    /// or equal to the argument's text. After a match parsing goes on at GotoRule, or at the next
    /// rule when GotoRule is -1; MakeNextNecessary makes the rule jumped to required.
    /// </summary>
    [Serializable]
    public class Rule : List<Expression>
    {
        private string mvarRuleName;
        private bool mvarIsOptional;
        private int mvarGotoRule;
        private bool mvarMakeNextNecessary;

        public Rule(string RuleName, bool IsOptional = false, int GotoRule = -1, bool MakeNextNecessary = false)
        {
            mvarRuleName = RuleName;
            mvarIsOptional = IsOptional;
            mvarGotoRule = GotoRule;
            mvarMakeNextNecessary = MakeNextNecessary;
        }

        public string RuleName
        {
            get
            {
                return mvarRuleName;
            }
        }

        public bool IsOptional
        {
            get
            {
                return mvarIsOptional;
            }
            set
            {
                mvarIsOptional = value;
            }
        }

        public int GotoRule
        {
            get
            {
                return mvarGotoRule;
            }
            set
            {
                mvarGotoRule = value;
            }
        }

        public bool MakeNextNecessary
        {
            get
            {
                return mvarMakeNextNecessary;
            }
            set
            {
                mvarMakeNextNecessary = value;
            }
        }
    }
}
