/*
 * Declares an empty sealed class in the AC.Controls namespace.
 */
using Calrivex.Lib.Core;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace AC.Controls
{
    public sealed class UtilityHelper
    {
    }
}
