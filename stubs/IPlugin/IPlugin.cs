/*
 * A stand-in for the host program's plug-in contract, which can't be had here. It holds only what
 * the plug-in uses: the plug-in interface, the account it runs for, and the template form that
 * shows the plug-in's own form inside itself.
 */
using System.Threading.Tasks;
using System.Windows.Forms;

namespace IPlugin
{
    public interface IPlugin2
    {
        string Name();

        FrmTemplate PluginForm();

        void Stop();

        void ResetCount();

        Task Start();
    }

    public class Account
    {
        public string Code { get; set; }
        public int Id { get; set; }
    }

    public class FrmTemplate : Form
    {
        public FrmTemplate(Account account, dynamic frmMenu, Form frmPlugin)
        {
            this.Text = account.Code + " " + account.Id;
            frmPlugin.TopLevel = false;
            frmPlugin.Dock = DockStyle.Fill;
            this.Controls.Add(frmPlugin);
            frmPlugin.Show();
        }
    }
}
