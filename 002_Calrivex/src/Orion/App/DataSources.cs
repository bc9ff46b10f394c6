/*
 * List of IBaza connections whose Default property locates or designates the one carrying the
 * Default flag. The getter returns the first flagged entry, or null if none is flagged.
 */
using System.Collections.ObjectModel;
using Calrivex.Lib.Objects;
using Calrivex.Lib.Storage;

namespace Calrivex.Orion.App{
    public class DataSources : Lista<IBaza>{
        public IBaza Default{
            get{
                IBaza def = null;

                foreach (IBaza baza in this){
                    if (baza.Default){
                        def = baza;
                        break;
                    }
                }

                return def;
            }
            // Flags the value and adds it if absent, then unflags only the first other flagged
            // entry. A null value throws on the first line.
            set{
                value.Default = true;
                if (!((Collection<IBaza>) this).Contains(value)) Add(value);

                foreach (IBaza baza in this){
                    if (baza.Default && baza != value){
                        baza.Default = false;
                        break;
                    }
                }
            }
        }
    }
}
