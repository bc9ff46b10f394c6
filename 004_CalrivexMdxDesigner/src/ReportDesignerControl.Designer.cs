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

		private void misbDash_Vertical_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		private void misbDash_Horizontal_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		private void misbDash_ChangeOrientation_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		private void misbDash_AddGroup_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		private void misbDash_RemoveGroup_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		private void misbDash_AddPanel_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		private void misbDash_RemovePanel_Click(object sender, EventArgs e)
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

		private void rtTableMerge_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		private void rtMdxEditor_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		private void rtMdxEditorDocuments_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		private void editToolStripMenuItem_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		private void btnPoligons_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
		}

		private void tsbLayers_Click(object sender, EventArgs e)
		{
			tb_Click(sender, e);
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
