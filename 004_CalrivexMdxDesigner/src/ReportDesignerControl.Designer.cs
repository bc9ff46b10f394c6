using Calrivex.i18n;
using System;
using System.Windows.Forms;
namespace Calrivex.MdxDesigner
{
	public partial class ReportDesignerControl : UserControl, ITranslatable
	{

		private void mitbChartMin_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		private void mitbChartAvg_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		private void mitbChartColumnAsPoint_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		private void misbChartTrend_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		private void mitbOpen_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		private void mitbPrint_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		private void mitbRepository_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		private void tsFileAndPrint_ButtonClick(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		private void mitsDesigner_ButtonClick(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		private void mitbNewOnDefault_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		private void mitbNew_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		private void mitbConnection_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		private void mitbConfigureAnalysis_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		private void mitbDesign_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		private void saveToExcel_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		partial void misbDash_Vertical_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		partial void misbDash_Horizontal_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		partial void misbDash_ChangeOrientation_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		partial void misbDash_AddGroup_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		partial void misbDash_RemoveGroup_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		partial void misbDash_AddPanel_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		partial void misbDash_RemovePanel_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		private void toolStripButton2_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		private void tsbMap_Click(object sender, EventArgs e)
		{
		}

		private void toolStripMenuItem1_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		private void toolStripMenuItem2_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		private void toolStripMenuItem3_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		private void tsbMiniGRaph_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		partial void rtTableMerge_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		private void rtMdxEditor_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		partial void rtMdxEditorDocuments_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		private void editToolStripMenuItem_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		partial void btnPoligons_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		partial void tsbLayers_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		partial void misDisplayMap_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		partial void misbnewDashboard_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		partial void misSelectAll_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		partial void misDiameter_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		partial void misOverlapBubbles_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		partial void misBubblesColors_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		partial void rtMdxEditorDashBoard_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		private void misbTableMax_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		private void misbTableMin_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		private void misbTableHotSpot_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		private void tbChartTrendNone_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		private void tbChartTrendPoly_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		private void tbChartTrendLog_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		private void tbChartTrendFourier_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		private void tbChartTrendExponent_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		private void tbChartTrendMovingAvg_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		private void tbChartTrendPower_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		private void mitbSave_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		private void tbConfigureAnalysis_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		// Drop-downs refresh the toolbar state from the report before they open.
		partial void misMapMembers_DropDownOpening(object sender, EventArgs e)
		{
			SyncMenu();
		}

		partial void misMapMembers_DropDownOpened(object sender, EventArgs e)
		{
			SyncMenu();
		}

		partial void rtMdxEditor_DropDownOpened(object sender, EventArgs e)
		{
			SyncMenu();
		}

		private void tsTableZaSve_DropDownOpened(object sender, EventArgs e)
		{
			SyncMenu();
		}

		private void tsChartZaSve_DropDownOpened(object sender, EventArgs e)
		{
			SyncMenu();
		}

		private void tsFileAndPrint_DropDownOpened(object sender, EventArgs e)
		{
			SyncMenu();
		}

		private void tsDashboard_DropDownOpened(object sender, EventArgs e)
		{
			SyncMenu();
		}

		private void misbFormat_DropDownOpened(object sender, EventArgs e)
		{
			SyncMenu();
		}

		private void misbTable_DropDownOpened(object sender, EventArgs e)
		{
			SyncMenu();
		}

		private void misbChart_DropDownOpened(object sender, EventArgs e)
		{
			SyncMenu();
		}

		private void misbChartStyle_DropDownOpened(object sender, EventArgs e)
		{
			SyncMenu();
		}

		private void misbChartColors_DropDownOpened(object sender, EventArgs e)
		{
			SyncMenu();
		}

		private void misbChartLegend_DropDownOpened(object sender, EventArgs e)
		{
			SyncMenu();
		}

		private void misbChartTrend_DropDownOpened(object sender, EventArgs e)
		{
			SyncMenu();
		}

		private void mitsDesigner_DropDownOpened(object sender, EventArgs e)
		{
			SyncMenu();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}

}
