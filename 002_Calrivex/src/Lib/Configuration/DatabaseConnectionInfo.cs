
/*
 * Holds a single Key and Value pair as public string fields.
 */
namespace Calrivex.Lib.Configuration {
	public class DatabaseConnectionInfo {

    public string Key;
		public string Value;

  }
}
