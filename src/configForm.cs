using System;
using System.Windows.Forms;
using OBD_Test;

namespace TBOX_OBD_Tool
{
    /// <summary>
    /// Settings > Parameter setting: the CAN settings. OK stores them in TestConfig and saves them;
    /// Cancel changes nothing.
    /// </summary>
    public partial class configForm : Form
    {
        TestConfig mTesCfg = TestConfig.GetInstance();

        public configForm()
        {
            InitializeComponent();
            cb_Type.Text = mTesCfg.Type;
            cb_Baud.Text = mTesCfg.CANbtl;
            tb_ReqW.Text = mTesCfg.CANreqw;
            tb_ReqG.Text = mTesCfg.CANreqg;
            tb_Res.Text = mTesCfg.CANres;
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            mTesCfg.Type = cb_Type.Text;
            mTesCfg.CANbtl = cb_Baud.Text;
            mTesCfg.CANreqw = tb_ReqW.Text;
            mTesCfg.CANreqg = tb_ReqG.Text;
            mTesCfg.CANres = tb_Res.Text;
            mTesCfg.Save();
            DialogResult = DialogResult.OK;
        }
    }
}
