/*
 * A command that returns a stored object unchanged when executed, with Key, Caption and
 * Description set by one of several constructors.
 */
namespace Calrivex.Lib.Extensions
{
    public class LiteralCommand : CommandBase
    {
        private object data;

        public LiteralCommand() : base()
        {
            Key = "LiteralCommand";
            Caption = "Literal";
            Description = "Literal";
        }

        public LiteralCommand(string caption, string description) : base()
        {
            Key = "LiteralCommand";
            // Caption and description are written to the fields directly rather than through the
            // properties that the other constructors use.
            this.caption = caption;
            this.description = description;

        }

         public LiteralCommand(string key, string caption, string description)
            : base()
        {
            Key = key;
            Caption = caption;
            Description = description;

        }

         public LiteralCommand(object o)
             : this()
        {
            Data = o;
        }

        public object Data
        {
            get { return data; }
            set { data = value; }
        }

        /// <summary>
        /// args is ignored; the result is whatever Data holds, or null if it was never set.
        /// </summary>
        public override object Execute(object args)
        {
            return data;
        }
    }
}
