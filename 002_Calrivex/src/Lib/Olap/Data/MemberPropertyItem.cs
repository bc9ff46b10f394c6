/*
 * Describes one member property with a caption, an axis index that defaults to -1 and a header
 * flag, on top of OlapDataItem. CompareTo orders items by caption, and ToString shows the caption.
 */
namespace Calrivex.Lib.Olap.Data
{
    /// <summary>
    /// This class describes the properties of a OLAP hierarchy member
    /// </summary>
    /// <projname>Calrivex.Lib.Olap</projname>
    public class MemberPropertyItem : OlapDataItem
    {
        int axis = -1;

        bool isHeader = false;

        public string Caption
        {
            get
            {
                return caption;
            }
            set
            {
                caption = value;
            }
        }

        public int Axis
        {
            get
            {
                return axis;
            }
            set
            {
                axis = value;
            }
        }

        /// <summary>
        /// Any item sorts after null. Otherwise captions are compared using the current culture, so
        /// Color comes before Size, and a null Caption on this item throws.
        /// </summary>
        public int CompareTo(MemberPropertyItem mpi)
        {
            if (mpi == null)
                return 1;
            else
                return Caption.CompareTo(mpi.Caption);
        }
        
        public bool IsHeader
        {
            get
            {
                return isHeader;
            }
            set
            {
                isHeader = value;
            }
        }
        public override string ToString()
        {
            return caption;
        }

        #region object initializers
        public MemberPropertyItem() { }
        #endregion
    }
}
