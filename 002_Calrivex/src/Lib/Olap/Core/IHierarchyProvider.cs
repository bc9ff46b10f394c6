using Calrivex.Lib.Olap.Structure;

namespace Calrivex.Lib.Olap.Core
{
    /// <summary>
    /// interface Hierarchy / Dimenzija koja se koristi kao "Default Dimnezija" ( pojam koji je ponekad potreban kao IOlapElement)
    /// Primjer od TimeDimenzije = Hijerarhija "Calendar Year - Calendar Semester - Calendar Quarter - Month - Accounting Term"
    /// </summary>
    public interface IHierarchyProvider
    {
        /// <summary>
        /// Geter koji dohvača naziv dimenzije kojoj pripada OlapElement (ako je isti input npr ime cube-a vraća null) 
        /// </summary>
        Hierarchy Hierarchy { get; }
    }
}
