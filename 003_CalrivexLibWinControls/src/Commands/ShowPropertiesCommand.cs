/*
 * Opens a properties form for one target object. The target comes either from a constructor or
 * from Initialize. Initialize accepts only a Coord whose element type is not Unknown, and it sets
 * the command status to match the result. Execute does nothing when there is no target. Otherwise
 * it builds the form around a one-element array holding the target.
 */
namespace Calrivex.Lib.WinControls.Commands
{
	using Calrivex.Lib.Extensions;
	
	using Calrivex.Lib.WinControls.Forms;
	
	public class ShowPropertiesCommand : CommandBase, IInitializationProvider
	{		
        private System.Windows.Forms.IWin32Window wndParent;

        private bool isInitialized = false;
        
		public ShowPropertiesCommand()
		{
			this.Key = "ShowPropertiesCommand";
			this.Caption = i18n.Language.WINCTRL_ShwPropCom_Capt;
			this.Description = i18n.Language.WINCTRL_ShwPropCom_Des;			
		}
		
		public ShowPropertiesCommand( object target) : this()
		{
			this.target = target;
		}

        public ShowPropertiesCommand(object target, System.Windows.Forms.IWin32Window wndParent) : this()
        {
            this.target = target;
            this.wndParent = wndParent;
        }

		public override object Execute( object args)
		{
			if ( target != null)
			{
                FrmOlapElementProperties frm = new FrmOlapElementProperties(new object[] { target });

                // When the parent is a Control, the form opens modeless and owned by that parent.
                // Any other parent, or no parent, gives a modal dialog.
                if (this.wndParent != null && this.wndParent is System.Windows.Forms.Control)
                {
                    frm.Show(this.wndParent);
                }
                else
                {
                    frm.ShowDialog();
                }
            }

			return null;
		}

        #region IInitializationProvider Members

        public void Initialize(object target)
        {
            // The target is cleared first. A call with anything but a usable Coord therefore
            // leaves the command with no target and Disabled, even if a constructor had set one.
            this.target = null;

            if (target != null && target is Calrivex.Lib.Olap.Data.Coord)
            {
                Calrivex.Lib.Olap.Data.Coord coord = (Calrivex.Lib.Olap.Data.Coord)target;

                // Coordinates of type Unknown are never shown; they leave the command disabled.
                if (coord.ElementType != Olap.Data.CoordType.Unknown)
                    this.target = coord;
            }

            // IsInitialized becomes true whatever the outcome; only CommandStatus tells the
            // enabled and disabled cases apart.
            this.isInitialized = true;
            CommandStatus = (this.target != null ? CommandStatusEnum.Initialized : CommandStatusEnum.Disabled);
        }

        public bool IsInitialized
        {
            get
            {
                return this.isInitialized;
            }
            set
            {
                this.isInitialized = value;
            }
        }

        #endregion
    }
}
