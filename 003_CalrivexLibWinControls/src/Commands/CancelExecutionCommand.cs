/*
 * Defines a serializable cancel command that reuses ExecuteCommand with its own key, caption and
 * description. The second constructor runs the first, then replaces the key and sets the
 * identification key.
 */
using System;
using Calrivex.i18n;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.WinControls.Viewers;
using CP = Calrivex.Lib.Core;
using Core = Calrivex.Lib.Core;
using Lib = Calrivex.Lib;
namespace Calrivex.Lib.WinControls.Commands {
	[Serializable]
	public class CancelExecutionCommand : ExecuteCommand, ICancelCommand {
		#region Constructors and destructor

		public CancelExecutionCommand()
			: base() {
			this.Key = "CancelExecutionCommand";
			this.Caption = Language.WINCTRL_CnclExeCom_Capt;
			this.Description = Language.WINCTRL_CnclExeCom_Des;
		}

		public CancelExecutionCommand(string key, string identificationKey)
			: this() {
			this.Key = key;
			this.Identification.Key = identificationKey;
		}
		#endregion
	}
}
