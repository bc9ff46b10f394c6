/*
 * One parameter of a Function: integer connector and operator codes, expression strings, a numeric
 * flag and a numeric value, all kept as keyed values. This class does not interpret the integer
 * codes. ToString writes each non-null stored value.
 */
namespace Calrivex.Meta.Document
{
    using Calrivex.Lib.Configuration;
    
    public class FunctionParameter : GenericConfiguration
    {

        #region Properties
        /// <summary>
        /// The value is a plain int; this class does not check its range.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual int ExpressionConnector
        {
            get { return GetValue<int>("ExpressionConnector"); }
            set { SetValue("ExpressionConnector", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual string Expression
        {
            get { return GetValue<string>("Expression"); }
            set { SetValue("Expression", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual bool IsNumeric
        {
            get { return GetValue<bool>("IsNumeric"); }
            set { SetValue("IsNumeric", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual int Operator
        {
            get { return GetValue<int>("Operator"); }
            set { SetValue("Operator", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual int ValueNumeric
        {
            get { return GetValue<int>("ValueNumeric"); }
            set { SetValue("ValueNumeric", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual string ValueExpression
        {
            get { return GetValue<string>("ValueExpression"); }
            set { SetValue("ValueExpression", value); }
        }

		[CalrivexIgnoreProperty]
		public virtual string MembersExpression
		{
			get { return GetValue<string>("MembersExpression"); }
			set { SetValue("MembersExpression", value); }
		}

		#endregion Properties

		#region Overrides
		/// <summary>
		/// Value types print in their default format, so IsNumeric set to true gives
		/// "IsNumeric:True;\r\n" and Operator set to 0 gives "Operator:0;\r\n".
		/// </summary>
		public override string ToString()
		{
			string result=string.Empty;
			foreach(string key in this.Values.Keys) {
				if (this.Values[key]==null)
					continue;
				result+=string.Format("{0}:{1};\r\n",key,this.Values[key].ToString());
			}
			return result;
		}
		#endregion Overrides

    }
}
