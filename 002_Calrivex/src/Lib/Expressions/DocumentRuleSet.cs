using System;
using System.Collections.Generic;

namespace Calrivex.Lib.Expressions
{
    /// <summary>
    /// What a document language declares (keywords, functions, sequences such as brackets, quotes
    /// and comments, operators) and what one parse collects: the messages and the stack of open
    /// brackets. The root expression of a parse holds the rule set; every node reaches it through
    /// ExpressionWithArguments.DocumentRuleSet.
    /// </summary>
    public class DocumentRuleSet
    {
        private Messages mvarMessages = new Messages();
        private Stack<StackEntry> mvarStack = new Stack<StackEntry>();
        private MDXElementsCollection<KeywordDeclaration> mvarKeywordDeclarations = new MDXElementsCollection<KeywordDeclaration>();
        private MDXElementsCollection<DoubleKeywordDeclaration> mvarDoubleKeywordDeclarations = new MDXElementsCollection<DoubleKeywordDeclaration>();
        private MDXElementsCollection<FunctionDeclaration> mvarFunctionDeclarations = new MDXElementsCollection<FunctionDeclaration>();
        private MDXElementsCollection<SequenceDeclaration> mvarSequenceDeclarations = new MDXElementsCollection<SequenceDeclaration>();
        private MDXElementsCollection<Operator2Function> mvarOperators2Functions = new MDXElementsCollection<Operator2Function>();

        #region "Messages"
        /// <summary>
        /// Every message of the parse, in the order they were raised.
        /// </summary>
        public Messages Messages
        {
            get
            {
                return mvarMessages;
            }
        }

        public Messages Errors
        {
            get
            {
                return m_GetMessages(ParserMessage.MessageTypeEnum.Error);
            }
        }

        public Messages Warnings
        {
            get
            {
                return m_GetMessages(ParserMessage.MessageTypeEnum.Warning);
            }
        }

        public Messages Information
        {
            get
            {
                return m_GetMessages(ParserMessage.MessageTypeEnum.Information);
            }
        }

        private Messages m_GetMessages(ParserMessage.MessageTypeEnum MessageType)
        {
            Messages messages = new Messages();
            foreach (ParserMessage message in mvarMessages)
            {
                if (message.MessageType == MessageType) messages.Add(message);
            }
            return messages;
        }
        #endregion "Messages"

        /// <summary>
        /// Brackets opened and not yet closed; the top is the innermost.
        /// </summary>
        public Stack<StackEntry> Stack
        {
            get
            {
                return mvarStack;
            }
        }

        #region "Declarations"
        public MDXElementsCollection<KeywordDeclaration> KeywordDeclarations
        {
            get
            {
                return mvarKeywordDeclarations;
            }
        }

        /// <summary>
        /// Two-word keywords keyed by their second word; filled by Prepare.
        /// </summary>
        public MDXElementsCollection<DoubleKeywordDeclaration> DoubleKeywordDeclarations
        {
            get
            {
                return mvarDoubleKeywordDeclarations;
            }
        }

        public MDXElementsCollection<FunctionDeclaration> FunctionDeclarations
        {
            get
            {
                return mvarFunctionDeclarations;
            }
        }

        public MDXElementsCollection<SequenceDeclaration> SequenceDeclarations
        {
            get
            {
                return mvarSequenceDeclarations;
            }
        }

        public MDXElementsCollection<Operator2Function> Operators2Functions
        {
            get
            {
                return mvarOperators2Functions;
            }
        }
        #endregion "Declarations"

        /// <summary>
        /// Derives the double keyword declarations from the keywords of two words, such as
        /// "non empty": the entry for "empty" lists "non" among its first words.
        /// </summary>
        public void Prepare()
        {
            foreach (KeywordDeclaration keyword in mvarKeywordDeclarations)
            {
                string[] words = keyword.Keyword.Split(' ');
                if (words.Length != 2) continue;
                if (!mvarDoubleKeywordDeclarations.Contains(words[1]))
                {
                    mvarDoubleKeywordDeclarations.Add(words[1], new DoubleKeywordDeclaration());
                }
                mvarDoubleKeywordDeclarations[words[1]].FirstWords[words[0].ToLower()] = keyword;
            }
        }

        /// <summary>
        /// Characters a word is made of.
        /// </summary>
        public virtual bool IsAlphaNumeric(char Character)
        {
            return char.IsLetterOrDigit(Character) || Character == '_';
        }

        public bool IsAlphaNumeric(string Character)
        {
            return !string.IsNullOrEmpty(Character) && IsAlphaNumeric(Character[0]);
        }

        /// <summary>
        /// The declared sequence that ends with EndTag, or null.
        /// </summary>
        public SequenceDeclaration GetSequenceFromEndTag(string EndTag)
        {
            foreach (SequenceDeclaration sequence in mvarSequenceDeclarations)
            {
                if (sequence.EndTag == EndTag) return sequence;
            }
            return null;
        }

        /// <summary>
        /// Handles a word the tokenizer has read (or a comma) and returns the index where reading
        /// goes on. This base keeps a comma as a delimiter, a declared keyword as a keyword and any
        /// other word as a word.
        /// </summary>
        public virtual int HandleKeywordArgument(ExpressionWithArguments Argument, string Keyword, string Expression, int CharIndex)
        {
            if (Keyword == ",")
            {
                Argument.CurrentArgument.OnArgument(new DelimiterExpression(","));
                return CharIndex + 1;
            }
            if (mvarKeywordDeclarations.Contains(Keyword))
                Argument.CurrentArgument.OnArgument(new KeywordExpression(Keyword));
            else
                Argument.CurrentArgument.OnArgument(new WordExpression(Keyword));
            return CharIndex;
        }

        /// <summary>
        /// Turns every operator the tokenizer met into a VirtualFunctionExpression that holds the
        /// left operand, the operator and the right operand (a unary operator has no left operand).
        /// A binary operator with nothing to its left but a bracket, delimiter or another operator is
        /// a sign, as in "x * -1"; signs bind tightest. The other operators are taken in the order of
        /// their declaration, so earlier declared operators bind tighter: "a = b and c" becomes
        /// ((a = b) and c). Unary operators and signs are taken from right to left so they can nest.
        /// </summary>
        public void ConvertOperators2Functions()
        {
            foreach (Operator2Function function in mvarOperators2Functions)
            {
                if (function.IsUnary) continue;
                for (int i = function.Occurance.Count - 1; i >= 0; i--)
                {
                    OperatorExpression operatorExpression = function.Occurance[i];
                    if (operatorExpression.ParentExpression != null && m_LeftOperandIndex(operatorExpression) < 0)
                    {
                        m_Convert(operatorExpression, true);
                        function.Occurance.RemoveAt(i);
                    }
                }
            }
            foreach (Operator2Function function in mvarOperators2Functions)
            {
                if (function.IsUnary) function.Occurance.Reverse();
                foreach (OperatorExpression operatorExpression in function.Occurance)
                {
                    m_Convert(operatorExpression, function.IsUnary);
                }
                function.Occurance.Clear();
            }
        }

        /// <summary>
        /// Index of the operand left of the operator among the parent's arguments, or -1.
        /// </summary>
        private static int m_LeftOperandIndex(OperatorExpression Operator)
        {
            ExpressionWithArguments parent = Operator.ParentExpression;
            int operatorIndex = parent.Arguments.IndexOf(Operator);
            if (operatorIndex <= 0) return -1;
            Expression left = parent.FindLeftOperand(operatorIndex);
            int leftIndex = parent.Arguments.IndexOf(left);
            if (leftIndex < operatorIndex && left is PrimaryExpression
                && !(left is OperatorExpression || left is BracketExpression
                    || left is DelimiterExpression || left is MemberSeparatorExpression))
                return leftIndex;
            return -1;
        }

        private static void m_Convert(OperatorExpression Operator, bool IsUnary)
        {
            ExpressionWithArguments parent = Operator.ParentExpression;
            if (parent == null) return;
            int operatorIndex = parent.Arguments.IndexOf(Operator);
            // Words regrouped by a double keyword no longer hold the operator itself.
            if (operatorIndex < 0) return;

            int firstIndex = operatorIndex;
            if (!IsUnary)
            {
                firstIndex = m_LeftOperandIndex(Operator);
                if (firstIndex < 0)
                {
                    firstIndex = operatorIndex;
                    IsUnary = true;
                }
            }
            int lastIndex = Math.Max(operatorIndex, parent.Arguments.IndexOf(parent.FindRightOperand(operatorIndex)));

            VirtualFunctionExpression virtualFunction = new VirtualFunctionExpression(IsUnary, false);
            for (int i = firstIndex; i <= lastIndex; i++)
            {
                virtualFunction.Arguments.Add(parent.Arguments[firstIndex]);
                parent.Arguments.RemoveAt(firstIndex);
            }
            parent.Arguments.Insert(firstIndex, virtualFunction);
        }
    }

    /// <summary>
    /// A keyword of the language; keywords of two words are written with one space.
    /// </summary>
    public class KeywordDeclaration
    {
        private string mvarKeyword;

        public KeywordDeclaration(string Keyword)
        {
            mvarKeyword = Keyword;
        }

        public string Keyword
        {
            get
            {
                return mvarKeyword;
            }
        }
    }

    /// <summary>
    /// The second word of two-word keywords, with the first words it may follow (lower case).
    /// </summary>
    public class DoubleKeywordDeclaration
    {
        private Dictionary<string, KeywordDeclaration> mvarFirstWords = new Dictionary<string, KeywordDeclaration>();

        public Dictionary<string, KeywordDeclaration> FirstWords
        {
            get
            {
                return mvarFirstWords;
            }
        }
    }

    public class FunctionDeclaration
    {
        private string mvarName;
        private List<ArgumentDeclaration> mvarArguments = new List<ArgumentDeclaration>();

        public string Name
        {
            get
            {
                return mvarName;
            }
            set
            {
                mvarName = value;
            }
        }

        public List<ArgumentDeclaration> Arguments
        {
            get
            {
                return mvarArguments;
            }
        }
    }

    /// <summary>
    /// An argument of a declared function and the expression type it is expected to have.
    /// </summary>
    public class ArgumentDeclaration
    {
        private string mvarName;
        private Type mvarType;

        public ArgumentDeclaration(string Name, Type Type)
        {
            mvarName = Name;
            mvarType = Type;
        }

        public string Name
        {
            get
            {
                return mvarName;
            }
        }

        public Type Type
        {
            get
            {
                return mvarType;
            }
        }
    }

    /// <summary>
    /// A text between a start and an end tag: brackets, quotes, identifiers, comments.
    /// </summary>
    public class SequenceDeclaration
    {
        /// <summary>
        /// What a start tag met inside the sequence does: Stack nests it, RaiseError reports it,
        /// CommitAll takes it as plain text.
        /// </summary>
        public enum NestingBehaviourEnum { Stack, RaiseError, CommitAll }

        private string mvarStartTag;
        private string mvarEndTag;
        private NestingBehaviourEnum mvarNestingBehaviour;

        public SequenceDeclaration(string StartTag, string EndTag, NestingBehaviourEnum NestingBehaviour)
        {
            mvarStartTag = StartTag;
            mvarEndTag = EndTag;
            mvarNestingBehaviour = NestingBehaviour;
        }

        public string StartTag
        {
            get
            {
                return mvarStartTag;
            }
        }

        public string EndTag
        {
            get
            {
                return mvarEndTag;
            }
        }

        public NestingBehaviourEnum NestingBehaviour
        {
            get
            {
                return mvarNestingBehaviour;
            }
        }
    }

    /// <summary>
    /// An operator (Function1) and the function it stands for (Function2). Occurance collects the
    /// operators met while parsing, for ConvertOperators2Functions.
    /// </summary>
    public class Operator2Function
    {
        private string mvarFunction1;
        private string mvarFunction2;
        private bool mvarIsUnary;
        private List<OperatorExpression> mvarOccurance = new List<OperatorExpression>();

        public Operator2Function(string Function1, string Function2, bool IsUnary = false)
        {
            mvarFunction1 = Function1;
            mvarFunction2 = Function2;
            mvarIsUnary = IsUnary;
        }

        public string Function1
        {
            get
            {
                return mvarFunction1;
            }
        }

        public string Function2
        {
            get
            {
                return mvarFunction2;
            }
        }

        public bool IsUnary
        {
            get
            {
                return mvarIsUnary;
            }
        }

        public List<OperatorExpression> Occurance
        {
            get
            {
                return mvarOccurance;
            }
        }
    }

    /// <summary>
    /// An open bracket: its start tag and the bracket expression, whose parent is the function the
    /// bracket opened.
    /// </summary>
    public class StackEntry
    {
        private string mvarStartTag;
        private Expression mvarArgument;

        public StackEntry(string StartTag, Expression Argument)
        {
            mvarStartTag = StartTag;
            mvarArgument = Argument;
        }

        public string StartTag
        {
            get
            {
                return mvarStartTag;
            }
        }

        public Expression Argument
        {
            get
            {
                return mvarArgument;
            }
        }
    }
}
