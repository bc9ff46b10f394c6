/*
 * Creates a new analysis from a properties dialog and saves it to the location given at
 * construction. It gives the analysis a document configuration holding the command's location and
 * location type, saves it there, then makes it the active analysis of the provider stored as
 * target. Execute returns that analysis, or null when the dialog is cancelled.
 */
using System;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using System.Xml.Serialization;
using Calrivex.Lib.Objects;

namespace Calrivex.Lib.WinControls.Commands
{
    [Serializable]
    public class CreateNewDocumentCommand : CommandBase, ILocation
    {
        private string location;
        private LocationTypeEnum locationType;

        public CreateNewDocumentCommand(IAnalysisProvider ac, LocationTypeEnum locationType, string location)
        {
            this.Target = ac;
            this.location = location;
            this.locationType = locationType;
        }
        
        public override Object Execute(Object args)
        {
            IAnalysis analysis = null;

            try
            {
                IAnalysisProvider ac = (IAnalysisProvider)target;

                // always start with a report when creating a new window, because the moment we load, we don't know anymore what we are loading
                Forms.FrmAnalysisProperties frm = new Forms.FrmAnalysisProperties();
                // Cancelling returns null before anything is saved or the active analysis changes.
                if (frm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return null;

                analysis = frm.Analysis;

                // A fresh configuration replaces any the dialog set, so where the analysis is
                // saved comes from this command, not the form.
                analysis.DocumentConfiguration = new DocumentConfiguration();
                analysis.DocumentConfiguration.Location = location;
                analysis.DocumentConfiguration.LocationType = locationType;

                // Saving comes before activation, so a failing save leaves the provider's active
                // analysis unchanged.
                Poly.Save(analysis, this.Location);

                ac.ActiveAnalysis = analysis;
            }
            catch (Exception ex)
            {
                // Failures are dispatched rather than thrown; the return value is then the
                // analysis if the dialog had already produced it, otherwise null.
                RENDARA.DispatchException(ex, true);
            }
            return analysis;
        }

        public string Location
        {
            get { return location; }
            set { location = value; }
        }

        public LocationTypeEnum LocationType
        {
            get
            {
                return locationType;
            }
            set
            {
                locationType = value;
            }
        }
    }
}
