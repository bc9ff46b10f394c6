/*
 * Lists the show, hide, restore and only modes for the designer and editor panes, and the
 * interfaces through which a control exposes its commands and its MDX transformation commands.
 */
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.Olap.Structure;

namespace Calrivex.Lib.WinControls.Commands
{
	public enum DesignerAndEditorEnum
	{
		Automatic,
		DesignerAndEditorHide,
		DesignerAndEditorShow,
		DesignerHide,
		DesignerOnly,
		DesignerShow,
		DesignerRestore,
		EditorHide,
		EditorOnly,
		EditorShow,
		EditorRestore,
		/// <summary>
		/// Each analysis in a document of its own, with its designer and editor.
		/// </summary>
		MultipleDocuments
	}

	public interface ICommandProvider
	{
		CommandCollection Commands { get; set; }
	}
}

namespace Calrivex.Lib.WinControls.Commands.Mdx
{
	internal interface IMdxTransformationProvider : IInitializationProvider
	{
		/// <summary>
		/// Takes the OLAP structure, a target coordinate and a coordinate set, and returns a bool.
		/// </summary>
		bool Initialize(IOlapStructure structure, Coord target, Coords coords);
		MdxTransformCommands Commands { get; set; }
	}
}
