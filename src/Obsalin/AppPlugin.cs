/*
 * Wraps one account for the host. The constructor builds the automation form and then the settings
 * template around it. Each host call goes straight to the automation form.
 */
using System.Threading.Tasks;
using IPlugin;

namespace Obsalin
{
    public class AppPlugin : IPlugin2
    {
        public readonly Account Account;

        public readonly FrmAutobanBy FrmPlugin;
        public readonly FrmTemplate FrmTemplate;

        public AppPlugin(Account account, dynamic frmMenu)
        {
            this.Account = account;
            // The automation form must exist before the template, since the template is given it.
            FrmPlugin = new FrmAutobanBy(account, frmMenu);
            FrmTemplate = new FrmTemplate(account, frmMenu, FrmPlugin);
        }

        public string Name()
        {
            return Account.Code + Module1.Decode("멮", 106740291) + Account.Id;
        }

        public FrmTemplate PluginForm()
        {
            return FrmTemplate;
        }

        public void Stop()
        {
            FrmPlugin.Close();
        }

        public void ResetCount()
        {
            FrmPlugin.ResetCount();
        }

        /// <summary>
        /// Nothing is awaited, so the task completes when the form's Start returns.
        /// </summary>
        public async Task Start()
        {
            FrmPlugin.Start();
        }
    }
}
