/*
 * Handles ribbon and explorer events for the analysis center form: choosing and applying a visual
 * theme, switching the UI language, opening help, toggling map scaling and disposing designer
 * components. The theme name lives in a static property that the theme combo writes and ApplyTheme
 * reads, and ApplyTheme stores it in the active configuration's ACSettings. A language change
 * first asks for confirmation and closes all analysis pages, then translates the form and saves
 * the culture code. The repository explorer handlers only forward their arguments to shared
 * handlers and return those handlers' results.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1Ribbon;
using Calrivex.i18n;
using Calrivex.Lib;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.WinControls;
using Calrivex.Lib.WinControls.Repository.Controls;
using Calrivex.Merlin;
using C1.Win.C1Themes;
using Calrivex.Lib.Map;

namespace Calrivex.AC.Center
{
    public partial class FrmAnalysisCenter : C1RibbonForm, ITranslatable
    {
        private void DocumentAttributesButton_Click(object sender, EventArgs e)
        {
            // The editor gets the key of the opened-document entry whose value is the selected
            // analysis; if nothing matches, FirstOrDefault yields a default pair and the editor
            // receives that pair's default key.
            DocumentAttributesEditor editor = new DocumentAttributesEditor(OpenedDocuments.FirstOrDefault(x => x.Value == analysisCenterControl1.SelectedAnalysis).Key);
            editor.Show();
        }

        private void rcmbTheme_DropDown(object sender, EventArgs e)
        {
            Assembly a = Assembly.GetExecutingAssembly();
            Stream s = a.GetManifestResourceStream("Calrivex.AC.Resources.Default.c1theme");

            // The list is rebuilt each time the drop-down opens, so clearing first keeps entries
            // from piling up; the non-ComponentOne "Calrivex Default" entry is always appended
            // last.
            rcmbTheme.Items.Clear();
            string[] themes = C1ThemeController.GetThemes();
            foreach (String theme in themes)
            {
                rcmbTheme.Items.Add(theme);
            }

            rcmbTheme.Items.Add("Calrivex Default");
        }

        private void rcmbTheme_ChangeCommitted(object sender, EventArgs e)
        {
            // The static ThemeName must be set before ApplyTheme runs, because ApplyTheme reads it
            // rather than taking a parameter.
            ThemeName = rcmbTheme.Text;
            ApplyTheme();
            SyncMenu();
        }

        public void ApplyTheme()
        {
            // A null or empty name leaves both the controls and the saved setting unchanged.
            if (string.IsNullOrEmpty(ThemeName))
                return;
            ACSettings settings = RENDARA.Instance.ActiveConfiguration.AppSettings as ACSettings;
            C1Theme theme = null;
            // "Calrivex Default" is not a ComponentOne theme, so it is never looked up. The theme
            // stays null, and only the setting is stored, with nothing applied to the controls.
            if (ThemeName != "Calrivex Default")
            {
                // If no theme matches the name, theme stays null and neither branch below runs, so
                // nothing is applied or saved.
                theme = C1ThemeController.GetThemeByName(ThemeName, false);
            }
            if (theme != null)
            {
                // Setting the combo text keeps it in step with the applied theme when this method
                // is called from outside the combo's own event.
                rcmbTheme.Text = ThemeName;
                C1ThemeController.ApplyThemeToControlTree(this, theme, null);
                // The settings file is written only when the stored name differs, so reapplying
                // the same theme causes no save.
                if (settings.ThemeName== null ||  settings.ThemeName != ThemeName)
                {
                    settings.ThemeName = ThemeName;
                    settings.Save();
                }
            }
            else if (ThemeName == "Calrivex Default")
            {
                if (settings.ThemeName == null || settings.ThemeName != ThemeName)
                {
                    settings.ThemeName = ThemeName;
                    settings.Save();
                }
            }
        }

        /// <summary>
        /// Static, so one theme name is shared by every instance of this form.
        /// </summary>
        public static string ThemeName { get; set; }

        private void repositoryExplorerControl1_OnShowAnalysisRequest(object sender, IAnalysisDocumentAC analysisDocument)
        {
            repositoryExplorer_OnShowAnalysisRequest(sender, analysisDocument);
        }

        private void repositoryExplorerControl1_OnShowAnalysisWithNodeRequest(object sender, ShowAnalysisEventArgs e)
        {
            repositoryExplorer_OnShowAnalysisWithNodeRequest(sender, e);
        }

        private Node repositoryExplorerControl1_OnGetAnalysisNodeRequest(object sender, EventArgs e)
        {
            return repositoryExplorer_OnGetAnalysisNodeRequest(sender, e);
        }

        private object repositoryExplorerControl1_OnGetNodeContentRequest(object sender, ShowAnalysisEventArgs e)
        {
            return repositoryExplorer_OnGetNodeContentRequest(sender, e);
        }

        private void rcbLang_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Answering No skips the whole change: no pages are closed and the setting is kept.
            DialogResult dr = MessageBox.Show(Language.AC_FrmAnalCent_ChgLngMsg, Language.AC_FrmAnalCent_ChgLngTtl, MessageBoxButtons.YesNo);
            if (dr == DialogResult.Yes)
            {
                analysisCenterControl1.CloseAllPages();

                // Promjena jezika
                string selected = rcbLang.SelectedItem.Text;
                // The combo shows display names, so the culture code is found by matching the
                // selected text against each culture's Name.
                string languagecode = LanguageCollection.Cultures.Where(c => c.Name == selected).FirstOrDefault().CultureCode;                                
                ApplyTranslations(languagecode);
                // Promjena jezika
                // Spremanje vrijednosti u appSettings
                (RENDARA.Instance.ActiveConfiguration.AppSettings as ACSettings).LanguageCode = languagecode;
                // Saving persists the new culture code in the active configuration's app settings.
                RENDARA.Instance.ActiveConfiguration.AppSettings.Save();
            }   
        }

        private void ribbonButton2_Click(object sender, EventArgs e)
        {
            string selected = rcbLang.SelectedItem.Text;
            string languagecode = LanguageCollection.Cultures.Where(c => c.Name == selected).FirstOrDefault().CultureCode;

            // Only hr-HR selects the HR help URL; en-US and any other code, for example de-DE,
            // open the ENG URL.
            switch (languagecode)
            {
                case ("en-US"):
                    System.Diagnostics.Process.Start(RENDARA.ACHelpUrlENG);
                    break;

                case ("hr-HR"):
                    System.Diagnostics.Process.Start(RENDARA.ACHelpUrlHR);
                    break;


                default:
                    System.Diagnostics.Process.Start(RENDARA.ACHelpUrlENG);
                    break;
            }
        }

        private void ribbonButton4_Click(object sender, EventArgs e)
        {
        }

        private void ribbonButton5_Click(object sender, EventArgs e)
        {
        }

        private void on_ramnew_click(object sender, EventArgs e)
        {
        }

        private void ribbon_DragDrop(object sender, DragEventArgs e)
        {
        }

        private void FrmAnalysisCenter_DragDrop(object sender, DragEventArgs e)
        {
        }

        private void rbDash_Vertical_Map_Click(object sender, EventArgs e)
        {
            // Both map layout buttons pass the clicked item to the shared Handle_RibbonButton.
            Handle_RibbonButton((RibbonItem)sender);
        }

        private void rbDash_Horizontal_Map_Click(object sender, EventArgs e)
        {
            Handle_RibbonButton((RibbonItem)sender);
        }

        private void ribbonGroup4_DialogLauncherClick(object sender, EventArgs e)
        {
        }

        private void ScalePerMeasureCb_CheckedChanged(object sender, EventArgs e)
        {
            // While ignoreToogle is set, Checked changes are ignored, so code can update the box
            // without changing any report's scale type.
            if (ignoreToogle)
                return;

            Report report = null;
            // The report is the active analysis itself or, for a dashboard, its selected report;
            // any other analysis leaves it null and nothing changes.
            if (analysisCenterControl1.ActiveAnalysis is Report)
            {
                report = analysisCenterControl1.ActiveAnalysis as Report;
            }
            else if (analysisCenterControl1.ActiveAnalysis is DashBoard)
            {
                report = (analysisCenterControl1.ActiveAnalysis as DashBoard).SelectedReport;
            }

            if (report == null)
                return;

            // Checked scales values within measure groups; unchecked scales them relative to all
            // values.
            if (this.ScalePerMeasureCb.Checked)
                ((PlayerReport)report).GeoQuery.ScaleType = ScaleType.RelativeWithinMeasureGroups;
            else
                ((PlayerReport)report).GeoQuery.ScaleType = ScaleType.RelativeToAll;


        }

        private void rbLayersAndPolygons_Click(object sender, EventArgs e)
        {
            Handle_RibbonButton((RibbonItem)sender);
        }

        protected override void Dispose(bool disposing)
        {
            // The designer components are released only on an explicit Dispose, not during
            // finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
