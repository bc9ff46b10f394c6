/*
 * An analysis project that keeps its spreadsheet as an in-memory stream and can ask subscribers to
 * save it.
 */
using System.IO;

namespace Calrivex.Lib
{
    public delegate void SpreadSaveRequested();

    public class OmniProject : AnalysisProject
    {

        public event SpreadSaveRequested OnSpreadSaveRequested;

        public void SaveSpread()
        {
            // With no subscribers, nothing happens.
            if (OnSpreadSaveRequested != null)
            {
                OnSpreadSaveRequested();
            }
        }

        public System.IO.MemoryStream SpreadDocument = null;

    }

}
