/*
 * Routes executable commands for the analysis center control. The handler is itself a list of
 * child handlers: it handles edit and design commands itself, and offers any other command to each
 * child in order until one reports it handled. An edit request on a report opens an ad hoc copy
 * with a free-text MDX editor. A design request either opens a copy in element-design mode or
 * switches the existing report into edit mode through the control.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Calrivex.Lib;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Core;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Olap.Mdx;
using Calrivex.Lib.WinControls;
using Calrivex.Lib.WinControls.Commands.Mdx;
using Calrivex.Meta.Document;
using Language = Calrivex.i18n.Language;

namespace Calrivex.AC.Center
{
  public class AnalysisCenterCommandHandler : List<ICommandHandler>, ICommandHandler
  {
    /// <summary>
    /// Control that receives the reports built here, through ShowAnalysis or SetEditMode.
    /// </summary>
    private AnalysisCenterControl ac;

    public AnalysisCenterCommandHandler(AnalysisCenterControl ac)
    {
      this.ac = ac;
    }

    public bool HandleCommand(IExecutableCommand cmd)
    {
      bool flag1 = false;
      // Edit and design commands are recognised on the first pass and stop the loop at once; only
      // other commands reach the child handlers, and the first child returning true ends the
      // search.
      foreach (ICommandHandler commandHandler in (List<ICommandHandler>)this)
      {
        if (cmd is EditCommand)
        {
          flag1 = this.HandleEditCommand(cmd);
          break;
        }
        if (cmd is DesignCommand)
        {
          flag1 = this.HandleDesignCommand(cmd);
          break;
        }
        if (flag1 = commandHandler.HandleCommand(cmd))
          break;
      }
      return flag1;
    }

    private bool HandleEditCommand(IExecutableCommand cmd)
    {
      bool flag = false;
      EditCommand editCommand = (EditCommand)cmd;
      // Analyses that are not reports return false, so the caller treats the command as not
      // handled.
      if (editCommand.Analysis is Report)
      {
        Report report1 = (Report)editCommand.Analysis;
        // Both branches build the same ad hoc copy: the query becomes a SimpleMdx holding the
        // original MDX text, the text editor is shown and allowed, and the element designer is
        // hidden and disallowed.
        if (report1.IsDashboardReport || !(report1.QueryCommand is SimpleMdx))
        {
          Report report2 = new Report(report1, !(report1.QueryCommand is ParameterizedMdx), false, false);
          report2.IsDashboardReport = false;
          report2.QueryCommand = new SimpleMdx(report1.QueryCommand.Code);
          report2.Settings.SetValue("viewer.editor.visible", true);
          report2.Settings.SetValue("design.elements.allow", false);
          report2.Settings.SetValue("design.elements.visiable", false);
          report2.Settings.SetValue("design.editor.allow", true);
          report2.Settings.SetValue("design.editor.visiable", true);
          report2.ReportType = ReportTypeEnum.Ad_Hoc;

          ac.ShowAnalysis(report2);

          return true;
        }
        Report rep = new Report(report1, !(report1.QueryCommand is ParameterizedMdx), false, false);
        rep.ReportType = ReportTypeEnum.Ad_Hoc;
        rep.IsDashboardReport = false;
        rep.QueryCommand = new SimpleMdx(report1.QueryCommand.Code);
        rep.Settings.SetValue("viewer.editor.visible", true);
        rep.Settings.SetValue("design.elements.allow", false);
        rep.Settings.SetValue("design.elements.visiable", false);
        rep.Settings.SetValue("design.editor.allow", true);
        rep.Settings.SetValue("design.editor.visiable", true);
        rep.ReportType = ReportTypeEnum.Ad_Hoc;

        ac.ShowAnalysis(rep);
        return true;
      }
      return flag;
    }

    private bool HandleDesignCommand(IExecutableCommand cmd)
    {
      bool flag = false;
      DesignCommand designCommand = (DesignCommand)cmd;
      if (designCommand.Analysis is Report rep)
      {
        // Dashboards and free-text MDX reports open as a copy in element-design mode with the text
        // editor turned off; any other report is switched to edit mode in place by the control,
        // and the control's result is returned.
        if (rep.IsDashboardReport || rep.QueryCommand is SimpleMdx)
        {
          Report report = new Report(rep, !(rep.QueryCommand is ParameterizedMdx), false, false);;
          
          report.IsDashboardReport = false;
          // When the source query is not already a GeneratedMdx, the copy gets a new, empty
          // GeneratedMdx in place of the source query.
          if (!(rep.QueryCommand is GeneratedMdx))
          {
            report.QueryCommand = new GeneratedMdx();
          }
          
          report.Settings.SetValue("design.elements.allow", true);
          report.Settings.SetValue("design.elements.visiable", true);
          report.Settings.SetValue("design.editor.allow", false);
          report.Settings.SetValue("design.editor.visiable", false);
          ac.ShowAnalysis(report);
          return true;
        }
        else
          flag = ac.SetEditMode(rep, designCommand.DesignerWindowState);
      }
      return flag;
    }
  }
}
