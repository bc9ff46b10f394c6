using System;
using System.ComponentModel;

namespace Calrivex.Lib.Core
{
    /// <summary>
    /// Base of the engine's objects: a SubParticle (identity, key, caption, description) that raises
    /// PropertyChanged. The listeners are not serialized, so a binary clone starts without them.
    /// </summary>
    [Serializable]
    public class Particle : SubParticle, IParticle, INotifyPropertyChanged
    {
        public Particle()
        {
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raising is skipped when no handler is subscribed.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
