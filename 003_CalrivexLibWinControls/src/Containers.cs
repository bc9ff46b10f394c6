/*
 * Delegates for changing a query parameter and creating a layout, plus enums for container docking
 * mode and dashboard panel grouping.
 */
namespace Calrivex.Lib.WinControls
{
	internal delegate void ChangeParameterDelegate(Calrivex.Lib.Olap.Core.Parameters.IQueryParameter parameter);

	internal delegate void CreateLayoutDelegate(Calrivex.Lib.Layout.ILayout layout);
}

namespace Calrivex.Lib.WinControls.Containers
{
	public enum ContainerDockingTypeEnum
	{
		ViewerOnly,
		InternalDocking,
		InternalFixed,
		ExternalDocking
	}

	public enum DashBoardPanelTypeEnum
	{
		GroupHorizontal,
		GroupVertical,
		Panel
	}
}
