using System;
using System.ComponentModel;

namespace Calrivex.Merlin
{
    /// <summary>
    /// Base of the view models: raises PropertyChanged for a property name. The listeners are not
    /// serialized.
    /// </summary>
    [Serializable]
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
