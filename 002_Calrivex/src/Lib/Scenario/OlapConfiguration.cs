using System.Windows;
using System.ServiceModel;
using System.Windows.Threading;
using Independentsoft.Webdav;
using Calrivex.Core;
using Calrivex.Lib.General;
using Calrivex.Lib.Sql;
using Calrivex.Lib.Olap;
using Calrivex.Core.Update;
using Calrivex.Lib.Scenario;
using System.Data.SqlClient;
using Calrivex.Core.Patch;
using Calrivex.Core.Utilities;
using Calrivex.Lib.Notification;
using Calrivex.Core.ControlsAndWindows;
using System.Collections.Generic;
using Calrivex.Lib.Communication;
using System.Windows.Controls;
using Calrivex.Lib.PlanningServices;
using Calrivex.Lib.PlanningServices.Contracts;
using Calrivex.Core.Update.UpdateWizard;
using Calrivex.Core.Update.IISUpdateWizard;
using Microsoft.AnalysisServices;
using Microsoft.AnalysisServices.Xmla;
using System.IO.Pipes;
using System.Security;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Xml.Serialization;

namespace Calrivex.Lib.Scenario
{
    /// <summary>
    /// Input for OlapFactory. ConnectionData names the server, database and cube. OriginalMeasures
    /// lists the measures CreateMeasures extends, and each needs sources with DataSourceViewID,
    /// Schema, Name and Column set, as GetMeasures fills them for table-bound partitions.
    /// </summary>
    public class OlapConfiguration : ScenarioConfiguration
    {
        private List<MeasureInfo> originalMeasures = new List<MeasureInfo>();
        public List<MeasureInfo> OriginalMeasures
        {
            get { return originalMeasures; }
            set { originalMeasures = value; }
        }


        private OlapConnectionData connectionData;
        public OlapConnectionData ConnectionData
        {
            get { return connectionData; }
            set { connectionData = value; }
        }
    }
}
