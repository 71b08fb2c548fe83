/*
 * Tests the collection that Start runs, against the Indonetwork stand-in on a free local port and
 * the lead table in MariaDB.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Indonetwork;
using MySqlConnector;
using Obsalin.Shared.Database;
using Xunit;

namespace Obsalin.Tests
{
    /// <summary>
    /// xUnit makes a new instance for every test, so each test gets its own server on a fresh port
    /// and an emptied lead table, and Dispose stops the listener afterward.
    /// </summary>
    public class CollectTests : IDisposable
    {
        private readonly string site = "http://localhost:" + FreePort() + "/";
        private readonly IndonetworkServer server;

        public CollectTests()
        {
            server = new IndonetworkServer(site, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.json"));
            server.Start();
            Query("DELETE FROM lead");
        }

        public void Dispose()
        {
            server.Stop();
        }

        /// <summary>
        /// Six targets give four stored leads, one seller twice, so 3 inserts and 1 update, plus 2
        /// ignored. The second run adds 4 updates and 2 ignored to counters that were never reset,
        /// giving 3, 5 and 4, and the table still holds 3 rows.
        /// </summary>
        [Fact]
        public void StartStoresTheSellersOfAListingAndUpdatesThemOnTheNextRun()
        {
            AppPlugin plugin = PluginTests.NewPlugin("job", Settings(site + "search?q=kursi"));

            AppSession session = Run(plugin);

            Assert.Equal(new[] { "1", "2", "3", "4", "5", "6" }, session.Targets.Select(target => target.Id));
            Assert.Equal(site + "product/6", session.Targets[5].Url);
            Assert.Equal(new[] { 3, 1, 2 }, new[] { session.JmlInsert, session.JmlUpdate, session.JmlIgnored });
            Assert.Equal(new[] { "081211112222", "081333334444", "085755556666", "081211112222" }, session.Results.Select(lead => lead.Phone));
            Assert.Equal("3", Query("SELECT COUNT(*) FROM lead"));
            Assert.Equal("Jl. Pemuda 5, Jepara", Query("SELECT address FROM lead WHERE id = '102'"));

            Run(plugin);

            Assert.Equal(new[] { 3, 5, 4 }, new[] { session.JmlInsert, session.JmlUpdate, session.JmlIgnored });
            Assert.Equal("3", Query("SELECT COUNT(*) FROM lead"));
        }

        [Fact]
        public void ListingsShareTheirTargetsAndPhonesFollowTheSettings()
        {
            // The two listings are split on the space; the second one's targets that the first
            // already found are skipped, so the run's targets are the first listing's, then 1 and
            // 5.
            AppSettings settings = Settings(site + "search?q=kursi&category=rumah " + site + "search?q=KURSI");
            settings.IsSaveOnlyHasPhone = false;
            settings.PhoneFormat = "62";
            settings.FilterPhoneInitial = "62";

            // With IsSaveOnlyHasPhone off, all six targets are stored, five new sellers and one
            // repeated. The empty phone is kept as "". Format "62" replaces a leading 0, which
            // gives "62215551234".
            AppSession session = Run(PluginTests.NewPlugin("rules", settings));

            Assert.Equal(new[] { "2", "3", "4", "6", "1", "5" }, session.Targets.Select(target => target.Id));
            Assert.Equal(new[] { 5, 1, 0 }, new[] { session.JmlInsert, session.JmlUpdate, session.JmlIgnored });
            Assert.Equal("", Query("SELECT phone FROM lead WHERE id = '105'"));
            Assert.Equal("62215551234", Query("SELECT phone FROM lead WHERE id = '104'"));
        }

        [Fact]
        public void StopEndsARunBeforeItsNextRequest()
        {
            AppSettings settings = Settings(site + "search?q=kursi");
            // The 60-second detail wait holds the run before its first user request. A run that
            // ends within 5 seconds with an empty table therefore shows that Stop cut the wait
            // short.
            settings.IntervalDetailMin = 60;
            settings.IntervalDetailMax = 60;
            AppPlugin plugin = PluginTests.NewPlugin("stop", settings);
            AppSession session = plugin.FrmPlugin.Session;
            plugin.Start();
            // Once all six targets are listed, the listing has been read and the run is in its
            // first detail wait.
            WaitUntil(() => session.Targets.Count == 6, 10);

            plugin.Stop();

            Assert.True(WaitUntil(() => !session.IsProcessing, 5));
            Assert.Equal("0", Query("SELECT COUNT(*) FROM lead"));
        }

        [Fact]
        public void ARunWithoutAUsableFilterUrlEndsWithItsLogLine()
        {
            // A blank setting gives no URL. A freshly freed port has nothing listening, so the
            // request throws. Either way the message is the second-to-last log line, before
            // "Finished", which is also LastProcess.
            foreach (string filterUrls in new[] { " ", "http://localhost:" + FreePort() + "/search?q=kursi" })
            {
                AppSession session = Run(PluginTests.NewPlugin("error", Settings(filterUrls)));

                Assert.False(session.IsProcessing);
                Assert.StartsWith(filterUrls == " " ? "The settings hold no filter URL" : "Error: ", session.Logs[session.Logs.Count - 2].Message);
                Assert.Equal(session.Logs.Last().Message, session.LastProcess);
            }
        }

        /// <summary>
        /// Zero intervals make every Wait return at once.
        /// </summary>
        private static AppSettings Settings(string filterUrls)
        {
            return new AppSettings
            {
                FilterUrls = filterUrls,
                IntervalListMin = 0,
                IntervalListMax = 0,
                IntervalNextPageMin = 0,
                IntervalNextPageMax = 0,
                IntervalDetailMin = 0,
                IntervalDetailMax = 0,
                IsSaveOnlyHasPhone = true,
                FilterPhoneInitial = "08"
            };
        }

        private static AppSession Run(AppPlugin plugin)
        {
            plugin.Start();
            // On a timeout, the failure message lists the run's log lines.
            Assert.True(WaitUntil(() => !plugin.FrmPlugin.Session.IsProcessing, 30), string.Join("\n", plugin.FrmPlugin.Session.Logs.Select(l => l.Message)));
            return plugin.FrmPlugin.Session;
        }

        private static bool WaitUntil(Func<bool> done, int seconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.Elapsed.TotalSeconds < seconds)
            {
                Thread.Sleep(50);
            }

            // The condition is checked once more after the loop, so a condition met right at the
            // deadline still counts.
            return done();
        }

        /// <summary>
        /// Binding port 0 lets the system choose a free port, which is released again for the
        /// caller to use.
        /// </summary>
        private static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private static string Query(string sql)
        {
            using (MySqlConnection connection = Db.Open())
            using (MySqlCommand command = new MySqlCommand(sql, connection))
            {
                // ExecuteScalar gives the first column of the first row, and Convert.ToString
                // turns it into the string the assertions compare.
                return Convert.ToString(command.ExecuteScalar());
            }
        }
    }
}
