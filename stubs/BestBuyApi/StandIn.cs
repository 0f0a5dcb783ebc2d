// Stand-in for the Best Buy API, written from the URLs that BestBuyURLClass and BesBuyURLClass build.
// It answers GET /v1/products(...) and /v1/stores(...) with XML computed from BestBuyApi.xml and the request.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;

namespace BestBuyApi
{
    public static class StandIn
    {
        /// <summary>
        /// This stub serves two items per page; the real Best Buy API defaults to ten and honours a
        /// pageSize parameter, which this stub never reads.
        /// </summary>
        const int PageSize = 2;
        static readonly XElement Data = XElement.Load(Path.Combine(AppContext.BaseDirectory, "BestBuyApi.xml"));

        public static void Main(string[] args)
        {
            var prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:5099/";
            Start(prefix);
            Console.WriteLine("Best Buy API stand-in listening on " + prefix + "; Ctrl+C stops it.");
            Thread.Sleep(Timeout.Infinite);
        }

        public static void Start(string prefix)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    var context = listener.GetContext();
                    using (var response = context.Response)
                    {
                        Answer(context.Request.RawUrl, response);
                    }
                }
            }) { IsBackground = true }.Start();
        }

        static void Answer(string rawUrl, HttpListenerResponse response)
        {
            var parts = rawUrl.Split('?', 2);
            var query = (parts.Length > 1 ? parts[1] : "").Split('&')
                .Select(pair => pair.Split('=', 2))
                .Where(pair => pair.Length == 2)
                .ToLookup(pair => pair[0].ToLowerInvariant(), pair => Uri.UnescapeDataString(pair[1]));
            var path = Regex.Match(Uri.UnescapeDataString(parts[0]), @"^/v1/(products|stores)\((.*?)\)(?:\+stores\((.*)\))?$");
            if (string.IsNullOrEmpty(query["apikey"].FirstOrDefault()))
            {
                response.StatusCode = 403;
                return;
            }
            if (!path.Success)
            {
                response.StatusCode = 404;
                return;
            }
            var kind = path.Groups[1].Value;
            var items = Data.Element(kind).Elements()
                .Where(item => Meets(item, path.Groups[2].Value))
                .Where(item => !path.Groups[3].Success || Data.Element("stores").Elements()
                    .Any(store => ((string)item.Attribute("stores")).Split(' ').Contains((string)store.Element("storeId")) && Meets(store, path.Groups[3].Value)))
                .ToList();
            int page;
            if (!int.TryParse(query["page"].FirstOrDefault(), out page) || page < 1)
            {
                page = 1;
            }
            var answer = new XElement(kind,
                new XAttribute("currentPage", page),
                new XAttribute("totalPages", (items.Count + PageSize - 1) / PageSize),
                new XAttribute("total", items.Count),
                items.Skip((page - 1) * PageSize).Take(PageSize).Select(item => new XElement(item.Name, item.Elements())));
            response.ContentType = "application/xml";
            answer.Save(response.OutputStream);
        }

        static bool Meets(XElement item, string conditions)
        {
            foreach (var condition in conditions.Split('&'))
            {
                var area = Regex.Match(condition, @"^area\((\w+),([\d.]+)\)$");
                var test = Regex.Match(condition, @"^(\w+)([=>])(.*)$");
                if (area.Success)
                {
                    var zip = Data.Element("zips").Elements().FirstOrDefault(z => (string)z.Attribute("code") == area.Groups[1].Value);
                    if (zip == null || Miles(zip, item) > double.Parse(area.Groups[2].Value, CultureInfo.InvariantCulture))
                    {
                        return false;
                    }
                }
                else if (!test.Success)
                {
                    return false;
                }
                else if (test.Groups[2].Value == ">")
                {
                    decimal value, minimum;
                    if (!decimal.TryParse((string)item.Element(test.Groups[1].Value), NumberStyles.Number, CultureInfo.InvariantCulture, out value)
                        || !decimal.TryParse(test.Groups[3].Value, NumberStyles.Number, CultureInfo.InvariantCulture, out minimum)
                        || value <= minimum)
                    {
                        return false;
                    }
                }
                else
                {
                    var pattern = "^" + Regex.Escape(test.Groups[3].Value).Replace(@"\*", ".*") + "$";
                    if (!Regex.IsMatch((string)item.Element(test.Groups[1].Value) ?? "", pattern, RegexOptions.IgnoreCase))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        static double Miles(XElement zip, XElement store)
        {
            double lat1 = Radians((string)zip.Attribute("lat")), lng1 = Radians((string)zip.Attribute("lng"));
            double lat2 = Radians((string)store.Element("lat")), lng2 = Radians((string)store.Element("lng"));
            var h = Math.Pow(Math.Sin((lat2 - lat1) / 2), 2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Pow(Math.Sin((lng2 - lng1) / 2), 2);
            return 2 * 3958.8 * Math.Asin(Math.Sqrt(h));
        }

        static double Radians(string degrees)
        {
            return double.Parse(degrees, CultureInfo.InvariantCulture) * Math.PI / 180;
        }
    }
}
