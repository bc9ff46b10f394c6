using System.Windows.Forms;

namespace Calrivex.AC.Center
{
    internal class FrmConfigureScenario : Form
    {
        public FrmConfigureScenario()
        {
        }
    }
}
