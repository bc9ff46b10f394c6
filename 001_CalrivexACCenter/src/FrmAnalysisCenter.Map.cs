/*
 * Keeps the map part of the analysis ribbon in step with the active map report, and turns ribbon
 * check box clicks into changes of which measures each selected geo member shows as bubbles or
 * bars. SyncMenu_Map reads the active Report, or the selected report of a DashBoard, and rebuilds
 * the measure check boxes, view type buttons and size buttons from its GeoQuery. Each measure
 * check box it builds is wired to rbc_CheckedChanged, which writes the change back into every
 * selected member's MapBubbleView and then raises the query's measure selection event. Both
 * methods share the ignoreToogle flag, which makes rbc_CheckedChanged ignore check changes the
 * code makes itself.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Collections.Generic;
using System.Web;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Windows.Forms.Integration;
using System.Drawing.Imaging;

using C1.Win.C1Ribbon;

using Microsoft.AnalysisServices.AdomdClient;
using Calrivex.Lib.CP3;
using Calrivex.Lib;
using Calrivex.Lib.Map;
using System.Linq;
using Calrivex.Lib.Core;

#endregion



namespace Calrivex.AC.Center
{
  public partial class FrmAnalysisCenter : C1RibbonForm, i18n.ITranslatable
  {
    #region Map
    /// <summary>
    /// Rebuilds the map ribbon from the active analysis. A plain Report in map mode or a DashBoard
    /// whose selected report is in map mode gets the same treatment; anything else only disables
    /// the map groups. It is meant to be called again whenever the active analysis or its map state
    /// changes, because every call clears and recreates the measure, schema and view type items.
    /// </summary>
    void SyncMenu_Map()
    {
      // The measure check boxes are recreated below on every call, so the old ones are dropped
      // first to avoid duplicates.
      if (this.BubbleMeasuresGroup.Items.Count > 0)
      {
        this.BubbleMeasuresGroup.Items.Clear();
      }
      // These four controls start disabled and are enabled again only by the map branches, so they
      // stay off for any other analysis.
      this.Map_ShowTableToggle.Enabled = false;
      this.Map_ShowChartToggle.Enabled = false;
      this.Map_ShowMiniChartToggle.Enabled = false;
      this.rbLayersAndPolygons.Enabled = false;
      if ((analysisCenterControl1.ActiveAnalysis is Report) && (analysisCenterControl1.ActiveAnalysis as Report).Mode == Calrivex.Lib.Core.VisualizationModeEnum.Map)
      {
        this.btnPoligons.Enabled = true;
        this.rb_MapMembers.Enabled = true;
        this.SelectAllMapItems.Enabled = true;
        this.DashboardNewGroup_Map.Enabled = true;
        this.MapViewGroup.Enabled = true;
        this.BubbleMeasuresGroup.Enabled = true;
        Report rep = (analysisCenterControl1.ActiveAnalysis as Report);

        // Picks the polygon colouring button caption by matching the measure unique name against
        // the report's measure lists, which are read as parallel lists of names and unique names.
        if (!string.IsNullOrEmpty(rep.GeoQuery.PoligonsColorizeMeasureUN))
        {
          // Example: unique names [A, B, C] with colourize measure B: at i = 0 the text is set to
          // the first name, at i = 1 it matches and the loop stops on B's caption. With no match
          // the caption ends as the first name.
          for (int i = 0; i < rep.AllMeasureUniqueNames.Count; i++)
          {
            if (rep.AllMeasureUniqueNames[i] == rep.GeoQuery.PoligonsColorizeMeasureUN)
            {
              this.btnPoligons.Text = rep.AllMeasureNames[i];
              break;
            }
            else
            {
              if (rep.AllMeasureNames.Count > 0)
              {
                this.btnPoligons.Text = rep.AllMeasureNames[0];
              }
            }
          }
        }
        else
        {
          if (rep.AllMeasureNames.Count > 0)
          {
            this.btnPoligons.Text = rep.AllMeasureNames[0];
          }
        }

        // The view options only make sense with selected geo members; with none, the view group
        // and the measure group are turned off.
        if (rep.GeoQuery != null && rep.GeoQuery.SelectedMembers.Count > 0)
        {

          this.Map_ShowTableToggle.Enabled = true;
          this.Map_ShowChartToggle.Enabled = true;
          this.Map_ShowMiniChartToggle.Enabled = true;
        }
        else
        {
          this.MapViewGroup.Enabled = false;
          this.BubbleMeasuresGroup.Enabled = false;
        }
        this.rbLayersAndPolygons.Enabled = true;

        // Shown only when there are at least two measures. Its int Tag of 1 is how
        // rbc_CheckedChanged tells it apart from measure boxes, whose tags are unique name
        // strings.
        RibbonCheckBox allMeasuresBtn = new RibbonCheckBox();
        allMeasuresBtn.SmallImage = new Bitmap(10, 10);
        allMeasuresBtn.Text = Calrivex.i18n.Language.AC_ACApp_AllMes;
        allMeasuresBtn.Tag = 1;
          if (rep.AllMeasureNames.Count > 1)
          {
            this.BubbleMeasuresGroup.Items.Add(allMeasuresBtn);
          }

        // One check box per measure. The Tag holds the measure unique name, and the swatch takes
        // the colour at the same index in the bubble schema, so measure nm is drawn in the
        // schema's colour nm.
        for (int nm = 0; nm < rep.AllMeasureNames.Count; nm++)
        {
          RibbonCheckBox rbc = new RibbonCheckBox();
          rbc.CanBeAddedToQat = false;
          rbc.Text = rep.AllMeasureNames[nm];
          rbc.Tag = rep.AllMeasureUniqueNames[nm];

          Bitmap small = new Bitmap(10, 10);
          Graphics gx = Graphics.FromImage(small);
          ColorSchemaManager csm = new ColorSchemaManager();
          gx.FillRectangle(new SolidBrush(csm.GetSchema(rep.GeoQuery.BubbleSchemaName).Colors[nm]), 0, 0, 10, 10);
          gx.Save();
          rbc.SmallImage = small;

          this.BubbleMeasuresGroup.Items.Add(rbc);
        }

        // Unites the measures chosen by all selected members. Example: member one shows A and B,
        // member two shows B and C, so A, B and C come out checked.
        List<string> selectedItems = new List<string>();
        foreach (GeoMember mem in rep.GeoQuery.SelectedMembers)
        {
          MapBubbleView mbv = mem.Views.FirstOrDefault(x => x.GetType() == typeof(MapBubbleView)) as MapBubbleView;
          if (mbv != null)
          {
            foreach (string m in mbv.SelectedMeasures)
            {
              if (!selectedItems.Contains(m))
              {
                selectedItems.Add(m);
              }
            }
          }
        }

        // The all-measures box has an int Tag, so "as string" gives null for it and it is not
        // pre-checked from the members' lists. Checked is set before the handler is attached, so
        // this initial state does not write back to the members.
        foreach (RibbonCheckBox rb in this.BubbleMeasuresGroup.Items)
        {
          if (selectedItems.Contains(rb.Tag as string))
          {
            rb.Checked = true;
          }
          rb.CheckedChanged += new System.EventHandler(rbc_CheckedChanged);
        }

        allMeasuresBtn.CheckedChanged += new System.EventHandler(rbc_CheckedChanged);

        // The bubble colour schema list is cleared and refilled by the shared chart colour helper
        // under the "bubbleSchema" key.
        this.rbsBubblesSchema.Items.Clear();      
        this.SyncMenu_PopulateChartDropDownColors(this.rbsBubblesSchema, null, "bubbleSchema", null);
        // The loop makes nine buttons (20, 30, ... 100), so the list is rebuilt only when fewer
        // than nine are there. All nine share one Name and carry their size as an int in Tag.
        if (this.rsb_BubbleDiameter.Items.Count < 9)
        {
          this.rsb_BubbleDiameter.Items.Clear();
          for (int d = 20; d <= 100; d += 10)
          {
            RibbonButton rbd = new RibbonButton(d.ToString());
            rbd.Name = "rsb_BubblesDiameter";
            rbd.Tag = d;
            rbd.Click += new EventHandler(this.RibbonButtonCommand_Click);
            this.rsb_BubbleDiameter.Items.Add(rbd);
          }
        }

        // ignoreToogle is raised so that setting the box from the saved ScaleType is not taken as
        // a user change by handlers that test the flag.
        ignoreToogle = true;
        this.ScalePerMeasureCb.Checked = rep.GeoQuery.ScaleType == ScaleType.RelativeWithinMeasureGroups;
        ignoreToogle = false;

        // The view type buttons are recreated on each call; they share a click handler and differ
        // only by Name.
        this.MapViewType.Items.Clear();

        RibbonButton bubbles = new RibbonButton();
        bubbles.Text = Calrivex.i18n.Language.AC_ACApp_Bubbles;
        bubbles.Name = "ViewBubbles";
        bubbles.Click += new EventHandler(this.RibbonButtonCommand_Click);
        this.MapViewType.Items.Add(bubbles);

        RibbonButton bars = new RibbonButton();
        bars.Text = Calrivex.i18n.Language.AC_ACApp_Bars;
        bars.Name = "ViewBars";
        bars.Click += new EventHandler(this.RibbonButtonCommand_Click);
        this.MapViewType.Items.Add(bars);

        // Bar mode hides the overlap option, relabels the size list as height and shows the
        // low-values option with its saved state; bubble mode does the reverse.
        if (rep.GeoQuery.PinViewType == PinViewType.Bars)
        {
          this.rbc_OverlapBubbles.Visible = false;
          this.MapViewType.LargeImage = Calrivex.AC.Properties.Resources.BarView;
          this.rsb_BubbleDiameter.LargeImage = Calrivex.AC.Properties.Resources.BarHeight;
          this.rsb_BubbleDiameter.Text = "Height";
          this.DisplayLowValues.Visible = true;
          this.DisplayLowValues.Checked = rep.GeoQuery.DisplayLowValues;
        }
        else
        {
          this.rbc_OverlapBubbles.Visible = true;
          this.MapViewType.LargeImage = Calrivex.AC.Properties.Resources.BubblesView;
          this.rsb_BubbleDiameter.LargeImage = Calrivex.AC.Properties.Resources.dimdia_32;
          this.rsb_BubbleDiameter.Text = "Diameter";
          this.DisplayLowValues.Visible = false;
        }

        // The toggles only reflect the saved visibility; whether they can be clicked was settled
        // by the member check above.
        this.Map_ShowTableToggle.Pressed = rep.GeoQuery.TableVisible;
        this.Map_ShowChartToggle.Pressed = rep.GeoQuery.ChartVisible;
        this.Map_ShowMiniChartToggle.Pressed = rep.GeoQuery.MiniChartVisible;
      }
      else if ((analysisCenterControl1.ActiveAnalysis is DashBoard) && (analysisCenterControl1.ActiveAnalysis as DashBoard).SelectedReport.Mode == Calrivex.Lib.Core.VisualizationModeEnum.Map)
      {
        // Same steps as the Report branch, run against the dashboard's selected report. The layers
        // button is enabled before the member check here.
        this.btnPoligons.Enabled = true;
        this.rb_MapMembers.Enabled = true;
        this.SelectAllMapItems.Enabled = true;
        this.DashboardNewGroup_Map.Enabled = true;
        this.MapViewGroup.Enabled = true;
        this.BubbleMeasuresGroup.Enabled = true;
        this.rbLayersAndPolygons.Enabled = true;
        Report rep = (analysisCenterControl1.ActiveAnalysis as DashBoard).SelectedReport;

        if (!string.IsNullOrEmpty(rep.GeoQuery.PoligonsColorizeMeasureUN))
        {
          for (int i = 0; i < rep.AllMeasureUniqueNames.Count; i++)
          {
            if (rep.AllMeasureUniqueNames[i] == rep.GeoQuery.PoligonsColorizeMeasureUN)
            {
              this.btnPoligons.Text = rep.AllMeasureNames[i];
              break;
            }
            else
            {
              if (rep.AllMeasureNames.Count > 0)
              {
                this.btnPoligons.Text = rep.AllMeasureNames[0];
              }
            }
          }
        }
        else
        {
          if (rep.AllMeasureNames.Count > 0)
          {
            this.btnPoligons.Text = rep.AllMeasureNames[0];
          }
        }

        if (rep.GeoQuery != null && rep.GeoQuery.SelectedMembers.Count > 0)
        {
          this.Map_ShowTableToggle.Enabled = true;
          this.Map_ShowChartToggle.Enabled = true;
          this.Map_ShowMiniChartToggle.Enabled = true;
        }
        else
        {
          this.MapViewGroup.Enabled = false;
          this.BubbleMeasuresGroup.Enabled = false;
        }

        // Same all-measures box as in the Report branch, again added only when two or more
        // measures exist.
        RibbonCheckBox allMeasuresBtn = new RibbonCheckBox();
        allMeasuresBtn.SmallImage = new Bitmap(10, 10);
        allMeasuresBtn.Text = Calrivex.i18n.Language.AC_ACApp_AllMes;
        allMeasuresBtn.Tag = 1;
          if (rep.AllMeasureNames.Count > 1)
          {
            this.BubbleMeasuresGroup.Items.Add(allMeasuresBtn);
          }

        for (int nm = 0; nm < rep.AllMeasureNames.Count; nm++)
        {
          RibbonCheckBox rbc = new RibbonCheckBox();
          rbc.CanBeAddedToQat = false;
          rbc.Text = rep.AllMeasureNames[nm];
          rbc.Tag = rep.AllMeasureUniqueNames[nm];

          Bitmap small = new Bitmap(10, 10);
          Graphics gx = Graphics.FromImage(small);
          ColorSchemaManager csm = new ColorSchemaManager();
          gx.FillRectangle(new SolidBrush(csm.GetSchema(rep.GeoQuery.BubbleSchemaName).Colors[nm]), 0, 0, 10, 10);
          gx.Save();
          rbc.SmallImage = small;

          this.BubbleMeasuresGroup.Items.Add(rbc);
        }

        List<string> selectedItems = new List<string>();
        foreach (GeoMember mem in rep.GeoQuery.SelectedMembers)
        {
          MapBubbleView mbv = mem.Views.FirstOrDefault(x => x.GetType() == typeof(MapBubbleView)) as MapBubbleView;
          if (mbv != null)
          {
            foreach (string m in mbv.SelectedMeasures)
            {
              if (!selectedItems.Contains(m))
              {
                selectedItems.Add(m);
              }
            }
          }
        }

        foreach (RibbonCheckBox rb in this.BubbleMeasuresGroup.Items)
        {
          if (selectedItems.Contains(rb.Tag as string))
          {
            rb.Checked = true;
          }
          rb.CheckedChanged += new System.EventHandler(rbc_CheckedChanged);
        }

        allMeasuresBtn.CheckedChanged += new System.EventHandler(rbc_CheckedChanged);

        this.rbsBubblesSchema.Items.Clear();

        this.SyncMenu_PopulateChartDropDownColors(this.rbsBubblesSchema, null, "bubbleSchema", null);
        if (this.rsb_BubbleDiameter.Items.Count < 9)
        {
          this.rsb_BubbleDiameter.Items.Clear();
          for (int d = 20; d <= 100; d += 10)
          {
            RibbonButton rbd = new RibbonButton(d.ToString());
            rbd.Name = "rsb_BubblesDiameter";
            rbd.Tag = d;
            rbd.Click += new EventHandler(this.RibbonButtonCommand_Click);
            this.rsb_BubbleDiameter.Items.Add(rbd);
          }
        }

        ignoreToogle = true;
        this.ScalePerMeasureCb.Checked = rep.GeoQuery.ScaleType == ScaleType.RelativeWithinMeasureGroups;
        ignoreToogle = false;

        this.MapViewType.Items.Clear();

        RibbonButton bubbles = new RibbonButton();
        bubbles.Text = Calrivex.i18n.Language.AC_ACApp_Bubbles;
        bubbles.Name = "ViewBubbles";
        bubbles.Click += new EventHandler(this.RibbonButtonCommand_Click);
        this.MapViewType.Items.Add(bubbles);

        RibbonButton bars = new RibbonButton();
        bars.Text = Calrivex.i18n.Language.AC_ACApp_Bars;
        bars.Name = "ViewBars";
        bars.Click += new EventHandler(this.RibbonButtonCommand_Click);
        this.MapViewType.Items.Add(bars);

        if (rep.GeoQuery.PinViewType == PinViewType.Bars)
        {
          this.rbc_OverlapBubbles.Visible = false;
          this.MapViewType.LargeImage = Calrivex.AC.Properties.Resources.BarView;
          this.rsb_BubbleDiameter.LargeImage = Calrivex.AC.Properties.Resources.BarHeight;
          this.rsb_BubbleDiameter.Text = "Height";
          this.DisplayLowValues.Visible = true;
          this.DisplayLowValues.Checked = rep.GeoQuery.DisplayLowValues;
        }
        else
        {
          this.rbc_OverlapBubbles.Visible = true;
          this.MapViewType.LargeImage = Calrivex.AC.Properties.Resources.BubblesView;
          this.rsb_BubbleDiameter.LargeImage = Calrivex.AC.Properties.Resources.dimdia_32;
          this.rsb_BubbleDiameter.Text = "Diameter";
          this.DisplayLowValues.Visible = false;
        }

        this.Map_ShowTableToggle.Pressed = rep.GeoQuery.TableVisible;
        this.Map_ShowChartToggle.Pressed = rep.GeoQuery.ChartVisible;
        this.Map_ShowMiniChartToggle.Pressed = rep.GeoQuery.MiniChartVisible;
      }
      else
      {

        // Not a map view: the map groups are disabled. The view toggles and layers button already
        // stay off from the start of the method.
        btnPoligons.Enabled = false;
        rb_MapMembers.Enabled = false;
        SelectAllMapItems.Enabled = false;
        this.DashboardNewGroup_Map.Enabled = false;
        this.MapViewGroup.Enabled = false;
        this.BubbleMeasuresGroup.Enabled = false;

      }
    }

    /// <summary>
    /// Handles both the all-measures box and the per-measure boxes. It resolves the same report
    /// that SyncMenu_Map used and applies the change to each member of its GeoQuery whose
    /// IsSelected is set.
    /// </summary>
    void rbc_CheckedChanged(object sender, EventArgs e)
    {
      // Set while the code itself changes Checked states, so those changes are not written back to
      // the members.
      if (this.ignoreToogle)
      {
        return;
      }

      bool isChecked = (sender as RibbonCheckBox).Checked;

      // For a measure box this is its unique name; for the all-measures box, whose Tag is an int,
      // it is null.
      string mUN = (sender as RibbonCheckBox).Tag as string;

      Report rep = null;
      // With no Report or DashBoard active there is nothing to update.
      if (analysisCenterControl1.ActiveAnalysis is Report)
      {
        rep = analysisCenterControl1.ActiveAnalysis as Report;
      }
      else if (analysisCenterControl1.ActiveAnalysis is DashBoard)
      {
        rep = (analysisCenterControl1.ActiveAnalysis as DashBoard).SelectedReport;
      }

      if (rep == null)
      {
        return;
      }

      foreach (GeoMember mem in rep.GeoQuery)
      {
        if (mem.IsSelected)
        {
          MapBubbleView mbv = mem.Views.FirstOrDefault(x => x.GetType() == typeof(MapBubbleView)) as MapBubbleView;
          // The int Tag 1 marks the all-measures box set up in SyncMenu_Map.
          if ((sender as RibbonCheckBox).Tag is int && (int)(sender as RibbonCheckBox).Tag == 1)
          {
            if (isChecked)
            {
              // A member without a bubble view gets one, so it can hold a measure list.
              if (mbv == null)
              {
                mbv = new MapBubbleView();
                mem.Views.Add(mbv);
              }
              // Clearing before adding all unique names keeps the list free of duplicates from
              // earlier picks.
              mbv.SelectedMeasures.Clear();
              mbv.SelectedMeasures.AddRange(rep.AllMeasureUniqueNames);

              // All boxes are ticked with the flag raised, so their handlers return at once
              // instead of adding each measure again.
              ignoreToogle = true;
              foreach (RibbonCheckBox rb in this.BubbleMeasuresGroup.Items)
              {
                rb.Checked = true;
              }
              ignoreToogle = false;
            }
            else
            {
              // Unticking the all-measures box empties the list of every selected member that has
              // a bubble view.
              if (mbv != null)
              {
                mbv.SelectedMeasures.Clear();
              }

              foreach (RibbonCheckBox rb in this.BubbleMeasuresGroup.Items)
              {
                rb.Checked = false;
              }
              ignoreToogle = false;
            }
          }
          else
          {                    
            // Each selected member receives the single measure change on its own list.
            if (mbv == null)
            {
              mbv = new MapBubbleView();
              mem.Views.Add(mbv);
            }
            
            // A measure is removed only when it is present and being unticked; ticking appends it.
            if (mbv.SelectedMeasures.Contains(mUN) && !isChecked)
            {
              mbv.SelectedMeasures.Remove(mUN);

              // Items[0] is the all-measures box whenever more than one item exists, since
              // SyncMenu_Map adds it first and only with two or more measures. Example: measures
              // A, B, C give four items, and unticking B also unticks the first box.
              if (this.BubbleMeasuresGroup.Items.Count > 1)
              {
                ignoreToogle = true;
                (BubbleMeasuresGroup.Items[0] as RibbonCheckBox).Checked = false;
                ignoreToogle = false;
              }
            }
            else if(isChecked)
            {
              // Adding is not guarded by Contains, unlike the removal above.
              mbv.SelectedMeasures.Add(mUN);
            }           
          }
        }
      }

      // The wait cursor covers the map redraw that listeners of the selection event may do; it is
      // set back to the default afterwards.
      System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
      rep.GeoQuery.RaiseMeasureSelectionChanged();
      System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
    }

    #endregion
  }

}
