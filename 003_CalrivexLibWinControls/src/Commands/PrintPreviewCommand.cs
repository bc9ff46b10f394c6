/*
 * Passes itself to its target document window's ExecuteCommand, which does the print preview;
 * Execute(object) ignores its argument and returns null. The target must be set to an
 * IDocumentWindow before execution.
 */
using System;
using Calrivex.Lib.Extensions;
using System.Xml.Serialization;
using System.ComponentModel;
using Calrivex.Orion.Documents;

namespace Calrivex.Lib.WinControls.Commands
{
    public class PrintPreviewCommand : CommandBase
    {
        #region Constructors
        public PrintPreviewCommand(Object target)
            : this()
        {
            this.target = target;
        }
        public PrintPreviewCommand()
            : base()
        {
            Key = "PrintPreviewCommand";
            Caption = i18n.Language.WINCTRL_PrntPrevCom_Capt;
            Description = i18n.Language.WINCTRL_PrntPrevCom_Des;
        }
        #endregion Constructors

        public override object Execute(object args)
        {
            Execute();
            return null;
        }

        /// <summary>
        /// shortcut method which passes the print preview command to the document handling its target
        /// </summary>
        public void Execute()
        {
            // A target that is not an IDocumentWindow makes this cast throw.
            IDocumentOperations dw = (IDocumentWindow)target;
            dw.ExecuteCommand(this);
        }
    }
}
