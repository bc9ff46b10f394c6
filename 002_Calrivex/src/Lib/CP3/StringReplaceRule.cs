/*
 * Holds one string replacement rule made up of a replace type, the target text and the replacement
 * value. The plain properties apply no validation.
 */
namespace Calrivex.Lib.CP3
{
	public class StringReplaceRule
	{
		#region Fields
		StringReplaceType replaceType;

		string replaceTarget;

		string replaceValue;
		#endregion

		#region Properties
		public StringReplaceType ReplaceType
		{
			get { return replaceType; }
			set { replaceType = value; }
		}

		public string ReplaceTarget
		{
			get { return replaceTarget; }
			set { replaceTarget = value; }
		}

		public string ReplaceValue
		{
			get { return replaceValue; }
			set { replaceValue = value; }
		}
		#endregion
	}
}
