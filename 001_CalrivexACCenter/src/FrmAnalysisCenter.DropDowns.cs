/*
 * Part of the main ribbon form. It fills ribbon drop-downs with chart styles and with load
 * commands grouped by folder, and applies chart and table styles or colour schemas to the selected
 * Report. It also sets the enabled and pressed state of ribbon items from the selected and active
 * analysis, and keeps the recent-documents list in the application settings. Recent entries are
 * stored as "caption;location" strings: AddRecent writes them, SyncMenu_Default turns them into
 * buttons, and rbLoadRecent_Click loads the location held in a button's Tag. Ribbon buttons built
 * here route clicks to RibbonButtonCommand_Click, which runs Handle_RibbonButton before anything
 * else.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
#region C1
using C1.Win.C1Command;
using C1.Win.C1Ribbon;
#endregion

namespace Calrivex.AC.Center
{
    using Calrivex.Lib;
    using Calrivex.Lib.Configuration;
    using Calrivex.Lib.Core;
    using Calrivex.Lib.CP3;
    using Calrivex.Lib.Extensions;
    using Calrivex.Lib.Objects;
    using Calrivex.Lib.Olap;
    using Calrivex.Lib.Olap.Structure;
    using Calrivex.Lib.Resources;
    using Calrivex.Lib.Scenario;
    using Calrivex.Lib.WinControls.Commands;
    using Calrivex.Lib.WinControls.Forms;
    using Calrivex.Lib.WinControls.Repository.Controls;
    using Calrivex.i18n;

    public partial class FrmAnalysisCenter : C1RibbonForm, ITranslatable
    {
        #region Sync Menu
        #region Search DropDown

        /// <summary>
        /// Pairs each name in GraphSettings.EmbededSettingNames with the entry at the same index in
        /// GraphSettings.EmbededSettings, so EmbededSettings needs at least as many entries as
        /// there are names. Each button is named prefix plus setting name and holds the setting in
        /// Tag. Its click goes to RibbonButtonCommand_Click. The split button is not cleared first,
        /// so each call appends to what is already there.
        /// </summary>
        private void SyncMenu_PopulateChartDropDownStyles(RibbonSplitButton rbsChartStyle, Dictionary<string, IExecutableCommand> dictionary, string p, Bitmap bitmap)
        {
            string[] Embeded = GraphSettings.EmbededSettings;
            int count = 0;
            foreach (string item in GraphSettings.EmbededSettingNames)
            {
              
                RibbonButton rb = new RibbonButton(item, Media.book);
                rbsChartStyle.Items.Add(rb);
                rb.Name = p + item;
                rb.Tag = Embeded[count];
                rb.Click += RibbonButtonCommand_Click;
                
                count++;
            }
        }
        /// <summary>
        /// SelectedAnalysis must be a Report. Any other type fails the cast and null fails at
        /// BeginInit, and the catch reports both cases through Utility.E.
        /// </summary>
        internal void LoadChartStyle(string fileName)
        {
            try
            {
                Report report = (Report)analysisCenterControl1.SelectedAnalysis;
                report.BeginInit();
                string prevSettingName = report.GraphSettings.SchemaName;
                // The resource name is built from the second '_'-separated part of fileName, in
                // lower case. For example "chart_Blue" loads
                // "Calrivex.Lib.Resources.Styles.blue.xml". A name with no '_' throws here and the
                // catch below reports it.
                report.GraphSettingsFromLoad = GraphSettings.LoadFromAssembly("Calrivex.Lib.Resources.Styles." + fileName.Split('_')[1].ToLower() + ".xml");
                // The conversion runs after the loaded settings are assigned and before EndInit.
                // If either step throws, control jumps to the catch and EndInit is skipped.
                CP2FormatLoader.Convert_ChartSettings(report);
                report.EndInit();
            }
            catch (System.Exception err)
            {
                Utility.E(err, true);
            }
        }
        /// <summary>
        /// Builds the resource name from fileName with the same rule as LoadChartStyle, but without
        /// BeginInit and EndInit. A selection that is not a Report throws and is reported by the
        /// catch.
        /// </summary>
        internal void LoadTableStyle(string fileName)
        {
            try
            {
                Report report = (Report)analysisCenterControl1.SelectedAnalysis;
                string schemaName = report.GraphSettings.SchemaName;
                report.TableSettings = TableSettings.LoadFromAssembly("Calrivex.Lib.Resources.Styles." + fileName.Split('_')[1].ToLower() + ".xml");
                CP2FormatLoader.Convert_TableSettings(report);
                // Runs the TableSettings setter again with the object that the conversion just
                // changed.
                report.TableSettings = report.TableSettings;
            }
            catch (System.Exception err)
            {
                Utility.E(err, true);
            }
        }
        /// <summary>
        /// Unlike the two style loaders, this passes fileName to GetSchema unchanged, without
        /// splitting it. If GetSchema returns null, reading its Name throws and the catch reports
        /// it.
        /// </summary>
        internal void LoadChartColors(string fileName)
        {
            try
            {
                Report report = (Report)analysisCenterControl1.SelectedAnalysis;
                ColorSchemaManager schemaManager = new ColorSchemaManager();
                report.GraphSettings.ColorSchema = schemaManager.GetSchema(fileName);
                // Copies the schema's own name so that SchemaName and ColorSchema stay in step.
                report.GraphSettings.SchemaName = report.GraphSettings.ColorSchema.Name;
                // This self-assignment runs the GraphSettings setter again, after the colour
                // schema and its name have both been set; the graph configuration the ribbon
                // set (type, labels, lines) stays as it is.
                report.GraphSettings = report.GraphSettings;
            }
            catch (System.Exception err)
            {
                Utility.E(err, true);
            }
        }
        /// <summary>
        /// Rebuilds the split button as a folder tree of load commands, and every value in commands
        /// must be a LoadCommand. The first pass finds the common parent: the directory of the
        /// command whose Location has the fewest backslash-separated parts. The second pass visits
        /// each distinct directory in sorted order. Commands in the common parent become top-level
        /// buttons. Commands in a deeper directory go into nested RibbonMenus named after each
        /// folder below the parent. For example, "C:\R\a.x" and "C:\R\Sub\b.x" put a.x at the top
        /// and b.x inside a "Sub" menu.
        /// </summary>
        private void SyncMenu_PopulateDropDown(RibbonSplitButton rsb, Dictionary<string, IExecutableCommand> commands, string buttonNameTemplate, System.Drawing.Bitmap smallImage)
        {
            RibbonButton button;
            RibbonMenu folder;
            RibbonMenu rmParent;

            // Keyed by caption plus "_" plus the current count, so buttons in one directory appear
            // in caption order and equal captions still get distinct keys, for example "Sales_0"
            // and "Sales_1".
            SortedList<string, RibbonButton> buttonList = new SortedList<string, RibbonButton>();
            // Keyed by the path relative to the common parent, such as "Sub" or "Sub\Deep". A
            // folder shared by several directories is created once and then reused.
            SortedList<string, RibbonMenu> folderList = new SortedList<string, RibbonMenu>();
            List<string> distinctDirectories = new List<string>();
            string commonParent = string.Empty;
            string directory;
            string[] commomWords;
            string filePart;
            // Starting at int.MaxValue makes the first command always set commonParent. On a tie
            // the earlier command wins, because the test is strictly less than.
            int minInd = int.MaxValue;

            // Earlier contents are removed, so repopulating replaces the menu instead of adding to
            // it.
            rsb.Items.Clear();

            try
            {
                ////<<--Find Default Directory
                foreach (IExecutableCommand cmd in commands.Values)
                {
                    Calrivex.Lib.WinControls.Commands.LoadCommand loader = (Calrivex.Lib.WinControls.Commands.LoadCommand)cmd;
                    FileInfo fi = new FileInfo(loader.Location);
                    if (!distinctDirectories.Contains(fi.DirectoryName))
                    {
                        distinctDirectories.Add(fi.DirectoryName);
                    }
                    directory = fi.DirectoryName.ToLower();
                    // Counts parts of the full location, file name included. "C:\R\a.x" gives 3
                    // and "C:\R\Sub\b.x" gives 4.
                    int ind = loader.Location.Split('\\').Length;
                    if (ind < minInd) { commonParent = directory; minInd = ind; }
                }
                ////-->>End Find
                distinctDirectories.Sort();
                // The extra 1 skips the backslash after the parent. For "c:\r" (length 4),
                // parentLength is 5.
                int parentLength = commonParent.Length + 1;

                ////<<--Create Menu
                int count = 0;
                foreach (string fullDirectory in distinctDirectories)
                {
                    buttonList.Clear();
                    // A directory no longer than the common parent counts as the parent itself.
                    // "C:\R" has length 4, which is less than 5, so its buttons go straight into
                    // rsb.
                    if (parentLength > fullDirectory.Length)
                    {
                        foreach (IExecutableCommand cmd in commands.Values)
                        {
                            Calrivex.Lib.WinControls.Commands.LoadCommand loader = (Calrivex.Lib.WinControls.Commands.LoadCommand)cmd;
                            FileInfo fi = new FileInfo(loader.Location);
                            // Compares the directory exactly, with the case FileInfo reports, so
                            // each command lands only under its own directory.
                            if (fi.DirectoryName != fullDirectory) continue;
                            button = new RibbonButton(loader.Caption);
                            button.Name = buttonNameTemplate + count++;
                            button.SmallImage = smallImage;
                            button.Tag = loader;
                            button.Click += new EventHandler(RibbonButtonCommand_Click);
                            buttonList.Add(button.Text + "_" + buttonList.Count, button);
                        }

                        foreach (var item in buttonList)
                        {
                            rsb.Items.Add(item.Value);
                        }
                    }
                    else
                    {
                        // With parentLength 5, "C:\R\Sub\Deep" becomes "Sub\Deep", which is split
                        // into ["Sub", "Deep"]. Split always returns at least one part, so folder
                        // is set before the buttons are added.
                        commomWords = fullDirectory.Substring(parentLength).Split('\\');
                        filePart = string.Empty;
                        folder = null;

                        foreach (var word in commomWords)
                        {
                            // Builds the cumulative key: "Sub" first, then "Sub\Deep".
                            filePart += (filePart.Length > 0 ? "\\" + word : word);

                            // A folder that already exists becomes the parent for the next word
                            // and is not added a second time.
                            if (folderList.ContainsKey(filePart))
                            {
                                rmParent = folderList[filePart];
                                folder = rmParent;
                                continue;
                            }
                            else
                            {
                                rmParent = new RibbonMenu();
                                rmParent.Text = word;
                                folderList.Add(filePart, rmParent);
                            }


                            // A new menu nests under the previous word's menu. For the first word
                            // it goes at the top of rsb.
                            if (folder != null)
                            {
                                folder.Items.Add(rmParent);
                            }
                            else
                            {
                                rsb.Items.Add(rmParent);
                            }
                            folder = rmParent;
                        }

                        // Same button construction as the top-level branch, but the sorted buttons
                        // go into the deepest folder menu for this directory.
                        foreach (IExecutableCommand cmd in commands.Values)
                        {
                            Calrivex.Lib.WinControls.Commands.LoadCommand loader = (Calrivex.Lib.WinControls.Commands.LoadCommand)cmd;
                            FileInfo fi = new FileInfo(loader.Location);
                            if (fi.DirectoryName != fullDirectory) continue;
                            button = new RibbonButton(loader.Caption);
                            button.Name = buttonNameTemplate + count++;
                            button.SmallImage = smallImage;
                            button.Tag = loader;
                            button.Click += new EventHandler(RibbonButtonCommand_Click);
                            buttonList.Add(button.Text + "_" + buttonList.Count, button);
                        }
                        foreach (var item in buttonList)
                        {
                            folder.Items.Add(item.Value);
                        }
                    }

                }
            }
            catch (System.Exception err)
            {
                // A bad cast or any other error is reported here. Items added before the failure
                // stay in the drop-down.
                Utility.E(err, true);
            }
        }

        private void SyncMenu_Default()
        {
            // true only when an analysis is selected and it is not a ScenarioProject. Most group
            // and button states below follow this flag.
            bool state = analysisCenterControl1.SelectedAnalysis != null && !(analysisCenterControl1.SelectedAnalysis is ScenarioProject);

            ////<--Tabs
            rgConnection.Enabled
                     = rgHistory.Enabled
                     = rgHistory_1.Enabled
                     = rgAnalysis.Enabled
                     = rgView.Enabled
                     = state;
            ////-->

            ////<--Document State
            rsbNew.Enabled = true;
            rbOpen.Enabled = true;
            rbSave.Enabled = state;
            rbSaveTo.Enabled = state;


            rbExport.Enabled = state;
            rbPrint.Enabled = state;

            // Print stays available for an active Report in FormattedAndPrepare mode even when
            // state is false.
            if (analysisCenterControl1.ActiveAnalysis is Report)
                if ((analysisCenterControl1.ActiveAnalysis as Report).Mode == VisualizationModeEnum.FormattedAndPrepare)
                    rbPrint.Enabled = true;
            rbMail.Enabled = state;


            ////Designers
            rtDesigner.Enabled = false;
            rtMdxEditor.Enabled = false;
            rbEditor.Enabled = state;

            ////<----SideBar
            rtSidebar.Pressed = c1NavBar1.Visible;
            rbNewWindow.Enabled = true;
            ////---->

            ////<--Tab Panel---->
            rgTable.Enabled
                = rgTable_1.Enabled
                    = rgChart.Enabled
                     = rgChart_1.Enabled
                    = state;



            rsbChartView.LargeImage = rsbChartView1.LargeImage = rbChartNone1.LargeImage;

            rtStacked.Pressed = false;
            rtDataValues.Pressed = false;
            rtLegend.Pressed = false;

            SyncMenu_Default_Table(state);

            ////Chart Pane
            rgChart.Enabled = state;
            rgChart_1.Enabled = state;
            ////-->

            #region RECENT
            if (ramFavorites.Items.Count > 5)
                for (int i = ramFavorites.Items.Count - 1; i > 1; i--)
                {
                    ramFavorites.Items.RemoveAt(i);
                }

            // AppSettings must be ACSettings here. Any other type gives null from the "as" cast,
            // and reading RecentDocuments then throws.
            StringCollection recent = (Calrivex.Lib.RENDARA.Instance.ActiveConfiguration.AppSettings as ACSettings).RecentDocuments;
            if (recent.Count > 0)
            {
                // Shows at most the first ten entries in stored order.
                int take = recent.Count > 10 ? 10 : recent.Count;

                for (int i = 0; i < take; i++)
                {
                    // Each entry must contain a ';'. Without one, rItem[1] is out of range.
                    string[] rItem = recent[i].Split(';');
                    RibbonButton rb = new RibbonButton(rItem[0], (Image)null);
                    // The caption becomes the text. The location is stored in Tag and ToolTip, and
                    // rbLoadRecent_Click reads it back from Tag.
                    rb = new RibbonButton(rItem[0], null, Calrivex.Lib.Resources.Media.ViewAllPages_32x32);
                    rb.Click += rbLoadRecent_Click;
                    rb.Tag = rItem[1];
                    rb.ToolTip = rItem[1];
                    bool add = true;
                    // Skips an entry whose location matches the Tag of a RibbonButton already in
                    // the menu, such as one kept from an earlier call.
                    for (int j = 0; j < ramFavorites.Items.Count; j++)
                    {
                        if (ramFavorites.Items[j] is RibbonButton)
                        {
                            if (((RibbonButton)ramFavorites.Items[j]).Tag.ToString() == rb.Tag.ToString())
                            {
                                add = false;
                                break;
                            }
                        }
                    }
                    if (add) { ramFavorites.Items.Add(rb); }
                }
            }

            #endregion
            SyncMenu_TableStyle();
            SyncMenu_Chart();

            bool vw = (analysisCenterControl1.SelectedViewer != null && analysisCenterControl1.SelectedViewer is Desktop);
            rbDesktopHome.Enabled = vw;
            rbDesktopNext.Enabled = vw;
            rbDesktopPrev.Enabled = vw;

            ////Enable properties
            if (analysisCenterControl1.SelectedAnalysis != null)
            {
                // "design.elements.allow" takes precedence over "design.editor.allow". In all
                // three cases the MDX editor toggle is enabled, and only its Pressed state
                // differs.
                if (analysisCenterControl1.SelectedAnalysis.Settings.GetValue<bool>("design.elements.allow"))
                {
                    rtDesigner.Enabled = true;
                    rtMdxEditor.Enabled = true;
                    rtMdxEditor.Pressed = false;
                    rtDesigner.Pressed = analysisCenterControl1.SelectedAnalysis.Settings.GetValue<bool>("design.elements.visiable");
                }
                else if (analysisCenterControl1.SelectedAnalysis.Settings.GetValue<bool>("design.editor.allow"))
                {
                    rtDesigner.Enabled = false;
                    rtDesigner.Pressed = false;
                    rtMdxEditor.Enabled = true;
                    rtMdxEditor.Pressed = analysisCenterControl1.SelectedAnalysis.Settings.GetValue<bool>("design.editor.visiable");
                }
                else
                {
                    rtDesigner.Enabled = false;
                    rtDesigner.Pressed = false;
                    rtMdxEditor.Enabled = true;
                    rtMdxEditor.Pressed = false;
                }
            }
            ////End of Enable

            SyncMenu_New();

            // Set after SyncMenu_New, so the MDX editor toggle ends enabled whatever the code
            // above set.
            rtMdxEditor.Enabled = true;

            // Save ends enabled in both branches, whatever state gave it earlier. The four extra
            // save items are only made visible here; the else branch does not hide them again.
            if (analysisCenterControl1.ActiveAnalysis is DashBoard)
            {
                rbSave.Enabled = true;
                rbSave_ToRepository.Visible = true;
                rbSaveExcel.Visible = true;
                rbSaveStatic_Repository.Visible = true;
                rbSaveStatic_ToDisk.Visible = true;
                DashBoard player = analysisCenterControl1.ActiveAnalysis as DashBoard;
                // Remove Panel is disabled when the selected group holds a single panel. Remove
                // Group is disabled when there is only one group, and Remove Panel then follows
                // group 0. For example, [[p1]] disables both, and [[p1,p2],[p3]] with group 1
                // selected disables only Remove Panel.
                if (((PlayerReport)player).ReportGroups[player.SelectedGroup].Count == 1)
                {
                    rbDash_RemovePanel.Enabled = false;
                }
                else
                {
                    rbDash_RemovePanel.Enabled = true;
                }
                if (((PlayerReport)player).ReportGroups.Count == 1)
                {
                    rbDash_RemoveGroup.Enabled = false;
                    if (((PlayerReport)player).ReportGroups[0].Count == 1)
                    {
                        rbDash_RemovePanel.Enabled = false;
                    }
                    else
                    {
                        rbDash_RemovePanel.Enabled = true;
                    }
                }
                else
                {
                    rbDash_RemoveGroup.Enabled = true;
                }
            }
            else
            {
                rbSave.Enabled = true;
            }
        }

        /// <summary>
        /// Writes to whichever recent list the active settings type has, ACSettings or
        /// MDXDesignerSettings. Other settings types are ignored.
        /// </summary>
        private void AddRecent(string caption, DocumentConfiguration pdc)
        {
            StringCollection recent;
            if ((Calrivex.Lib.RENDARA.Instance.ActiveConfiguration.AppSettings) is ACSettings)
                recent = (Calrivex.Lib.RENDARA.Instance.ActiveConfiguration.AppSettings as ACSettings).RecentDocuments;
            else if ((Calrivex.Lib.RENDARA.Instance.ActiveConfiguration.AppSettings) is MDXDesignerSettings)
                recent = (Calrivex.Lib.RENDARA.Instance.ActiveConfiguration.AppSettings as MDXDesignerSettings).RecentDocuments;
            else return;

            // Only disk documents are recorded, and ".controlpanel-cfg" files are excluded
            // regardless of case.
            if (pdc.LocationType != LocationTypeEnum.Disk) return;
            if (pdc.Location.ToLower().EndsWith(".controlpanel-cfg")) return;
            string val = string.Format("{0};{1}", caption, pdc.Location);
            // The duplicate test compares the whole "caption;location" string, so the same
            // location under a new caption is added again.
            if (recent.Contains(val)) return;
            // Drops the entry at index 0 only when more than ten are stored. With 10 entries
            // nothing is removed and the add makes 11; with 11 one is removed and the add keeps
            // 11.
            if (recent.Count > 10)
            {
                recent.RemoveAt(0);
            }
            recent.Add(val);
            Calrivex.Lib.RENDARA.Instance.ActiveConfiguration.AppSettings.Save();
        }

        private void rbLoadRecent_Click(object sender, EventArgs e)
        {
            try
            {
                RibbonButton rbp = (RibbonButton)sender;
                // Tag holds the file location set by SyncMenu_Default. Load errors are shown
                // through ShowException.
                ActiveCenter.LoadAnalysisFromFile((string)rbp.Tag);

            }
            catch (System.Exception err)
            {
                ShowException(err);
            }
        }

        #endregion

        #region DropDown RibbonButton Commands

        private void rsbDropDown_Click(object sender, EventArgs e)
        {
            RibbonSplitButton btn = (RibbonSplitButton)sender;
            // Toggles the drop-down so that clicking the button body opens or closes it.
            btn.DroppedDown = !btn.DroppedDown;
        }

        private void RibbonButtonCommand_Click(object sender, EventArgs e)
        {
            Handle_RibbonButton((RibbonItem)sender);

            // Every button runs its command first. The visual style is re-applied only for
            // "rsbNew", "rtMdxEditor" or names starting with "rbNew_".
            if (((RibbonItem)sender).Name != "rsbNew" &&
                ((RibbonItem)sender).Name != "rtMdxEditor" &&
                !((RibbonItem)sender).Name.StartsWith("rbNew_")) return;

            ACSettings acSettings = Calrivex.Lib.RENDARA.Instance.ActiveConfiguration.AppSettings as ACSettings;

            base.Ribbon.BeginUpdate();
            // AppSettings must be ACSettings. "OfficeWhite" maps to the Custom ribbon style, and
            // any unknown name falls back to Office2010Blue.
            ApplicationStyle = acSettings.ApplicationStyle;
            switch (ApplicationStyle)
            {
                case "OfficeWhite": VisualStyle = C1.Win.C1Ribbon.VisualStyle.Custom; break;
                case "Office2010Blue": VisualStyle = C1.Win.C1Ribbon.VisualStyle.Office2010Blue; break;
                case "Office2010Black": VisualStyle = C1.Win.C1Ribbon.VisualStyle.Office2010Black; break;
                case "Office2010Silver": VisualStyle = C1.Win.C1Ribbon.VisualStyle.Office2010Silver; break;
                case "Office2007Blue": VisualStyle = C1.Win.C1Ribbon.VisualStyle.Office2007Blue; break;
                case "Office2007Black": VisualStyle = C1.Win.C1Ribbon.VisualStyle.Office2007Black; break;
                case "Office2007Silver": VisualStyle = C1.Win.C1Ribbon.VisualStyle.Office2007Silver; break;
                default: VisualStyle = C1.Win.C1Ribbon.VisualStyle.Office2010Blue; break;
            }

            analysisCenterControl1.VisualStyleChange(VisualStyle.ToString());

            string styleName = VisualStyle.ToString();
            switch (styleName)
            {
                // For Custom, the nav bar is given Office2010Blue and then Custom.
                case "Custom": c1NavBar1.VisualStyle = C1.Win.C1Command.VisualStyle.Office2010Blue; c1NavBar1.VisualStyle = C1.Win.C1Command.VisualStyle.Custom; break;
                case "Office2010Blue": c1NavBar1.VisualStyle = C1.Win.C1Command.VisualStyle.Office2010Blue; break;
                case "Office2010Black": c1NavBar1.VisualStyle = C1.Win.C1Command.VisualStyle.Office2010Black; break;
                case "Office2010Silver": c1NavBar1.VisualStyle = C1.Win.C1Command.VisualStyle.Office2010Silver; break;
                case "Office2007Blue": c1NavBar1.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Blue; break;
                case "Office2007Black": c1NavBar1.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Black; break;
                case "Office2007Silver": c1NavBar1.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Silver; break;
                case "WindowsXP": c1NavBar1.VisualStyle = C1.Win.C1Command.VisualStyle.WindowsXP; break;
                default: c1NavBar1.VisualStyle = C1.Win.C1Command.VisualStyle.Office2010Blue; break;
            }

            // The three Office 2010 styles and Custom give the nav bar and every panel a fixed
            // background colour, and Custom also sets black text. The Office 2007 styles leave acc
            // false, so the existing colours stay.
            Color c = Color.FromArgb(207, 221, 238);
            bool acc = true;

            if (styleName == "Office2010Blue")
            {
                c1NavBar1.BackColor = c = Color.FromArgb(207, 221, 238);
            }
            else if (styleName == "Office2010Black")
            {
                c1NavBar1.BackColor = c = Color.FromArgb(139, 139, 139);
            }
            else if (styleName == "Office2010Silver")
            {
                c1NavBar1.BackColor = c = Color.FromArgb(160, 160, 160);
            }
            else if (styleName == "Custom")
            {
                c1NavBar1.BackColor = c = Color.FromArgb(246, 246, 246);
                c1NavBar1.ForeColor = Color.Black;
            }
            else acc = false;

            if (acc)
                foreach (C1NavBarPanel panel in c1NavBar1.Panels)
                    panel.BackColor = c;
            base.Ribbon.EndUpdate();
        }
        private void ConfigureHotSpot(IAnalysis r)
        {
            try
            {
                // A missing "Exception" configuration is replaced by an empty one. One that has
                // values is cloned, so cancelling the dialog leaves the stored copy untouched. One
                // with no values is passed as it is.
                IGenericConfiguration gc = r.Settings.GetValue<IGenericConfiguration>("Exception");
                FrmConfigureHotSpot fcfhs;
                // Measures come from the selected analysis's QueryStructure, while statistics come
                // from r's data structure. A structure of another type makes its cast throw, and
                // ShowException reports it.
                QueryStructure qstr = (QueryStructure)((PlayerReport)analysisCenterControl1.SelectedAnalysis).DataStructure;
                IOlapStructure ostr = null;
                if (gc == null)
                {
                    gc = new GenericConfiguration();
                }
                if (gc.Values.Count != 0)
                {
                    gc = Poly.Clone<IGenericConfiguration>(gc);
                }
                if (((PlayerReport)r).DataStructure != null)
                {
                    ostr = (IOlapStructure)((PlayerReport)r).DataStructure;
                }
                fcfhs = new FrmConfigureHotSpot(gc, qstr != null ? qstr.Measures : null, ostr != null ? ostr.Statistics : null);
                if (fcfhs.ShowDialog(this) == DialogResult.OK)
                {
                    // On OK the edited configuration is stored and r is finished through
                    // ISupportInitialize.EndInit.
                    r.Settings.SetValue("Exception", gc);
                    ((ISupportInitialize)r).EndInit();
                }
            }
            catch (System.Exception exp)
            { ShowException(exp); }
        }

        #endregion
        #endregion

        #region Event Handlers

        private void repositoryExplorerControl1_OnRepositoriesChanged(Repositories r, ListChangedEventArgs e)
        {
            // Serializes the repository list to Base64, stores it in the ACSettings, saves the
            // settings and then resyncs the ribbon.
            string val = Poly.ObjectToBase64(r);
            (Calrivex.Lib.RENDARA.Instance.ActiveConfiguration.AppSettings as ACSettings).Repositories = val;
            Calrivex.Lib.RENDARA.Instance.ActiveConfiguration.AppSettings.Save();
            SyncMenu();
        }

        private void analysisCenterControl1_OnActiveAnalysisPropertyChanged(IAnalysis activeReportProvider, string property)
        {
            SyncMenu();
            SyncTools();
        }

        private void rgGraph_DialogLauncherClick(object sender, EventArgs e)
        {
            if (analysisCenterControl1.SelectedAnalysis != null && analysisCenterControl1.SelectedAnalysis is Report)
            {
                // Opens the selected Report's configuration dialog on tab 2. The document launcher
                // uses tab 0 and the execute and table launchers use tab 1.
                analysisCenterControl1.SelectedAnalysisCommands.ConfigurationCommand.InitialTab = 2;
                analysisCenterControl1.ExecuteCommand(analysisCenterControl1.SelectedAnalysisCommands.ConfigurationCommand);
            }
        }

        private void numPeriods_ValueChanged(object sender, EventArgs e)
        {
            // Any non-null ribbon.Tag makes this handler return without changing anything.
            if (ribbon.Tag != null) return;
            IGenericConfiguration rgc = ((PlayerReport)(Report)analysisCenterControl1.SelectedAnalysis).Settings.GetValue<IGenericConfiguration>("GraphSettings");
            // An empty value is stored as 0 periods, and EndInit on the configuration follows.
            rgc.SetValue("TrendPeriods", numPeriods.ValueIsNull ? 0 : (int)numPeriods.Value);
            rgc.EndInit();
        }

        #endregion

        private void SyncStatus()
        {
            // With no selection the label is cleared. With a selection but no connection the label
            // is left as it is. Otherwise it shows the connection data and the report info
            // separated by " | ".
            if (ActiveCenter.SelectedAnalysis != null)
            {
                if (ActiveCenter.SelectedAnalysis.Connection == null)
                {
                    return;
                }
                else
                {
                    var cd = ActiveCenter.SelectedAnalysis.Connection.ConnectionData;

                    rlReportInfo1.Text = 
                        string.Format("{0} | {1}", cd.ToString(), ActiveCenter.ReportInfo);
                }
            }
            else
            {
                try
                {
                    rlReportInfo1.Text = string.Empty;
                }
                catch (Exception)
                {
                    
                }
            }

        }

        private void rgDocument_DialogLauncherClick(object sender, EventArgs e)
        {
            if (analysisCenterControl1.SelectedAnalysis != null && analysisCenterControl1.SelectedAnalysis is Report)
            {
                analysisCenterControl1.SelectedAnalysisCommands.ConfigurationCommand.InitialTab = 0;
                analysisCenterControl1.ExecuteCommand(analysisCenterControl1.SelectedAnalysisCommands.ConfigurationCommand);
            }
        }

        private void rgTable_DialogLauncherClick(object sender, EventArgs e)
        {
            rgExecute_DialogLauncherClick(sender, e);
        }

        private void c1NavBar1_CloseButtonClick(object sender, CancelEventArgs e)
        {
            // Cancel is not set, so the nav bar still closes. Only the splitter and the sidebar
            // toggle are updated here.
            splitter1.Visible = false;
            rtSidebar.Pressed = false;
        }

        private void rgExecute_DialogLauncherClick(object sender, EventArgs e)
        {
            if (analysisCenterControl1.SelectedAnalysis != null && analysisCenterControl1.SelectedAnalysis is Report)
            {
                analysisCenterControl1.SelectedAnalysisCommands.ConfigurationCommand.InitialTab = 1;
                analysisCenterControl1.ExecuteCommand(analysisCenterControl1.SelectedAnalysisCommands.ConfigurationCommand);
            }
        }
    }
}
