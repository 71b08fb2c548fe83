/*
 * The automation form of one account. It loads the account's settings, shows them beside the
 * session's progress, counters, leads and log, and runs the collection: sellers from the search
 * listings named in the settings, their details from the site's user API, filtered by phone and
 * stored as leads. The collection runs on a worker task and only changes the session; a timer
 * redraws the view from the session.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using AngleSharp.Dom;
using AngleSharp.Html.Parser;
using IPlugin;
using Newtonsoft.Json;
using Obsalin.Shared.DataAccess;
using Obsalin.Shared.Helper;
using Obsalin.Shared.Model;

namespace Obsalin
{
    /// <summary>
    /// Each instance serves one account: the constructor loads the account's settings and builds
    /// the view, Start hands Collect to a worker task, and the worker only writes to Session, while
    /// the UI timer reads Session once a second in Redraw, so no control is touched off the UI
    /// thread.
    /// </summary>
    public class FrmAutobanBy : Form
    {
        public readonly Account Account;
        public readonly dynamic FrmMenu;
        public readonly AppSession Session;

        /// <summary>
        /// One static client serves every instance in the process.
        /// </summary>
        private static readonly HttpClient Http = new HttpClient();

        /// <summary>
        /// For account code "demo" and id 1 this is demo_1.json in the folder of the plug-in's
        /// assembly; when that file is missing the constructor starts from new AppSettings().
        /// </summary>
        private readonly string settingsFile;
        private readonly Random random = new Random();
        private readonly CancellationTokenSource stop = new CancellationTokenSource();
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        private readonly Label status = new Label();
        private readonly DataGridView grid = new DataGridView();
        private readonly ListBox logList = new ListBox();
        /// <summary>
        /// The Session.LastUpdate value that the grid and log were last bound for; it starts at the
        /// default DateTime.
        /// </summary>
        private DateTime shownUpdate;

        // This run's own lists; the session gets copies of them.
        private List<Lead> results;
        private List<Log> logs;

        public FrmAutobanBy(Account account, dynamic frmMenu)
        {
            this.Account = account;
            this.FrmMenu = frmMenu;
            settingsFile = Path.Combine(Path.GetDirectoryName(typeof(FrmAutobanBy).Assembly.Location), account.Code + "_" + account.Id + ".json");
            AppSettings settings = File.Exists(settingsFile) ? JsonConvert.DeserializeObject<AppSettings>(File.ReadAllText(settingsFile)) : new AppSettings();
            Session = new AppSession(account.Code, account.Id.ToString(), settings);

            PropertyGrid settingsGrid = new PropertyGrid { Dock = DockStyle.Left, Width = 300, SelectedObject = settings };
            // After each edit in the property grid the file is rewritten from Session.Cfg as
            // indented JSON, so the next form for this account loads it.
            settingsGrid.PropertyValueChanged += (sender, e) => File.WriteAllText(settingsFile, JsonConvert.SerializeObject(Session.Cfg, Formatting.Indented));
            status.Dock = DockStyle.Top;
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.DataSource = Session.Results;
            logList.Dock = DockStyle.Bottom;
            logList.Height = 150;
            logList.DisplayMember = "Message";
            // Docking lays out the last-added control first, so the settings grid takes the full
            // left side, the status label and log list then take the top and bottom of what
            // remains, and the grid, added first, fills the rest.
            Controls.Add(grid);
            Controls.Add(logList);
            Controls.Add(status);
            Controls.Add(settingsGrid);

            timer.Interval = 1000;
            // A Windows Forms timer ticks on the UI thread, which is what lets Redraw set
            // controls.
            timer.Tick += (sender, e) => Redraw();
            timer.Start();
        }

        /// <summary>
        /// Only the three counters are zeroed; the stored leads and log stay, and the next tick
        /// shows the zeros.
        /// </summary>
        public void ResetCount()
        {
            Session.JmlInsert = 0;
            Session.JmlUpdate = 0;
            Session.JmlIgnored = 0;
        }

        /// <summary>
        /// Starts a collection on a worker task and returns at once; does nothing while one runs.
        /// </summary>
        public void Start()
        {
            if (Session.IsProcessing)
            {
                return;
            }

            // The flag is set before the task starts, so a second Start right after the first
            // returns at once; Collect clears it as its last step.
            Session.IsProcessing = true;
            Task.Run(() => Collect());
        }

        /// <summary>
        /// Close disposes the form, shown or not, so a running collection is stopped here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Cancelling the token wakes a pending Wait and aborts a pending Get, so the worker
            // ends its run; this happens on both dispose paths.
            stop.Cancel();
            if (disposing)
            {
                timer.Dispose();
            }

            base.Dispose(disposing);
        }

        private void Redraw()
        {
            status.Text = Session.LastProcess + "   Insert: " + Session.JmlInsert + "   Update: " + Session.JmlUpdate + "   Ignored: " + Session.JmlIgnored;
            // The status line is redrawn every tick, but the grid and log are rebound only when
            // LastUpdate differs from the one last shown.
            if (Session.LastUpdate != shownUpdate)
            {
                shownUpdate = Session.LastUpdate;
                grid.DataSource = Session.Results;
                logList.DataSource = Session.Logs;
            }
        }

        private void Collect()
        {
            results = new List<Lead>();
            logs = new List<Log>();
            // Targets and ListIds start empty on each run, but the counters do not, so they add up
            // across runs until ResetCount.
            Session.Targets = new List<LeadTarget>();
            Session.ListIds = new List<string>();
            try
            {
                // A null separator splits on whitespace and empty entries are dropped, so "a b"
                // gives two URLs and " " gives none.
                string[] filterUrls = Session.Cfg.FilterUrls.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (filterUrls.Length == 0)
                {
                    Report("The settings hold no filter URL");
                }

                foreach (string filterUrl in filterUrls)
                {
                    CollectLeads(new Uri(filterUrl), CollectTargets(filterUrl));
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the whole run, including the listings not yet read;
                // "Finished" then follows as the last log line.
                Report("Error: " + ex.Message);
            }

            Report("Finished");
            Session.IsProcessing = false;
        }

        /// <summary>
        /// Reads the listing's pages until it runs out or TargetLimit targets came from it.
        /// </summary>
        private List<LeadTarget> CollectTargets(string filterUrl)
        {
            List<LeadTarget> found = new List<LeadTarget>();
            Session.Page = 1;
            Session.IsStopScroll = false;
            // The first page waits by the list interval, later pages by the next-page interval; a
            // false Wait means the run was stopped. The limit is checked only between pages, so a
            // page can take found past TargetLimit.
            while (!Session.IsStopScroll && found.Count < Session.TargetLimit
                && Wait(Session.Page == 1 ? Session.Cfg.IntervalListMin : Session.Cfg.IntervalNextPageMin, Session.Page == 1 ? Session.Cfg.IntervalListMax : Session.Cfg.IntervalNextPageMax))
            {
                // "…/search?q=kursi" becomes "…/search?q=kursi&page=2"; a URL without a query gets
                // "?page=2".
                Uri pageUrl = new Uri(filterUrl + (filterUrl.Contains("?") ? "&" : "?") + "page=" + Session.Page);
                Report("Reading page " + Session.Page + " of " + filterUrl);
                IDocument document = new HtmlParser().ParseDocument(Get(pageUrl));
                IHtmlCollection<IElement> products = document.QuerySelectorAll("div.product");
                foreach (IElement product in products)
                {
                    // The link's href is resolved against the page URL, so "/product/6" becomes an
                    // absolute URL on the same host.
                    LeadTarget target = new LeadTarget
                    {
                        Id = product.GetAttribute("data-id"),
                        UserId = product.GetAttribute("data-user"),
                        Url = new Uri(pageUrl, product.QuerySelector("a").GetAttribute("href")).AbsoluteUri
                    };
                    // ListIds covers every page and listing of the run, so a product seen before
                    // is dropped and is not among the listing's targets; the check is by product
                    // id, not by seller.
                    if (!Session.ListIds.Contains(target.Id))
                    {
                        Session.ListIds.Add(target.Id);
                        Session.Targets.Add(target);
                        found.Add(target);
                    }
                }

                // Only a page with no products ends the listing; a page of products that were all
                // seen before does not.
                Session.IsStopScroll = products.Length == 0;
                Session.Page++;
            }

            return found;
        }

        /// <summary>
        /// Reads each target's seller from the site's user API and stores it as a lead unless the
        /// phone settings leave it out.
        /// </summary>
        private void CollectLeads(Uri site, List<LeadTarget> targets)
        {
            foreach (LeadTarget target in targets)
            {
                if (!Wait(Session.Cfg.IntervalDetailMin, Session.Cfg.IntervalDetailMax))
                {
                    return;
                }

                // The lead's id is the seller's id, so two targets of one seller map to one row,
                // and the second Save counts as an update.
                IndonetworkUserData user = JsonConvert.DeserializeObject<IndonetworkUser>(Get(new Uri(site, "/api/users/" + target.UserId))).data;
                Lead lead = new Lead
                {
                    Id = user.id.ToString(),
                    Name = user.name,
                    Phone = PhoneHelper.Format(user.phone, Session.Cfg.PhoneFormat),
                    Address = user.showroom_address?.address,
                    Url = target.Url
                };
                // An empty phone is ignored only when IsSaveOnlyHasPhone is set, and is otherwise
                // stored as "" without the prefix check. With format "0" and initial "08", "+62
                // 812-1111-2222" gives "081211112222" and is kept.
                if (lead.Phone == "" ? Session.Cfg.IsSaveOnlyHasPhone : !lead.Phone.StartsWith(Session.Cfg.FilterPhoneInitial))
                {
                    Session.JmlIgnored++;
                    Report("Ignored " + lead.Name + " (" + lead.Phone + ")");
                    continue;
                }

                bool inserted = LeadDataAccess.Save(lead);
                if (inserted)
                {
                    Session.JmlInsert++;
                }
                else
                {
                    Session.JmlUpdate++;
                }

                // results holds each stored lead in storage order, a seller once per stored
                // target.
                results.Add(lead);
                Report((inserted ? "Inserted " : "Updated ") + lead.Name + " (" + lead.Phone + ")");
            }
        }

        private string Get(Uri url)
        {
            // The worker blocks on the request; the token aborts it on stop. A status outside 2xx
            // throws, which ends the run in Collect.
            using (HttpResponseMessage response = Http.GetAsync(url, stop.Token).GetAwaiter().GetResult())
            {
                response.EnsureSuccessStatusCode();
                return response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            }
        }

        /// <summary>
        /// Waits whole seconds between min and max; false when the run was stopped.
        /// </summary>
        private bool Wait(int min, int max)
        {
            // The upper bound of Random.Next is exclusive, so 3 and 5 give 3, 4 or 5 seconds.
            // WaitOne returns true once the token is cancelled, so the result is false then; 0 and
            // 0 return at once.
            return !stop.Token.WaitHandle.WaitOne(random.Next(min, max + 1) * 1000);
        }

        private void Report(string message)
        {
            Session.LastProcess = message;
            logs.Add(new Log { Time = DateTime.Now, Message = message });
            // The session gets new lists, so the UI thread binds lists the worker no longer
            // appends to; the Lead and Log objects in them are shared.
            Session.SetData(new List<Lead>(results), new List<Log>(logs));
        }
    }
}
