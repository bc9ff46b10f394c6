/*
 * Opens an analysis provider in a new page of an analysis center control. The three-argument
 * constructor stores the control, the provider and the page caption, and also makes the control
 * the command's target. Execute passes the caption and provider to the control's AddPage and
 * returns whatever AddPage returns.
 */
namespace Calrivex.Lib.WinControls.Commands
{
	using Calrivex.Lib.Extensions;
	using Calrivex.Lib.Core;
	
	/// <summary>
	/// Description of ShowDocumentInNewTabPage.
	/// </summary>
	public class ShowDocumentInNewTabPage : CommandBase
	{
        private AnalysisCenterControl ac;
		
		private IAnalysisProvider viewer;
		
		public ShowDocumentInNewTabPage()
		{
			this.Key = "ShowViewerCommand";
			this.Caption = i18n.Language.WINCTRL_ShwDocNwTabCom_Capt;
			this.Description = i18n.Language.WINCTRL_ShwDocNwTabCom_Des;			
		}

        public ShowDocumentInNewTabPage( AnalysisCenterControl ac, IAnalysisProvider viewer, string caption)
        {
            this.viewer = viewer;
            
            this.ac = ac;

            this.caption = caption;

            this.target = this.ac;
        }

		public override object Execute( object args)
		{
            return this.ac.AddPage( this.caption, this.viewer);
		}
	}
}
