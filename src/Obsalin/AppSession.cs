/*
 * Keeps every value of one run as a property over a private field, with no logic in between, so
 * callers can read and change it freely. The constructor gives every member a usable starting
 * value: strings are empty rather than null, lists are new and empty, and counters start at zero
 * or one. After that, other code changes the session through its setters. SetData swaps in whole
 * result and log lists and moves the LastUpdate stamp forward. The static token methods stand
 * apart from this and read no instance state.
 */
using AngleSharp.Common;
using Obsalin.Shared.DataAccess;
using Obsalin.Shared.Database;
using Obsalin.Shared.Helper;
using Obsalin.Shared.Model;
using Obsalin.Shared.SocialMedia;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

namespace Obsalin
{
    /// <summary>
    /// One instance describes one session, named by the code and name given at construction.
    /// Nothing here locks or checks values, so any rule about valid ranges or order of calls is up
    /// to the code that uses it.
    /// </summary>
    public class AppSession
    {
        /// <summary>
        /// Stored exactly as passed to the constructor or setter, including null or empty text; no
        /// trimming or format check happens here.
        /// </summary>
        public string Code
        {
            get
            {
                return this.code;
            }
            set
            {
                this.code = value;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// Starts as an empty string, not null, so callers can compare or concatenate it before any
        /// process has been recorded.
        /// </summary>
        public string LastProcess
        {
            get
            {
                return this.lastProcess;
            }
            set
            {
                this.lastProcess = value;
            }
        }

        /// <summary>
        /// The setter takes any string as it is; an empty keyword is kept as empty and never
        /// replaced by a default.
        /// </summary>
        public string SearchKeyword
        {
            get
            {
                return this.searchKeyword;
            }
            set
            {
                this.searchKeyword = value;
            }
        }

        public string Category
        {
            get
            {
                return this.category;
            }
            set
            {
                this.category = value;
            }
        }

        /// <summary>
        /// Defaults to 10 in the constructor. The setter has no bounds check, so zero or negative
        /// values are stored as given.
        /// </summary>
        public int TargetLimit
        {
            get
            {
                return this.targetLimit;
            }
            set
            {
                this.targetLimit = value;
            }
        }

        public bool IsDebug
        {
            get
            {
                return this.isDebug;
            }
            set
            {
                this.isDebug = value;
            }
        }

        public bool IsLoadImage
        {
            get
            {
                return this.isLoadImage;
            }
            set
            {
                this.isLoadImage = value;
            }
        }

        /// <summary>
        /// Starts at 1, so the first page is numbered 1, not 0. Moving to the next page is left to
        /// callers, for example 1 then 2 then 3.
        /// </summary>
        public int Page
        {
            get
            {
                return this.page;
            }
            set
            {
                this.page = value;
            }
        }

        /// <summary>
        /// Starts at 1 like Page and follows the same one-based count. Nothing in this class
        /// increments it or ties it to Page.
        /// </summary>
        public int ScrollKe
        {
            get
            {
                return this.scrollKe;
            }
            set
            {
                this.scrollKe = value;
            }
        }

        /// <summary>
        /// A plain flag that starts false. Setting it only changes this field; no event or other
        /// member reacts to the change.
        /// </summary>
        public bool IsProcessing
        {
            get
            {
                return this.isProcessing;
            }
            set
            {
                this.isProcessing = value;
            }
        }

        /// <summary>
        /// Starts false and is only ever changed by callers through the setter; this class never
        /// sets it on its own.
        /// </summary>
        public bool IsStopScroll
        {
            get
            {
                return this.isStopScroll;
            }
            set
            {
                this.isStopScroll = value;
            }
        }

        /// <summary>
        /// Holds whatever settings object the constructor received, by reference, so later changes
        /// made through that object are seen here. A null passed in is kept as null.
        /// </summary>
        public AppSettings Cfg
        {
            get
            {
                return this.cfg;
            }
            set
            {
                this.cfg = value;
            }
        }

        /// <summary>
        /// Starts as an empty list. Because the setter stores the reference, a caller can replace
        /// the list entirely, or set it to null, which later reads would then get back.
        /// </summary>
        public List<LeadTarget> Targets
        {
            get
            {
                return this.targets;
            }
            set
            {
                this.targets = value;
            }
        }

        public List<Lead> Results
        {
            get
            {
                return this.results;
            }
            set
            {
                this.results = value;
            }
        }

        public List<Log> Logs
        {
            get
            {
                return this.logs;
            }
            set
            {
                this.logs = value;
            }
        }

        /// <summary>
        /// ListIds and ListIdsStr are two independent string lists. List&lt;string&gt; allows
        /// duplicates and keeps insertion order, and this class does nothing to keep the two in
        /// step.
        /// </summary>
        public List<string> ListIds
        {
            get
            {
                return this.listIds;
            }
            set
            {
                this.listIds = value;
            }
        }

        public List<string> ListIdsStr
        {
            get
            {
                return this.listIdsStr;
            }
            set
            {
                this.listIdsStr = value;
            }
        }

        /// <summary>
        /// JmlInsert, JmlUpdate and JmlIgnored start at 0 and change only through their setters.
        /// Only the constructor ever brings them back to 0.
        /// </summary>
        public int JmlInsert
        {
            get
            {
                return this.jmlInsert;
            }
            set
            {
                this.jmlInsert = value;
            }
        }

        public int JmlUpdate
        {
            get
            {
                return this.jmlUpdate;
            }
            set
            {
                this.jmlUpdate = value;
            }
        }

        public int JmlIgnored
        {
            get
            {
                return this.jmlIgnored;
            }
            set
            {
                this.jmlIgnored = value;
            }
        }

        /// <summary>
        /// Holds UTC time, taken from DateTime.UtcNow in both the constructor and SetData, so code
        /// that shows it to a user has to convert it to local time first.
        /// </summary>
        public DateTime LastUpdate
        {
            get
            {
                return this.lastUpdate;
            }
            set
            {
                this.lastUpdate = value;
            }
        }

        /// <summary>
        /// Assigns through the properties rather than straight to fields, so every member starts
        /// defined even though the fields themselves have no initializers. Only code, name and cfg
        /// come from the caller, and they are not checked.
        /// </summary>
        public AppSession(string code, string name, AppSettings cfg)
        {
            this.Code = code;
            this.Name = name;
            // Empty strings rather than null let callers call string methods on these values
            // straight away without a null check.
            this.LastProcess = "";
            this.SearchKeyword = "";
            this.Category = "";
            this.TargetLimit = 10;
            this.IsDebug = false;
            this.IsLoadImage = false;
            // Page and ScrollKe both start at 1, so the first page and the first scroll step count
            // as number one.
            this.Page = 1;
            this.ScrollKe = 1;
            this.IsProcessing = false;
            this.IsStopScroll = false;
            this.Cfg = cfg;
            // Each list is newly created for this instance, so two sessions never share Targets,
            // Results, Logs or either id list unless a caller puts the same list into both.
            this.Targets = new List<LeadTarget>();
            this.Results = new List<Lead>();
            this.Logs = new List<Log>();
            this.ListIds = new List<string>();
            this.ListIdsStr = new List<string>();
            this.JmlInsert = 0;
            this.JmlUpdate = 0;
            this.JmlIgnored = 0;
            // Starts the timestamp at creation time, so LastUpdate holds a real time even before
            // SetData is first called.
            this.LastUpdate = DateTime.UtcNow;
        }

        /// <summary>
        /// Replaces the whole Results and Logs lists at once, rather than adding to them, and marks
        /// the time of the change. Targets, the id lists, counters and flags are left as they were.
        /// </summary>
        public void SetData(List<Lead> results, List<Log> logs)
        {
            // Assigning a List<T> stores the reference only, so the session and the caller then
            // share the same list objects. Items the caller adds or removes afterwards show up
            // here. Null arguments are stored as null.
            this.Results = results;
            this.Logs = logs;
            // Refreshed on every call, even when the same lists are passed in again, so LastUpdate
            // records the latest call, not the latest actual change in content.
            this.LastUpdate = DateTime.UtcNow;
        }

        /// <summary>
        /// Each of these static methods takes no arguments and returns the same fixed 32-character
        /// lowercase hexadecimal string on every call. None of them reads or changes any session
        /// field, so they can be called without an instance.
        /// </summary>
        public static string e4a0bd03dde7e889581a82dfe4cfc040() => "b7b97fc17066ef72732b51cf790816f9";
        public static string f2bddf4d8caf2b9a9f959f8984a0bd1e() => "ed99cca2f875b8ce22a044fd512c3949";
        public static string e0512cbeadecbb49cb66c5e7978e27e6() => "e0e066819eb3d9caee51ae32be9bf9bb";
        public static string ee7465a2dd8111926f1ee77106291ea5() => "eac1ef6edf6ac9df439a8da23ae7bce5";
        public static string f9fde5fb8cec948dc24412178c8b9726() => "e87394516e4c3f6ebba8e3c1d1bfe81c";
        public static string e683f8befbaef5e0a76e79ae9f840baf() => "c9d5a87491f9d1500ae5aa6b6960808c";
        public static string ee2b4d723cca78c3b26832eab46d29cc() => "e6d2f4e9a02f6ffc848a90a7b57faeb8";
        public static string fd9d22c90bf22158bfd76bd93cbac6b4() => "ede0fe5f6796ce110b55cfc2f0429ce4";
        public static string e9ee05dfe07756716a66ddda63e263e2() => "e122b42e65e940e1bee0ee9fdffd5ada";
        public static string d00f37401a4d2a480dd801eedd24a739() => "ee1249a740a73b72038ced82cf83b5d9";
        public static string d40154921b9bd4ab280fe2b5d4e4d8ea() => "e4d5535b14b769a82ce69e1e3a6ecade";
        public static string ea528a08c4bc2f7f92d0aa88de6e01e8() => "e07e1fcac3e125ea0a5c2db2f1697ef1";
        public static string ec0d03ea0542113b12ed2a0e0af73c02() => "c14918cdfd82327f48ddd8e8a4d3cce9";
        public static string e48ef4ee5dbc5ce9fe2552046ce86ae1() => "bb11f04edc9cfac78caed04baa147cf2";
        public static string eee4ce1fa2c67ac7e0e694fed75227f2() => "d42bd3ab16c8359a25eb173fddc93b76";
        public static string e63fdb805f22e03e48e0fe727eba5cef() => "d49ef37ea132e4aef041d560891d965a";
        public static string e20fdf72efc0e82bb2252be19ea5ae00() => "e249cf735b0e48ad0e922ee9e1045b1b";
        public static string ed884383549899ffe170f131ac5fd530() => "f78dc16ff46a5d4d33c8b3ae502ddc9b";
        public static string c6df06985620bb291b6e735b9c6346a9() => "e8a3d700b63dd146ce4898064a08de44";
        public static string eb50c51cc079a54d086e40c95eddb8a3() => "e98bb3f828f92408d3ea80ce949bf581";
        public static string e67ff73bbbdb6f0a8d0a28c2e774c11e() => "ee5bb9f8ec99246a2aeae8fe52e09663";
        public static string bba55ecf75e79355a4459e44e75a8262() => "eb473560e2638867e4e6e94f2054e68b";
        public static string d7a18a3b6a7e02ea2c7ccaac739fcb13() => "e49e331644f2aabbe3de6af543af9531";
        public static string c1adc1a4c9a016e5bbfc43ab6ba4f8fc() => "d0117247efb479e20b7c95324a34a3d4";
        public static string eab3c5e61a5dc9e4f45343dbaedd8cc0() => "e778620ebfed0729c20b706688a925a4";
        public static string e1c14d70fa6077e7e18bd98777eadb79() => "e859ce635cb1dffbabf39eb9ab7cfcfe";
        public static string b15b592b49f648c72f121d69652736a7() => "eeb530ff57e67df052602ce5ee48fd5e";
        public static string edca40bcb908c0d1bfe5a1fbfa0e4d65() => "e5ec796d3e700db355aba0d7bbe3c1f5";
        public static string e66bf39cc1abe275ac352b7ef2deee42() => "e03585a24030e20ea6d2a788530b35f2";
        public static string e1c1d1b03dae7a3fdaeaf3ec0d7cf70a() => "c7b5aabadaac6886d9a1fec77df3cb5c";
        public static string e3cec0118a9fa099b70e9fe9b8fe28eb() => "acb14fa6a1417d0badb630b399506a46";
        public static string e2ac865a1810d638e9d829022938c267() => "e4b60dd68cc8de8b4aec6e1e348873e0";
        public static string ea5feef5682b11ed80ac6c6516e10ee6() => "b962aee5e3251db663ce5ad84d228a47";
        public static string e3004c321cd92c19e95cda74022c9224() => "e2f57426a885e0568881909d175c02bf";
        public static string ec7e1f610e1b54ed696a3dfd58de7136() => "f798eec271a089af186123750a3dcb07";
        public static string e33b2e37e78a30565f8923756961f56a() => "efedae20dcee86dbbecbe10e910cce0e";
        public static string ea641ed51aa13589c9a1d5ee89d5caec() => "ee9d3e534ebef339e5c6c3c128a14f0e";
        public static string e5a43d39efeb6e4926828e206ad6b589() => "b2d85e8500737caadd729f4d8d5691b7";
        public static string f8466d366e7938f7c5648185053f0b8b() => "efc00363c8c27b7268615d8abfa8ddde";
        public static string edb9f3bf49fea3908b978809200b1fab() => "e0b8d62cd81e0b7e70f3e7a9b68b98d3";
        public static string efefc0efa26b02f916e9dcae54b9e1fc() => "f7e1274991ed13e0c553417d68f549f9";
        public static string e33f82ed67100b89331a1e2ccd6cf0ec() => "f46b391af33df14bcdd065d9865a1666";
        public static string c8c77256ddcf2bb6b4aa154cbcb27dc1() => "ed174f2ec0e9e493a8ceaa4f4edacd51";
        public static string da9880c853b7ec12ab18de44ce8b7ade() => "b0a6e3fb52e51b8b306bd812852560c0";
        public static string eeea0febe979c6daffdc5a67c21c1a3e() => "e787e473053943f10bb8de6a0a660374";
        public static string ed79dad60e5aecd4e0e2df6449c0cb38() => "e19c7aeeea7e31c1177b1120f8cd2fd7";
        public static string e74ef72f9ecfe62f50cc12a1f041ce7d() => "dc6716af3188de6a471faf4e270fa9f1";
        public static string ea4b8ce2cffe31a07f873d8ae20539a5() => "e123e9f6bf531e5a48174e46884e91f6";
        public static string b812015000fec3b848563dc5dfacba3a() => "ec095b56a909336dd7a8efe6b67f8ea9";
        public static string e43dfb4faaa7fdf9b9fc4401aa537f25() => "f783f0a0d31854f016a3fc382addce11";
        public static string b087595025c7de31c9b49d9349cb8617() => "e436fe4639ebed53272463744066ce84";
        public static string eec2e3dba28f87de5e95c56550839075() => "e68ceb3ec18420605b2632177466b3e2";
        public static string e62f2a1d37fcde942da21b32b8e59e68() => "feb19e18685ea5613be7427ee8b9432d";
        public static string bffb7628e83a7327d09bb2de596bd1ec() => "b9d3ede962e2bcd29b78c5862d326c2b";
        public static string a896263cc47decf6703a8d28a1f1c02c() => "ee60546530ddd62e665f73ac0622e3a0";
        public static string e73a42d3d664e3e2e856f86c2fdbee80() => "ca25eceb8e2a2c17dcba5076de7a8d32";
        public static string ee8edcc9e128fbacbc7e5bec60586eb8() => "f0ee3ce0c1c329e9d2a1ce03c2ee1819";
        public static string edf833b7a788e79eb3f5febd05dc706e() => "e46f8549e2c9e01bb4740dcf9de74b27";
        public static string e8d0262535d42e77f6f76c772add68f3() => "ee9ee81ca7bedb9da73514b8e3303fae";
        public static string e7dceee90324eb0ecd908e7a0ee53c5f() => "e43ef23d4d0b6af283d6bdf5eb7cd22e";
        public static string afffb26c0177db898fe47883d6bca32c() => "ee2b1635b0ebe66cd6f241666fe266bf";
        public static string e27dcaa24082d0c2abacd6a209f4b7cf() => "ff5c3b621884e35bf605fb478a66ad76";
        public static string efeecbde01f83725d4dcda8d28226828() => "d36d274f43e8c167b28c89bdb6100c4a";
        public static string b6418837112ee8000228c3146d13e630() => "eaea4a89806be2640c4c7f7014fe6ee9";
        public static string ec5c9f43fcab2823e11a1e64630109fe() => "ede5d96eee3c9e78d39cfce7b02fbf53";
        public static string eefe7732edce444515d93e7e3ca7123b() => "ee36030fb6c22d4732fdb2abb0914d79";
        public static string e310b6a67dd0946d44f633cc2ec72ddf() => "ce83f069a2d4d7aa300021b109ea73cd";
        public static string c66d346e3ee9ea41b2717cf2d34a361a() => "e5bc3ee09a176f1f2b50233bd1ca39ab";
        public static string e70e35013a0995566b08e7000e7a98b1() => "db2b39783e71319ee2834f8174ec6c9b";
        public static string eb4ce4e259c0601d0ebcc2cbd46c4de5() => "ee9aeb2e12925a784b58ef617a7ce585";
        public static string e2fec6b2aa56388fbbee0ce58fb3680d() => "e4ee10825f7016f6e17f7684549acce8";
        public static string e89f1ead719ae40294fee0ebcbd7358f() => "a60b72100b8ae68840e5f96dc0f8adb5";
        public static string fd4765e8e43c11aa50e3e38c7b4ecdc9() => "e5f1472a00ee4916e784944e14be6cc8";
        public static string ea5089141c6e3e65b483382efabe1619() => "f825d8fc1aedf0b0dd8fd4c00e85a413";
        public static string c1306c41a2e7187810495f3c2e14a309() => "a44517d3a32cc7a9a369df02bdc59472";
        public static string eed31fa7a6e6da0b773e041312ab3e2b() => "e63d7c3e62c65b3f991aef168632eece";
        public static string c7ac0e7be3b51e69a3d3e5549309ecaa() => "c1c9c4ca2c16b22b15a9008496aef51b";
        public static string ec184ead01cee7d5e7d360a63e5761e9() => "e9b2c4c8a8687daeda36ddacae6e0cb2";
        public static string eee1e9e81457d9ca2289b38cc21d1237() => "e3e944643d1829918afae87c43f9af26";
        public static string e9e51df0d38dbd7f85155be76ee7ce8a() => "e7cf7b7f7cb832066fde055c7ce0c2ed";
        public static string e7237298e7e6edc1747794eb6d4eeeec() => "e7ee85e3bedb4aa9f664dd3e11956bde";
        public static string e8e018ea804bb8e0eee6bbffb89258cb() => "b9e0cdba72369c0c321a7ddc1f7bf0f9";
        public static string c6414f5fbfd78f432bc40b3976d43d35() => "ea2a32474cfeedf43a22cf9284c2beae";
        public static string e639fb5863feae4ee6193c11891dfbe3() => "d3b1396f1b65085e19ee9cd3986db996";
        public static string e1e410e431a3c3e03d505a3e4994e15e() => "fe95a6381dcc0103b27cba928d13cfb8";
        public static string deb64b1ff14c8ea4a14633371b2ada1e() => "f57ced815d5da9ef221122ef28ffc2b0";
        public static string f83335f1318f147f8e133e3a58464d15() => "c7bbf4d9797ed394cae3459324583958";
        public static string e151881c870ea147fa9f34e90441a573() => "de35f3eaaad3f582ccc351ab9b7954f1";
        public static string e547bbfc21ce7dede6d2730ccee24c63() => "e5c6ee4f55e2befb2e746cbaca54beb9";
        public static string d2cee18d681d8cab3f955919d33cb153() => "f7e89f72082a3110765802d73554fb02";
        public static string ef9acc0c3c9fdbbc7c9ca707422a0aed() => "e1a457c0a6011e922a0ea788491c8d0e";
        public static string ee8f1430e959e4d8c429ecec589b4eeb() => "e8a53a995f64ea78ee3e5e993fcde316";

        /// <summary>
        /// DebuggerBrowsableState.Never hides these backing fields from debugger variable windows,
        /// so each value shows up once there, under its public property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string code;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string name;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string lastProcess;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string searchKeyword;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string category;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int targetLimit;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isDebug;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isLoadImage;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int page;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int scrollKe;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isProcessing;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isStopScroll;

        /// <summary>
        /// Holds the settings reference given to the constructor; AppSession never copies or
        /// changes the settings object itself.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AppSettings cfg;

        /// <summary>
        /// The list fields start null and only get their empty lists when the constructor runs,
        /// through the property setters.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<LeadTarget> targets;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Lead> results;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Log> logs;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<string> listIds;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<string> listIdsStr;

        /// <summary>
        /// Plain int counters. Increments are made by callers, not here, and nothing in this class
        /// guards against overflow or negative values.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int jmlInsert;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int jmlUpdate;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int jmlIgnored;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime lastUpdate;
    }
}
