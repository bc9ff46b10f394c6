/*
 * A StringWriter that reports UTF-8 as its encoding, so XML written through it declares utf-8
 * instead of the default UTF-16.
 */
using System.IO;
using System.Text;

namespace Calrivex.XmlSerialization
{
	public class Utf8StringWriter : StringWriter
	{
		#region Public Properties

		public override Encoding Encoding {
			get {
				return Encoding.UTF8;
			}
		}

		#endregion
		#region Constructors and Destructors

		public Utf8StringWriter()
		{
		}

		#endregion
	}
}
