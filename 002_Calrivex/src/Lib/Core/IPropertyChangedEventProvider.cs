/*
 * Exposes the standard PropertyChanged event without inheriting INotifyPropertyChanged.
 */
using System.ComponentModel;

namespace Calrivex.Lib.Core
{
    public interface IPropertyChangedEventProvider
    {
        event PropertyChangedEventHandler PropertyChanged;
    }
}
