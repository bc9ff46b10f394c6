using System;
using System.Collections.Generic;

namespace Calrivex.Lib.Expressions
{
    /// <summary>
    /// A message of the parser: an error, a warning or information, with the character index it
    /// refers to, the text there and the expression concerned.
    /// </summary>
    public class ParserMessage
    {
        public enum MessageTypeEnum { Error, Warning, Information }

        private MessageTypeEnum mvarMessageType;
        private string mvarMessage;
        private int mvarCharIndex;
        private string mvarText;
        private Expression mvarExpression;

        public ParserMessage(MessageTypeEnum MessageType, string Message, int CharIndex, string Text, Expression Expression)
        {
            mvarMessageType = MessageType;
            mvarMessage = Message;
            mvarCharIndex = CharIndex;
            mvarText = Text;
            mvarExpression = Expression;
        }

        public MessageTypeEnum MessageType
        {
            get
            {
                return mvarMessageType;
            }
        }

        public string Message
        {
            get
            {
                return mvarMessage;
            }
        }

        public int CharIndex
        {
            get
            {
                return mvarCharIndex;
            }
        }

        /// <summary>
        /// The text at the place of the message.
        /// </summary>
        public string Text
        {
            get
            {
                return mvarText;
            }
        }

        public Expression Expression
        {
            get
            {
                return mvarExpression;
            }
        }
    }

    public class Messages : List<ParserMessage>
    {
    }

    public class ErrorInvalidExpression : ParserMessage
    {
        public ErrorInvalidExpression(string Found, string Expected, int CharIndex, string Text, Expression Expression)
            : base(MessageTypeEnum.Error, "Invalid expression '" + Found + "' at position " + CharIndex + ": " + Expected + " expected.", CharIndex, Text, Expression)
        { }
        public ErrorInvalidExpression(string Found, int CharIndex, string Text, Expression Expression)
            : base(MessageTypeEnum.Error, "Invalid expression '" + Found + "' at position " + CharIndex + ".", CharIndex, Text, Expression)
        { }
    }

    public class ErrorUnclosedSequence : ParserMessage
    {
        public ErrorUnclosedSequence(string SequenceType, string StartTag, int CharIndex, string Text, Expression Expression)
            : base(MessageTypeEnum.Error, "Unclosed " + SequenceType + " '" + StartTag + "' at position " + CharIndex + ".", CharIndex, Text, Expression)
        { }
    }

    public class ErrorSequenceClosedInInvalidBlock : ParserMessage
    {
        public ErrorSequenceClosedInInvalidBlock(string StartTag, int CharIndex, string Text, Expression Expression)
            : base(MessageTypeEnum.Error, "The sequence opened by '" + StartTag + "' is closed in another block at position " + CharIndex + ".", CharIndex, Text, Expression)
        { }
    }

    public class ErrorSequenceEndWithoutSequenceStart : ParserMessage
    {
        public ErrorSequenceEndWithoutSequenceStart(string EndTag, int CharIndex, string Text, Expression Expression)
            : base(MessageTypeEnum.Error, "'" + EndTag + "' at position " + CharIndex + " closes nothing that was opened.", CharIndex, Text, Expression)
        { }
    }

    public class ErrorInvalidCharacter : ParserMessage
    {
        public ErrorInvalidCharacter(string Character, int CharIndex, string Text, Expression Expression)
            : base(MessageTypeEnum.Error, "Invalid character '" + Character + "' at position " + CharIndex + ".", CharIndex, Text, Expression)
        { }
    }

    public class ErrorExpressionIsMissing : ParserMessage
    {
        public ErrorExpressionIsMissing(string Missing, int CharIndex, string Text, Expression Expression)
            : base(MessageTypeEnum.Error, Missing + " is missing at position " + CharIndex + ".", CharIndex, Text, Expression)
        { }
    }

    public class ErrorAxisGap : ParserMessage
    {
        public ErrorAxisGap(string AxisName, int CharIndex, string Text, Expression Expression)
            : base(MessageTypeEnum.Error, "Axis " + AxisName + " at position " + CharIndex + " follows a missing axis.", CharIndex, Text, Expression)
        { }
    }

    public class ErrorDuplicateName : ParserMessage
    {
        public ErrorDuplicateName(string Kind, string Name, int CharIndex, Expression Expression)
            : base(MessageTypeEnum.Error, Kind + " '" + Name + "' at position " + CharIndex + " is already defined.", CharIndex, "", Expression)
        { }
    }

    public class WarningDuplicateName : ParserMessage
    {
        public WarningDuplicateName(string Name, string ExistingKind, string NewKind, int CharIndex, Expression Expression)
            : base(MessageTypeEnum.Warning, NewKind + " '" + Name + "' at position " + CharIndex + " has the name of a " + ExistingKind + ".", CharIndex, "", Expression)
        { }
        public WarningDuplicateName(string Name, int CharIndex, Expression Expression)
            : base(MessageTypeEnum.Warning, "The name '" + Name + "' at position " + CharIndex + " is already in use.", CharIndex, "", Expression)
        { }
    }

    public class ErrorParsingExpression : ParserMessage
    {
        public ErrorParsingExpression(string What)
            : base(MessageTypeEnum.Error, "The " + What + " text could not be parsed completely.", 0, "", null)
        { }
    }

    public class ErrorInfiniteLoop : ParserMessage
    {
        public ErrorInfiniteLoop(string What)
            : base(MessageTypeEnum.Error, "Infinite loop in " + What + ".", 0, "", null)
        { }
    }

    public class ErrorException : ParserMessage
    {
        public ErrorException(Exception Exception)
            : base(MessageTypeEnum.Error, Exception.Message, 0, Exception.ToString(), null)
        { }
    }
}
