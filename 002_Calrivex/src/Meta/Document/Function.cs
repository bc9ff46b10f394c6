/*
 * Describes one function definition: flags, names, expression texts and a list of
 * FunctionParameter, all kept as keyed values of GenericConfiguration. ToString expands the
 * parameter list element by element, and each element adds its own multi-line
 * FunctionParameter.ToString output. Other values are written as "key:value;".
 */
namespace Calrivex.Meta.Document
{
    using System.Collections.Generic;
    using Calrivex.Lib.Configuration;
    
    public class Function : GenericConfiguration
    {
        #region Properties
        /// <summary>
        /// Every property carries CalrivexIgnoreProperty.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual bool IsLocal
        {
            get { return GetValue<bool>("IsLocal"); }
            set { SetValue("IsLocal", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual string FunctionItemName
        {
            get { return GetValue<string>("FunctionItemName"); }
            set { SetValue("FunctionItemName", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual string FunctionName
        {
            get { return GetValue<string>("FunctionName"); }
            set { SetValue("FunctionName", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual bool StandardOrder
        {
            get { return GetValue<bool>("StandardOrder"); }
            set { SetValue("StandardOrder", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual string Expression
        {
            get { return GetValue<string>("Expression"); }
            set { SetValue("Expression", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual string WithExpression
        {
            get { return GetValue<string>("WithExpression"); }
            set { SetValue("WithExpression", value); }
        }

		[CalrivexIgnoreProperty]
		public virtual string HelperExpression
		{
			get { return GetValue<string>("HelperExpression"); }
			set { SetValue("HelperExpression", value); }
		}

        [CalrivexIgnoreProperty]
        public virtual IList<FunctionParameter> Parameters
        {
            get { return GetValue<IList<FunctionParameter>>("Parameters"); }
            set { SetValue("Parameters", value); }
        }
        #endregion Properties

        #region Overrides
        public override string ToString()
        {
            string result = string.Empty;
            foreach (string key in this.Values.Keys)
            {
                if (this.Values[key] == null)
                    continue;
                else if (this.Values[key] is IList<FunctionParameter>)
                {
                    result += string.Format("{0}:{1}", key, "\r\n");
                    // The count is read once and used both as the loop bound and as the index of
                    // the last element.
                    int s = ((IList<FunctionParameter>)this.Values[key]).Count;
                    for (int i = 0; i < s - 1; i++)
                        result += string.Format("[{0}]:{1} {2}, ", i, "\r\n", ((IList<FunctionParameter>)this.Values[key])[i].ToString());
                    // Three parameters give "[0]:\r\n p0, [1]:\r\n p1, [2]:\r\n p2;\r\n", and an
                    // empty list gives just ";\r\n" after the key line.
                    result += s <= 0 ? ";\r\n" : string.Format("[{0}]:{1} {2};{3}", s - 1, "\r\n", ((IList<FunctionParameter>)this.Values[key])[s - 1].ToString(), "\r\n");
                }
                else
                    result += string.Format("{0}:{1};\r\n", key, this.Values[key].ToString());
            }
            return result;
        }
        #endregion Overrides
    }
}
