/*
 * Holds a caller-supplied observable collection of ObjectInfo items, exposes it through a
 * getter-only property, and provides an overridable hook for raising property-change
 * notifications.
 */
using System.Linq.Expressions;
using System.ComponentModel;

namespace Calrivex.Lib.Core.ViewModels
{
	public class ObjectBrowserViewModel : INotifyPropertyChanged
	{
		private readonly ObservableCollectionEx<ObjectInfo> objects;
		public event PropertyChangedEventHandler PropertyChanged;

		public ObjectBrowserViewModel(ObservableCollectionEx<ObjectInfo> objects)
		{
			this.objects = objects;
		}

		public ObservableCollectionEx<ObjectInfo> Objects { get { return objects; } }

		protected virtual void OnPropertyChanged(string propertyName)
		{
			// Raises PropertyChanged only when at least one handler is subscribed, passing this
			// view model as the sender.
			if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
