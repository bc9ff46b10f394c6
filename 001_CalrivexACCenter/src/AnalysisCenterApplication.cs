/*
 * Starts the analysis center desktop application. It turns on visual styles, then loops until
 * LicenseManager yields a license, showing the license dialog after each failed attempt and
 * exiting if the user cancels it. Once licensed, it prepares the main form while it is hidden and
 * runs it as the message loop. The validated license is cached in one shared static field, which
 * ActiveLicence loads lazily and ReloadLicense replaces, so other forms such as the about dialog
 * read the same license. A configuration error ends the process after it is reported or the faulty
 * configuration file is deleted.
 */
using System;
using System.ComponentModel;
using Calrivex.Lib;
using Calrivex.Lib.WinControls.Forms;
using Calrivex.Licensing;
using Calrivex.i18n;
using System.Windows.Forms;
using System.Configuration;

namespace Calrivex.AC.Center
{
    [LicenseProvider(typeof(AnalysisCenterLicenseProvider))]
    public static class AnalysisCenterApplication
    {
        /// <summary>
        /// Shared by ActiveLicence, ReloadLicense and the startup loop; volatile so a write on one
        /// thread is seen by reads on others. Null means no license has validated yet.
        /// </summary>
        private static volatile CalrivexLicense activeLicence = null;

        /// <summary>
        /// STAThread is required by Windows Forms, whose dialogs and controls rely on a
        /// single-threaded apartment.
        /// </summary>
        [System.LoaderOptimization(System.LoaderOptimization.MultiDomain)]
        [STAThread]
        static void Main()
        {
            MainProgram();
        }

        /// <summary>
        /// Lets other code start the application through the same path as Main.
        /// </summary>
        public static void RunApplication()
        {
            MainProgram();
        }

        internal static void MainProgram()
        {
            try
            {
                string[] commandLineArgs = Environment.GetCommandLineArgs();

                // Both calls must come before the first window is created, since
                // SetCompatibleTextRenderingDefault throws once a window exists.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                bool licenseError = false;

                // Repeats until Validate returns a license; each failed pass opens the license
                // dialog, and an OK result from it leads back here for another Validate call.
                while (AnalysisCenterApplication.activeLicence == null)
                {
                    try
                    {
                        licenseError = false;
                        AnalysisCenterApplication.activeLicence = (CalrivexLicense)LicenseManager.Validate(typeof(AnalysisCenterLicensedComponent), null);
                    }
                    catch(TrialLicenseException)
                    {
                        // An expired trial shows a message first; every failure then falls through
                        // to the license dialog below.
                        licenseError = true;
                        MessageBox.Show(String.Format("{0}\r\n", Language.AC_ACApp_TrialExp), Calrivex.Lib.RENDARA.ProductName);
                    }
                    catch
                    {
                        licenseError = true;
                    }

                    if (licenseError)
                    {
                        // The dialog runs as its own message loop through Application.Run and
                        // receives the still-null license and IsLicenseValid as its validation
                        // callback.
                        FrmLicense frmLicense = new FrmLicense(new AnalysisCenterLicenseProvider(), AnalysisCenterApplication.activeLicence, true, new Func<CalrivexLicense, bool>(AnalysisCenterApplication.IsLicenseValid));
                        frmLicense.StartPosition = FormStartPosition.CenterScreen;
                        Application.Run(frmLicense);
                        // Any result other than OK ends the process instead of trying validation
                        // again.
                        if (frmLicense.DialogResult != DialogResult.OK)
                            Environment.Exit(0);
                    }

                }

                // FrmAnalysisCenterLoad_Test runs while the main form is hidden; Application.Run
                // then shows it and returns only when it closes.
                FrmAnalysisCenter analysisCenter = new FrmAnalysisCenter();
                analysisCenter.Hide();
                analysisCenter.FrmAnalysisCenterLoad_Test();
                Application.Run(analysisCenter);
            }
            catch (ConfigurationException ex)
            {
                try
                {
                    // Without a file name, only the inner exception message is shown; with one,
                    // that configuration file is deleted so the next start begins from a reset
                    // configuration.
                    if (string.IsNullOrEmpty(((ConfigurationException)ex).Filename))
                    {
                        MessageBox.Show(null, String.Format(Language.AC_ACApp_ConfErr, ((Exception)ex).InnerException.Message), Language.AC_ACApp_ConfErrTitle);
                    }
                    else
                    {
                        System.IO.File.Delete(((ConfigurationException)ex).Filename);
                        MessageBox.Show(Language.AC_ACApp_ConfReset, Application.ProductName);
                    }
                }
                catch (Exception ex2)
                {
                    // Reached when showing the message or deleting the file fails; the original
                    // and the new error messages are both reported.
                    MessageBox.Show(null, String.Format(Language.AC_ACApp_ConfErr2, ((Exception)ex).InnerException.Message, ex2.Message), Language.AC_ACApp_ConfErrTitle);
                }
                    
                // Every configuration-error path ends the process here.
                Environment.Exit(0);
            }
            catch (Exception ex)
            {
                Lib.Utility.E(ex, false);
            }
        }

        public static bool IsLicenseValid(CalrivexLicense l)
        {
            return l != null;
        }

        /// <summary>
        /// Reading this may trigger a license validation through ActiveLicence.
        /// </summary>
        internal static bool IsApplicationLicensed
        {
            get { return AnalysisCenterApplication.IsLicenseValid(AnalysisCenterApplication.ActiveLicence); }
        }

        /// <summary>
        /// Validates again and stores the result in the shared field; an exception from Validate
        /// reaches the caller and leaves the field unchanged.
        /// </summary>
        public static CalrivexLicense ReloadLicense()
        {
            AnalysisCenterApplication.activeLicence = (CalrivexLicense)LicenseManager.Validate(typeof(AnalysisCenterLicensedComponent), (object)null);
            return AnalysisCenterApplication.activeLicence;
        }

        public static CalrivexLicense ActiveLicence
        {
            get
            {
                // Loads lazily on first read; if ReloadLicense throws, the exception reaches
                // whoever read the property.
                if (AnalysisCenterApplication.activeLicence == null)
                    AnalysisCenterApplication.ReloadLicense();
                return AnalysisCenterApplication.activeLicence;
            }
        }


    }
}
