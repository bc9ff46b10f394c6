using Calrivex.Lib.WinControls.Repository.Classes;
using Calrivex.Lib.WinControls.Repository.Controls;
using Calrivex.Merlin;
using System;
using System.Windows.Forms;

namespace Calrivex.Lib.WinControls.Repository.Forms
{
	/// <summary>
	/// Et C#-wizard, der bruges til at opsætte varierende informationsarkitekturer baseret på
	/// Calrivex.Library.Repository System - dvs. filesystems, sql baserede eller WebDAV arkitekturer
	/// til hosting af Calrivex.Lib.Object typerne
	/// </summary>
	public partial class FrmRepoConfWizard : C1.Win.C1Ribbon.C1RibbonForm, i18n.ITranslatable
	{
		/// <summary>
		/// Event, der aktiveres, når kontrolleren vil bruge et nyt repository
		/// </summary>
		public event OnInitRepository InitRepository;

		/// <summary>
		/// Default indstillingerne for repositoriet - de kan tappes fra Merlin.ISource
		/// interfacet, med et lille trick... tilføj bare statisk "Default" type til hver klasse,
		/// der implementere Merlin.ISource, og benyt dataudveksling klassen Classes.DefaultRepositorySettings
		/// til at overføre disse 
		/// </summary>
		private DefaultRepositorySettings defaultSettings = null;

		/// <summary>
		/// Default indstillingerne for repositoriet - de kan tappes fra Merlin.ISource
		/// interfacet, med et lille trick... tilføj bare statisk "Default" type til hver klasse,
		/// der implementere Merlin.ISource, og benyt dataudveksling klassen Classes.DefaultRepositorySettings
		/// til at overføre disse 
		/// </summary>
		public DefaultRepositorySettings DefaultSettings
		{
			get { return defaultSettings; }
			set {
				// Pages[1] must stay a WizardStep_2. Only this setter enables the SQL and WebDAV
				// choices, so without defaults only the file system can be picked.
				defaultSettings = value;
				// enable options 2 and 3 (ffs sql based settings, websdav based)
				(Pages[1] as WizardStep_2).RbSqlSource.Enabled = true;
				(Pages[1] as WizardStep_2).RbWebDAVSource.Enabled = true;
			}
		}
		
		/// <summary>
		/// Det aktuelle repository, som vil blive initieret efter wizardtrinnene
		/// </summary>
		public ISource source = null;

		/// <summary>
		/// Alle trinene i wizarden
		/// </summary>
		public Control[] Pages = new Control[] { 
			new WizardStep_1(), 
			new WizardStep_2(), 
			new WizardStep_3a(), 
			new WizardStep_3b(), 
			new WizardStep_3c(),
			new WizardStep_4()
		};
		
		/// <summary>
		/// The panel holds exactly one step at a time. Every navigation branch removes Controls[0]
		/// before adding the next page, so Controls[0] is always the current step.
		/// </summary>
		public FrmRepoConfWizard()
		{
			InitializeComponent();
			pnlWizard.Controls.Add(Pages[0]);
			ApplyTranslations();
			// This overrides the White foreground set by the designer.
			ForeColor = System.Drawing.Color.Black;
		}

		/// <summary>
		/// ITranslabe interfacet
		/// </summary>
		public void ApplyTranslations(string regionCode = "")
		{
			// An empty code keeps the current culture and only refreshes the texts.
			if (!string.IsNullOrEmpty(regionCode)) i18n.Language.Culture = new System.Globalization.CultureInfo(regionCode);

			// generelle knapper, titler, m.v.
			btnCancel.Text = i18n.Language.GLBL_Cancel;
			btnNext.Text = i18n.Language.GLBL_Next;
			btnPrev.Text = i18n.Language.GLBL_Back;
			btnCheckSettings.Text = i18n.Language.WINCTRL_FrmRepoConfWzrd_TstSet;
			this.Text = i18n.Language.WINCTRL_FrmRepoConfWzrd_Ttl;
		}

		#region Formens knapper
		private void btnCancel_Click(object sender, EventArgs e)
		{
			base.Close();
		}

		private void btnNext_Click(object sender, EventArgs e)
		{			
			// efter trin et
			if (pnlWizard.Controls[0] is WizardStep_1)
			{
				pnlWizard.Controls.Remove(pnlWizard.Controls[0]);
				pnlWizard.Controls.Add(Pages[1]);
				btnPrev.Enabled = true;
				btnCheckSettings.Visible = false;
			}
			// efter trin to
			else if (pnlWizard.Controls[0] is WizardStep_2)
			{
				WizardStep_2 ws2 = (pnlWizard.Controls[0] as WizardStep_2);
				// Any choice that is neither file system nor SQL lands on the WebDAV page.
				Control nextStep = 
					ws2.IsFileSystem ?
					Pages[2]
					:
					(ws2.IsSQL ? 
					Pages[3]
					:
					Pages[4]
						);
				
				pnlWizard.Controls.Remove(pnlWizard.Controls[0]);
				pnlWizard.Controls.Add(nextStep);

				// sql's og webdav's vil skulle teste, om indstillingerne er korrekt

				if (ws2.IsFileSystem) btnCheckSettings.Visible = false;
				else btnCheckSettings.Visible = true;

				// The step was added just above, so Controls[0] is now the chosen step 3 page and
				// the cast matches the radio choice. DefaultSettings must be assigned before the
				// SQL or WebDAV option is taken, as both read from it.
				if (ws2.IsSQL) (pnlWizard.Controls[0] as WizardStep_3b).DefaultConnectionString = DefaultSettings.DatabaseConnectionString;
				else if (ws2.IsWebDAV) (pnlWizard.Controls[0] as WizardStep_3c).DefaultSharepointAddress = DefaultSettings.SharepointLocation;
				else if (ws2.IsFileSystem) (pnlWizard.Controls[0] as WizardStep_3a).SettingLocation = RENDARA.DefaultLocalRepositorySettingsLocation;
			}
			// efter trin tre
			else if (pnlWizard.Controls[0] is WizardStep_3a)
			{
				// An empty location shows a message and keeps the user on this step.
				if (string.IsNullOrEmpty((pnlWizard.Controls[0] as WizardStep_3a).SettingLocation))
				{
					MessageBox.Show(i18n.Language.WINCTRL_FrmRepoConfWzrd_Msg01);
				}
				else
				{
					WizardStep_3a ws3 = (pnlWizard.Controls[0] as WizardStep_3a);

					source = new FileSystemSource(ws3.SettingLocation);

					pnlWizard.Controls.Remove(pnlWizard.Controls[0]);
					pnlWizard.Controls.Add(Pages[5]);
					btnPrev.Enabled = true;
					btnCheckSettings.Visible = false;
					btnNext.Text = i18n.Language.GLBL_Finish;
				}

			}
			// efter trin tre b
			else if (pnlWizard.Controls[0] is WizardStep_3b)
			{
				WizardStep_3b ws3 = (pnlWizard.Controls[0] as WizardStep_3b);

				// A throwaway source is built first. The real one is created only when that
				// succeeds; on failure the user stays on this step.
				if (!TestSettings()) return;

				// Linked accounts also pass the current Windows domain and user name.
				if (ws3.LinkAccounts) {
					source = new SqlDbSource(
						 ws3.Username
						,ws3.Password
						,Environment.UserDomainName
						,Environment.UserName
						,ws3.ConnectionString);

				} else {
					source = new SqlDbSource(
						ws3.Username
						,ws3.Password
						,ws3.ConnectionString);
				}
							
				pnlWizard.Controls.Remove(pnlWizard.Controls[0]);
				pnlWizard.Controls.Add(Pages[5]);
				btnPrev.Enabled = true;
				btnCheckSettings.Visible = false;
				btnNext.Text = i18n.Language.GLBL_Finish;
			}
			// efter trin tre c
			else if (pnlWizard.Controls[0] is WizardStep_3c)
			{
				WizardStep_3c ws3 = (pnlWizard.Controls[0] as WizardStep_3c);

				if (!TestSettings()) return;

				if (ws3.UseThisUser) {
					source = new WebDavSource(ws3.SharepointAddress);
				}
				else {
					source = new WebDavSource(ws3.Username, ws3.Password, ws3.Domain, ws3.SharepointAddress);
				}
				
				pnlWizard.Controls.Remove(pnlWizard.Controls[0]);
				pnlWizard.Controls.Add(Pages[5]);
				btnPrev.Enabled = true;
				btnCheckSettings.Visible = false;
				btnNext.Text = i18n.Language.GLBL_Finish;
			}
			// efter trin fire
			else if (pnlWizard.Controls[0] is WizardStep_4)
			{
				// The source type decides which step page to read. The values come from the shared
				// Pages array, not the panel, because each page object is reused and keeps what
				// was typed.
				btnPrev.Enabled = true;
				btnCheckSettings.Visible = false;


				// giv ansvaret til hosten
				DefaultRepositorySettings newPrefs = new DefaultRepositorySettings();
				
				// først for database repositoriets vedkommende
				if (source is SqlDbSource) {
					WizardStep_3b ws3b = Pages[3] as WizardStep_3b;
					newPrefs.LocationType = Objects.LocationTypeEnum.Server;
					newPrefs.dbUsername = ws3b.Username;
					newPrefs.dbPassword = ws3b.Password;
					newPrefs.LinkAccount = ws3b.LinkAccounts;
					newPrefs.DatabaseConnectionString = ws3b.ConnectionString;
					newPrefs.AddDefaultRootNode = ws3b.CreateDefaultRepoNode;
				}
				// bær videre med fil-system baseret opsætning
				else if (source is FileSystemSource) {
					WizardStep_3a ws3a = Pages[2] as WizardStep_3a;
					newPrefs.LocationType = Objects.LocationTypeEnum.Disk;
					newPrefs.FileSystemSettingsLocation = ws3a.SettingLocation;
					newPrefs.AddDefaultRootNode = ws3a.AddDefaultLocation;
					newPrefs.DefaultRootLocation = ws3a.DefaultLocation;
				} 
				// webdav opsætning
				else if (source is WebDavSource) {
					WizardStep_3c ws3c = Pages[4] as WizardStep_3c;
					newPrefs.LocationType = Objects.LocationTypeEnum.WebDAV;
					newPrefs.AddDefaultRootNode = ws3c.AddDefaultLocation;
					newPrefs.UseCurrentWinAccount = ws3c.UseThisUser;
					newPrefs.SharepointLocation = ws3c.SharepointAddress;
					newPrefs.WinUsername = ws3c.Username;
					newPrefs.WinPassword = ws3c.Password;
					newPrefs.WinDomain = ws3c.Domain;
				}

                // kast event for vært
				InitRepository(source, newPrefs);

				// luk det hele hjem...
				Close();
			}
		}

		private void btnPrev_Click(object sender, EventArgs e)
		{
			// 	foregående trin 1: deaktiver den der tilbage-knap
			if (pnlWizard.Controls[0] is WizardStep_1)
			{
				btnPrev.Enabled = false;
			}
			// foregående trin 1 -> 2
			else if (pnlWizard.Controls[0] is WizardStep_2)
			{

				btnPrev.Enabled = false;
				pnlWizard.Controls.Remove(pnlWizard.Controls[0]);
				pnlWizard.Controls.Add(Pages[0]);
				btnCheckSettings.Visible = false;

			}
			// foregående trin 2 -> 3
			else if (pnlWizard.Controls[0] is WizardStep_3a || pnlWizard.Controls[0] is WizardStep_3b || pnlWizard.Controls[0] is WizardStep_3c)
			{
				btnPrev.Enabled = true;
				pnlWizard.Controls.Remove(pnlWizard.Controls[0]);
				pnlWizard.Controls.Add(Pages[1]);
				btnCheckSettings.Visible = false;
			}
			// foregående trin 3 -> 4
			else if (pnlWizard.Controls[0] is WizardStep_4)
			{
				btnPrev.Enabled = true;
				// The Finish text is set when step 4 is entered, so it is reset when leaving it.
				btnNext.Text = i18n.Language.GLBL_Next;

				// The step 2 radio choice picks which step 3 page to return to, since the panel no
				// longer holds it.
				WizardStep_2 ws = Pages[1] as WizardStep_2;

				if (ws.IsFileSystem)
				{
					pnlWizard.Controls.Remove(pnlWizard.Controls[0]);
					pnlWizard.Controls.Add(Pages[2]);
					btnCheckSettings.Visible = false;
				}
				else if (ws.IsSQL)
				{
					pnlWizard.Controls.Remove(pnlWizard.Controls[0]);
					pnlWizard.Controls.Add(Pages[3]);
					btnCheckSettings.Visible = true;
				}
				else if (ws.IsWebDAV)
				{
					pnlWizard.Controls.Remove(pnlWizard.Controls[0]);
					pnlWizard.Controls.Add(Pages[4]);
					btnCheckSettings.Visible = true;
				}
			}
		}
		#endregion

		/// <summary>
		/// Tester de indtastede indstillinger
		/// </summary>
        /// <returns>TRUE, hvis indstillingerne er værende</returns>
		public bool TestSettings()
		{
			// Success means only that the source constructor did not throw; the test object is
			// discarded. On any other step, including the file-system step, this returns false.
			bool retVal = false;
			if (pnlWizard.Controls[0] is WizardStep_3b)
			{
				WizardStep_3b ws3 = (pnlWizard.Controls[0] as WizardStep_3b);
				try
				{
					// The three-argument constructor is used even when LinkAccounts is set.
					SqlDbSource def = new SqlDbSource(ws3.Username, ws3.Password, ws3.ConnectionString);
					retVal = true;
				}
				catch (Exception)
				{
					MessageBox.Show(i18n.Language.WINCTRL_FrmRepoConfWzrd_Msg02);
				}
			}
			else if (pnlWizard.Controls[0] is WizardStep_3c)
			{
				WizardStep_3c ws3 = (pnlWizard.Controls[0] as WizardStep_3c);
				try
				{
					WebDavSource def = ws3.UseThisUser ? new WebDavSource(ws3.SharepointAddress) : new WebDavSource(ws3.Username, ws3.Password, ws3.Domain, ws3.SharepointAddress);
					retVal = true;
				}
				catch (Exception ex)
				{
					// One specific exception message selects its own text, and every other failure
					// falls back to the generic message.
					if (ex.Message == "err_xx537") MessageBox.Show(i18n.Language.WINCTRL_FrmRepoConfWzrd_Msg03);
					else MessageBox.Show(i18n.Language.WINCTRL_FrmRepoConfWzrd_Msg02);
				}
			}

			return retVal;
		}

		/// <summary>
		/// Tester indstillingerne
		/// </summary>
		private void btnCheckSettings_Click(object sender, EventArgs e)
		{
			// Failures already show their own message inside TestSettings, so only success is
			// reported here.
			if (TestSettings()) MessageBox.Show(i18n.Language.WINCTRL_FrmRepoConfWzrd_Msg04);
		}
	}
}
