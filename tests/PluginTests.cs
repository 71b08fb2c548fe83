/*
 * Tests the plug-in as the host builds it for an account: its name, its form, its counters and
 * the account's settings.
 */
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using IPlugin;
using Newtonsoft.Json;
using Obsalin;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Obsalin.Tests
{
    public class PluginTests
    {
        /// <summary>
        /// A plug-in for account (code, 7) as the host makes it, after writing the account's
        /// settings file, or removing it when settings is null.
        /// </summary>
        internal static AppPlugin NewPlugin(string code, AppSettings settings)
        {
            string file = Path.Combine(Path.GetDirectoryName(typeof(AppPlugin).Assembly.Location), code + "_7.json");
            File.Delete(file);
            if (settings != null)
            {
                File.WriteAllText(file, JsonConvert.SerializeObject(settings));
            }

            return new AppPlugin(new Account { Code = code, Id = 7 }, new Form());
        }

        [Fact]
        public void NameAndFormComeFromTheAccount()
        {
            AppPlugin plugin = NewPlugin("shape", null);

            Assert.Matches(new Regex("^shape.7$", RegexOptions.Singleline), plugin.Name());
            Assert.Same(plugin.PluginForm(), plugin.FrmPlugin.Parent);
            plugin.Stop();
        }

        [Fact]
        public void ResetCountZeroesTheCounters()
        {
            AppPlugin plugin = NewPlugin("reset", null);
            AppSession session = plugin.FrmPlugin.Session;
            session.JmlInsert = 3;
            session.JmlUpdate = 2;
            session.JmlIgnored = 1;

            plugin.ResetCount();

            Assert.Equal(new[] { 0, 0, 0 }, new[] { session.JmlInsert, session.JmlUpdate, session.JmlIgnored });
            plugin.Stop();
        }

        [Fact]
        public void ANewPluginWorksWithTheAccountsSettings()
        {
            AppPlugin plugin = NewPlugin("settings", new AppSettings { PhoneFormat = "62", FilterUrls = "http://localhost/search?q=meja", IntervalDetailMax = 9 });

            AppSettings settings = plugin.FrmPlugin.Session.Cfg;
            Assert.Equal("62", settings.PhoneFormat);
            Assert.Equal("http://localhost/search?q=meja", settings.FilterUrls);
            Assert.Equal(9, settings.IntervalDetailMax);
            Assert.Equal(3, settings.IntervalDetailMin);
            plugin.Stop();
        }
    }
}
