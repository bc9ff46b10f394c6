/*
 * Event signatures for a pivot grid: axis changes with element, axis and hierarchy function
 * collections, element list changes, selection and double-click on an OLAP element.
 */
using Calrivex.Lib.Olap.Mdx.Generator;

namespace Calrivex.Lib.WinControls
{
	public delegate void AxisChanged(
		object sender,
		IMdxDesignCollection axisElements,
		IMdxDesignCollection axisFunctions,
		IMdxDesignCollection hierarchyFunctions);

	public delegate void ElementListChanged(
		object sender,
		IMdxDesignCollection elements);

	public delegate void ElementSelected();

	public delegate void ElementDoubleClick(
		Lib.Olap.Core.IOlapElement element);

}
