/*
 * Carries the settings for building scenario structures in an OLAP cube: the naming defaults
 * inherited from ScenarioConfiguration, the measures chosen as originals, and the server
 * connection data. OlapFactory reads ConnectionData when it connects and walks OriginalMeasures
 * when it creates plan measures.
 */
using System.Windows;
using System.ServiceModel;
using System.Windows.Threading;
using Calrivex.Lib.Olap;
using Calrivex.Lib.Scenario;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Windows.Controls;
using Microsoft.AnalysisServices;
using System.IO.Pipes;
using System.Security;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Xml.Serialization;

namespace Calrivex.Lib.Scenario
{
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
