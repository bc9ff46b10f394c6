/*
 * Handler for a drop on a named zone, with its drag data.
 */
using System.Windows.Forms;

namespace Calrivex.Lib.WinControls.Editors
{
	internal delegate void DropZoneDrop(string zoneName, DragEventArgs e);
}
