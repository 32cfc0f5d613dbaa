// Stand-in for the desktop host's search web service (equity derivative quotes), which the search provider's option-list and
// option-expiry-date subscriptions ask over HTTP. It listens on 127.0.0.1 at the address of the desktop setting
// ZENRANIX.SEARCH.URL (stubs/data/desktop.settings) and computes its answers from stubs/data/search/options.csv.
// Request: GET <url>?$filter=<clauses joined by " and ">&$inlinecount=allpages&$top=n&$skip=n&navigators=<field>
//          a clause is "<field> eq|ne|lt|le|gt|ge '<text>'" or "... datetime'<yyyy-MM-ddTHH:mm:ss>'"
// Answer:  {"d":[the quotes of the page],"InlineCount":<all hits>,"Navigators":{"Items":[{"name":<field>,
//          "HitCount":<all hits>,"Modifiers":[{"name":<value>,"Count":<hits with it>,"Expression":<its clause>}]}]}}
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;

namespace Stubs.Search
{
    /// <summary>
    /// Answers option searches over HTTP from an options file.
    /// </summary>
    public class SearchStandIn
    {
        /// <summary>
        /// The desktop setting that names the search service's address.
        /// </summary>
        public const string UrlSetting = "ZENRANIX.SEARCH.URL";

        private static readonly Regex Clause = new Regex(@"^(\w+) (eq|ne|lt|le|gt|ge) (datetime)?'([^']*)'$");

        private readonly string _dataFolder;
        private List<Dictionary<string, string>> _options;
        private Uri _url;
        private HttpListener _listener;

        /// <param name="dataFolder">The folder of desktop.settings and search/options.csv; default: <see cref="FindFolder"/>.</param>
        public SearchStandIn(string dataFolder = null)
        {
            _dataFolder = dataFolder ?? FindFolder();
        }

        /// <summary>
        /// The data folder: ZENRANIX_STUBS_DATA, else stubs/data found above this assembly's folder.
        /// </summary>
        public static string FindFolder()
        {
            string root = Environment.GetEnvironmentVariable("ZENRANIX_STUBS_DATA");
            for (var directory = new DirectoryInfo(AppContext.BaseDirectory); string.IsNullOrEmpty(root) && directory != null; directory = directory.Parent)
            {
                if (Directory.Exists(Path.Combine(directory.FullName, "stubs", "data")))
                {
                    root = Path.Combine(directory.FullName, "stubs", "data");
                }
            }
            return root;
        }

        public void Start()
        {
            string setting = File.ReadLines(Path.Combine(_dataFolder, "desktop.settings")).Select(l => l.Trim()).First(l => l.StartsWith(UrlSetting + "="));
            _url = new Uri(setting.Substring(UrlSetting.Length + 1));
            _options = ReadOptions(Path.Combine(_dataFolder, "search", "options.csv"));
            _listener = new HttpListener();
            _listener.Prefixes.Add(_url.GetLeftPart(UriPartial.Authority) + "/");
            _listener.Start();
            new Thread(Listen) { IsBackground = true, Name = "SearchStandIn" }.Start();
        }

        public void Stop()
        {
            _listener.Close();
        }

        private void Listen()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception ex) when (ex is HttpListenerException || ex is ObjectDisposedException || ex is InvalidOperationException)
                {
                    return; // stopped
                }

                var response = context.Response;
                try
                {
                    if (context.Request.Url.AbsolutePath != _url.AbsolutePath)
                    {
                        response.StatusCode = (int)HttpStatusCode.NotFound;
                    }
                    else
                    {
                        Answer(context.Request.QueryString, response);
                    }
                }
                catch (Exception ex) when (ex is FormatException || ex is OverflowException)
                {
                    response.StatusCode = (int)HttpStatusCode.BadRequest;
                }

                try
                {
                    response.Close();
                }
                catch (HttpListenerException)
                {
                    // the client has gone
                }
            }
        }

        private void Answer(System.Collections.Specialized.NameValueCollection query, HttpListenerResponse response)
        {
            var filters = (query["$filter"] ?? string.Empty).Split(new[] { " and " }, StringSplitOptions.RemoveEmptyEntries).Select(Filter).ToList();
            var hits = _options.Where(option => filters.All(filter => filter(option))).ToList();
            var page = hits.Skip(Count(query["$skip"], 0)).Take(Count(query["$top"], int.MaxValue)).ToList();
            string navigator = query["navigators"] == null ? null : Check(query["navigators"]);

            response.ContentType = "application/json; charset=utf-8";
            using (var json = new Utf8JsonWriter(response.OutputStream))
            {
                json.WriteStartObject();
                json.WriteStartArray("d");
                foreach (var option in page)
                {
                    json.WriteStartObject();
                    json.WriteString("RIC", option["RIC"]);
                    json.WriteString("CommonName", option["CommonName"]);
                    json.WritePropertyName("ExpiryDate");
                    json.WriteRawValue("\"\\/Date(" + (long)(Date(option["ExpiryDate"]) - DateTime.UnixEpoch).TotalMilliseconds + ")\\/\"");
                    json.WriteNumber("StrikePrice", decimal.Parse(option["StrikePrice"], CultureInfo.InvariantCulture));
                    json.WriteString("CallPutOption", option["CallPutOption"]);
                    json.WriteString("PeriodicityCode", option["PeriodicityCode"]);
                    json.WriteEndObject();
                }
                json.WriteEndArray();

                if (query["$inlinecount"] == "allpages")
                {
                    json.WriteNumber("InlineCount", hits.Count);
                }

                if (navigator != null)
                {
                    json.WriteStartObject("Navigators");
                    json.WriteStartArray("Items");
                    json.WriteStartObject();
                    json.WriteString("name", navigator);
                    json.WriteNumber("HitCount", hits.Count);
                    json.WriteStartArray("Modifiers");
                    foreach (var group in hits.GroupBy(option => option[navigator]))
                    {
                        json.WriteStartObject();
                        json.WriteString("name", group.Key);
                        json.WriteNumber("Count", group.Count());
                        json.WriteString("Expression", navigator + " eq " + (navigator == "ExpiryDate" ? "datetime'" + group.Key + "T00:00:00'" : "'" + group.Key + "'"));
                        json.WriteEndObject();
                    }
                    json.WriteEndArray();
                    json.WriteEndObject();
                    json.WriteEndArray();
                    json.WriteEndObject();
                }
                json.WriteEndObject();
            }
        }

        // "<field> <op> '<text>'" or "<field> <op> datetime'<date>'": compares the field of an option with the value
        private Func<Dictionary<string, string>, bool> Filter(string clause)
        {
            var match = Clause.Match(clause.Trim());
            if (!match.Success)
            {
                throw new FormatException("Not a clause: " + clause);
            }

            string field = Check(match.Groups[1].Value);
            string comparer = match.Groups[2].Value;
            string value = match.Groups[4].Value;
            bool isDate = match.Groups[3].Success;
            DateTime date = isDate ? DateTime.Parse(value, CultureInfo.InvariantCulture) : default(DateTime);
            return option =>
            {
                int comparison = isDate ? Date(option[field]).CompareTo(date) : string.CompareOrdinal(option[field], value);
                switch (comparer)
                {
                    case "eq":
                        return comparison == 0;
                    case "ne":
                        return comparison != 0;
                    case "lt":
                        return comparison < 0;
                    case "le":
                        return comparison <= 0;
                    case "gt":
                        return comparison > 0;
                    default:
                        return comparison >= 0;
                }
            };
        }

        private string Check(string field)
        {
            if (_options.Count > 0 && !_options[0].ContainsKey(field))
            {
                throw new FormatException("No such field: " + field);
            }
            return field;
        }

        private static int Count(string text, int none)
        {
            return text == null ? none : int.Parse(text, NumberStyles.None, CultureInfo.InvariantCulture);
        }

        private static DateTime Date(string text)
        {
            return DateTime.ParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        // one option a line; the first line names the columns; "#" lines are comments
        private static List<Dictionary<string, string>> ReadOptions(string path)
        {
            var lines = File.ReadAllLines(path).Where(line => line.Trim().Length > 0 && !line.StartsWith("#")).ToList();
            string[] head = lines[0].Split(',');
            return lines.Skip(1).Select(line => line.Split(','))
                .Select(cells => head.Select((name, i) => new { Name = name.Trim(), Value = cells[i].Trim() }).ToDictionary(cell => cell.Name, cell => cell.Value))
                .ToList();
        }
    }
}
