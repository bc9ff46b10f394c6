/*
 * Keeps a report's links in a navigation chain: First is the master report, while Previous and
 * Next point to neighbouring reports. Last and ClearReportData walk the chain through each linked
 * report's own History.
 */
using System;
using System.Windows.Forms;

namespace Calrivex.Lib.CP3
{
	[Serializable]
	public class ReportHistory
	{
		#region Fields
		private Report prevoius;
		private Report next;
		private Report first;
		#endregion

		#region Constructors
		public ReportHistory(Report masterReport)
		{
			Previous = null;
			Next = null;
			First = masterReport;
		}
		#endregion

		#region Properties
		public Report Previous
		{
			get { return prevoius; }
			set { prevoius = value; }
		}
		public Report Next
		{
			get { return next; }
			set { next = value; }
		}
		public Report First
		{
			get { return first; }
			set { first = value; }
		}
		/// <summary>
		/// The getter follows History.Next from First until Next is null; if First has no History,
		/// First itself is the last report.
		/// </summary>
		public Report Last
		{
			get
			{
				Report result = null;
				Report current = First;
				if (current.History == null)
					return current;

				for (; current.History.Next != null; current = current.History.Next) ;
				result = current;

				return result;
			}
			// The setter splices value in over the last report: it becomes the predecessor's Next,
			// or replaces First when there is no predecessor.
			set
			{
				Report report = Last;
				if (report.History == null || report.History.Previous == null)
					First = value;
				else
					report.History.Previous.History.Next = value;
			}
		}
		#endregion

		/// <summary>
		/// Clears data forward through Next, then backward through Previous; the report owning this
		/// history is not cleared here.
		/// </summary>
		public void ClearReportData()
		{
			Report report = this.Next;
			while (report != null)
			{
				report.ClearData();
				report = report.History.Next;
			}
			report = this.Previous;
			while (report != null)
			{
				report.ClearData();
				report = report.History.Previous;
			}
		}
	}
}
