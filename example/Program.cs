/*
 * An example host: it does the host program's part for one account. It builds the plug-in with a
 * menu form, titles the menu with the plug-in's name, gives it buttons for Start, Stop and Reset
 * count, and shows the plug-in's form.
 */
using System;
using System.Windows.Forms;
using IPlugin;
using Obsalin;

namespace Example
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Account account = new Account { Code = "demo", Id = 1 };
            Form menu = new Form { Width = 360, Height = 90 };
            AppPlugin plugin = new AppPlugin(account, menu);
            menu.Text = plugin.Name();

            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Fill };
            Button start = new Button { Text = "Start" };
            start.Click += (sender, e) => plugin.Start();
            Button stop = new Button { Text = "Stop" };
            stop.Click += (sender, e) => plugin.Stop();
            Button reset = new Button { Text = "Reset count", AutoSize = true };
            reset.Click += (sender, e) => plugin.ResetCount();
            buttons.Controls.AddRange(new Control[] { start, stop, reset });
            menu.Controls.Add(buttons);

            Form view = plugin.PluginForm();
            view.Width = 900;
            view.Height = 500;
            menu.Shown += (sender, e) => view.Show();
            Application.Run(menu);
        }
    }
}
