/*
 * Wraps one data container, set at construction and replaceable through Data, so it can serve as a
 * data source and provider.
 */
#region using

using System;

#endregion

namespace Calrivex.Lib.WinControls.Repository.Classes
{
	public class DataSource : Calrivex.Lib.Core.IDataSource, Calrivex.Lib.Core.IDataContainerProvider, Calrivex.Lib.Core.IDataStructureProvider, IDisposable
	{
		private Calrivex.Lib.Core.IDataContainer data;

		public DataSource(Calrivex.Lib.Core.IDataContainer container)
		{
			data = container;
		}
		
		public Calrivex.Lib.Core.IDataContainer Data {
			get {
				return data;
			}
			set {
				data = value;
			}
		}

		/// <summary>
		/// No structure is exposed: reads return null and any assignment throws
		/// NotSupportedException.
		/// </summary>
		public object DataStructure {
			get {
				return null;
			}
			set {
				throw new System.NotSupportedException();
			}
		}

		public void Dispose()
		{
		}
	}
}
