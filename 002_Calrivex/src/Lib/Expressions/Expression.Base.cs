using System;
using System.Collections.Generic;

namespace Calrivex.Lib.Expressions
{
    /// <summary>
    /// Base of every node of the parse tree. A node holds its text in Value; its place in the text
    /// (Start) and among its siblings (Index) follow from the tree, so moving nodes keeps them right.
    /// The static members are the VB-style helpers the translated parser code uses.
    /// </summary>
    [Serializable]
    public class Expression
    {
        public const char vbLf = '\n';
        public const char vbCr = '\r';
        public const char vbTab = '\t';
        public const string vbQuote = "\"";

        private string mvarValue = "";
        private ExpressionWithArguments mvarParentExpression;

        #region "Constructors"
        public Expression()
        {
        }
        public Expression(string Expression)
        {
            mvarValue = Expression;
        }
        #endregion "Constructors"

        /// <summary>
        /// The text of the expression.
        /// </summary>
        public virtual string Value
        {
            get
            {
                return mvarValue;
            }
            set
            {
                mvarValue = value;
            }
        }

        public ExpressionWithArguments ParentExpression
        {
            get
            {
                return mvarParentExpression;
            }
            set
            {
                mvarParentExpression = value;
            }
        }

        /// <summary>
        /// Position among the parent's arguments, -1 without a parent.
        /// </summary>
        public int Index
        {
            get
            {
                if (mvarParentExpression == null) return -1;
                return mvarParentExpression.Arguments.IndexOf(this);
            }
        }

        /// <summary>
        /// 0-based position of the expression in the text of the root expression: the parent's start
        /// plus the length of the siblings before it.
        /// </summary>
        public int Start
        {
            get
            {
                if (mvarParentExpression == null) return 0;
                int start = mvarParentExpression.Start;
                foreach (Expression sibling in mvarParentExpression.Arguments)
                {
                    if (sibling == this) break;
                    if (sibling.Value != null) start += sibling.Value.Length;
                }
                return start;
            }
        }

        /// <summary>
        /// The expression before this one in a walk of the tree in text order: the last, deepest
        /// argument of the previous sibling, or the parent for a first argument.
        /// </summary>
        public Expression PreviousExpression
        {
            get
            {
                if (mvarParentExpression == null) return null;
                int index = Index;
                if (index <= 0) return mvarParentExpression;
                Expression previous = mvarParentExpression.Arguments[index - 1];
                while (previous is ExpressionWithArguments && ((ExpressionWithArguments)previous).Arguments.Count > 0)
                {
                    ExpressionWithArguments withArguments = (ExpressionWithArguments)previous;
                    previous = withArguments.Arguments[withArguments.Arguments.Count - 1];
                }
                return previous;
            }
        }

        /// <summary>
        /// The expression after this one in a walk of the tree in text order: the first argument, or
        /// else the next sibling of this expression or of the nearest ancestor; null at the end.
        /// </summary>
        public Expression NextExpression
        {
            get
            {
                if (this is ExpressionWithArguments && ((ExpressionWithArguments)this).Arguments.Count > 0)
                {
                    return ((ExpressionWithArguments)this).Arguments[0];
                }
                if (mvarParentExpression == null) return null;
                return mvarParentExpression.NextOfChild(this);
            }
        }

        /// <summary>
        /// A copy that belongs to no parent.
        /// </summary>
        public virtual Expression Copy()
        {
            Expression copy = (Expression)this.MemberwiseClone();
            copy.mvarParentExpression = null;
            return copy;
        }

        /// <summary>
        /// Checks the expression against its rules; an expression without rules is always valid.
        /// </summary>
        public virtual bool CheckRules()
        {
            return true;
        }

        /// <summary>
        /// The nearest enclosing document, or null.
        /// </summary>
        protected Document FindDocument()
        {
            for (ExpressionWithArguments parent = mvarParentExpression; parent != null; parent = parent.ParentExpression)
            {
                if (parent is Document) return (Document)parent;
            }
            return null;
        }

        #region "VB helpers"
        /// <summary>
        /// Length characters from the 1-based position Start; shorter or empty past the end.
        /// </summary>
        public static string Mid(string Expression, int Start, int Length)
        {
            if (Expression == null || Length <= 0 || Start > Expression.Length) return "";
            if (Start < 1) Start = 1;
            if (Start - 1 + Length > Expression.Length) Length = Expression.Length - Start + 1;
            return Expression.Substring(Start - 1, Length);
        }

        public static string Left(string Expression, int Length)
        {
            if (Expression == null) return "";
            if (Length >= Expression.Length) return Expression;
            return Length <= 0 ? "" : Expression.Substring(0, Length);
        }

        public static string Right(string Expression, int Length)
        {
            if (Expression == null) return "";
            if (Length >= Expression.Length) return Expression;
            return Length <= 0 ? "" : Expression.Substring(Expression.Length - Length);
        }

        public static bool IsNumeric(string Expression)
        {
            double number;
            return Expression != null && double.TryParse(Expression, out number);
        }
        #endregion "VB helpers"
    }

    /// <summary>
    /// An expression the rules look at.
    /// </summary>
    [Serializable]
    public class PrimaryExpression : Expression
    {
        public PrimaryExpression()
        { }
        public PrimaryExpression(string Expression)
            : base(Expression)
        { }
    }

    /// <summary>
    /// An expression the rules pass over, such as white space or a comment.
    /// </summary>
    [Serializable]
    public class SecondaryExpression : Expression
    {
        public SecondaryExpression()
        { }
        public SecondaryExpression(string Expression)
            : base(Expression)
        { }
    }

    [Serializable]
    public class KeywordExpression : PrimaryExpression
    {
        public KeywordExpression()
        { }
        public KeywordExpression(string Expression)
            : base(Expression)
        { }
    }

    /// <summary>
    /// A parameter such as @p1.
    /// </summary>
    [Serializable]
    public class ParameterExpression : PrimaryExpression
    {
        public ParameterExpression()
        { }
        public ParameterExpression(string Expression)
            : base(Expression)
        { }
    }

    [Serializable]
    public class OperatorExpression : PrimaryExpression
    {
        private bool mvarIsUnary;

        public OperatorExpression(string Expression, bool IsUnary)
            : base(Expression)
        {
            mvarIsUnary = IsUnary;
        }

        /// <summary>
        /// True for an operator that takes only a right operand.
        /// </summary>
        public bool IsUnary
        {
            get
            {
                return mvarIsUnary;
            }
        }
    }

    [Serializable]
    public class BracketExpression : PrimaryExpression
    {
        public BracketExpression(string Expression)
            : base(Expression)
        { }
    }

    [Serializable]
    public class DelimiterExpression : PrimaryExpression
    {
        public DelimiterExpression(string Expression)
            : base(Expression)
        { }
    }

    [Serializable]
    public class MemberSeparatorExpression : PrimaryExpression
    {
        public MemberSeparatorExpression(string Expression)
            : base(Expression)
        { }
    }

    [Serializable]
    public class InvalidCharacterExpression : PrimaryExpression
    {
        public InvalidCharacterExpression(string Expression)
            : base(Expression)
        { }
    }

    [Serializable]
    public class SpaceExpression : SecondaryExpression
    {
        public SpaceExpression(string Expression)
            : base(Expression)
        { }
    }

    [Serializable]
    public class CommentaryExpression : SecondaryExpression
    {
        public CommentaryExpression(string Expression)
            : base(Expression)
        { }
    }
}
