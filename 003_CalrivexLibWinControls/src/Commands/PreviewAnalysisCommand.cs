/*
 * Shows an executable object, passed as the Execute argument, in the target control. On an
 * analysis canvas it adds a page, lays the object out in it and queues a requery into that page.
 * On an analysis center it shows the object as an analysis document; other targets are ignored.
 */
using System;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Layout;
using Calrivex.Lib.WinControls.Viewers;
using Calrivex.Lib.Core;

namespace Calrivex.Lib.WinControls.Commands
{
    public class PreviewAnalysisCommand : CommandBase
    {
        public PreviewAnalysisCommand()
            : base()
        {
            Key = "PreviewAnalysisCommand";
            Caption = i18n.Language.WINCTRL_PrevAnalCom_Capt;
            Description = i18n.Language.WINCTRL_PrevAnalCom_Des;
        }

        public PreviewAnalysisCommand(object canvas)
            : this()
        {
            target = canvas;
        }

        public override Object Execute(Object args)
        {
            // For a canvas target the argument must also be an ILayoutProvider, and for a center
            // an IAnalysisDocumentAC.
            IExecutableObject o = (IExecutableObject)args;

            object t = target;
            if (t is AnalysisCanvasControl)
            {
                AnalysisCanvasControl cc = (AnalysisCanvasControl)t;
                // Page names use the canvas's created-page count, e.g. "MDX #3" when CreatedPages
                // is 3.
                AnalysisViewerControl tc = cc.AddPage("MDX #" + cc.CreatedPages.ToString(), true);
                tc.CreateLayout(((ILayoutProvider)o).Layout);

                RequeryCommand rc = new RequeryCommand(o, tc);
                RENDARA.Enqueue(rc);
            }
            else if (t is AnalysisCenterControl)
            {
                AnalysisCenterControl cc = (AnalysisCenterControl)t;
                cc.ShowAnalysis((IAnalysisDocumentAC)o);
            }
            return null;
        }
    }
}
