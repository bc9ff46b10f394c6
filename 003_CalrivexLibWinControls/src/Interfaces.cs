/*
 * Builds a layered contract for analysis controls. IAnalysisControlBase gathers the provider,
 * execution and identity interfaces with blocked, enabled and visible state; IOlapControlBase adds
 * initialization, the OLAP structure and a popup menu; IOlapControl adds drag and drop,
 * cancelling, export, focus and docking members whose names match System.Windows.Forms.Control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Calrivex.Lib.Core;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Olap.Structure;
using Calrivex.Lib.WinControls.Commands;

namespace Calrivex.Lib.WinControls
{
	public interface IAnalysisControlBase : IAnalysisProvider, ICommandProvider, IExecutableProvider, IExecutableObject, ISubParticle, IOID, IExecuteProvider, IDisposable
	{
		bool Blocked { get; set; }
		bool Enabled { get; set; }
		bool Visible { get; set; }
		event ExecutionRequestedDelegate OnExecutionRequested;
	}

	public interface IOlapControlBase : ISupportInitialize, IOlapStructureProvider, IAnalysisControlBase, IPopUpProvider
	{
		bool IsInitializing { get; }
	}

	public interface IOlapControl : IDropTarget, IOlapControlBase
	{
		bool AllowDrop { get; set; }
		bool AllowCancel { get; set; }
		IExecutableCommand CancelCommand { get; }
		void Invalidate();
		void Export();
		bool CanFocus { get; }
		bool Focused { get; }
		bool Focus();
		DockStyle Dock { get; set; }
		string Name { get; set; }
	}

	public interface IPopUp
	{
		event ExecutionRequestedDelegate OnExecutionRequested;
		/// <summary>
		/// Receives the initiator, a row and column, and the point at which to show.
		/// </summary>
		void Show(object initiator, int row, int col, Point point);
		bool Enabled { get; set; }
	}

	public interface IPopUpProvider
	{
		IPopUp PopMenu { get; set; }
	}
}
