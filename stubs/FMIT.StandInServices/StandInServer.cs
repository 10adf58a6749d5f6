using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace FMIT.StandIn
{
    /// <summary>
    /// Stand-in for the geocoding, panel and LOMC services FMIT calls, answering from a data file
    /// </summary>
    public sealed class StandInServer : IDisposable
    {
        private sealed class Panel { public string Name; public double W, S, E, N; public string[] Lomcs; }

        private static readonly XNamespace Rest = "http://schemas.microsoft.com/search/local/ws/rest/v1";
        private readonly HttpListener listener = new HttpListener();
        private readonly List<string[]> places = new List<string[]>();
        private readonly List<Panel> panels = new List<Panel>();

        public StandInServer(int port, string dataFile)
        {
            foreach (var f in File.ReadAllLines(dataFile).Select(line => line.Trim().Split('|')))
            {
                if (f[0] == "A" && (f.Length == 7 || f.Length == 8))
                    places.Add(f);
                else if (f[0] == "P" && f.Length == 7)
                    panels.Add(new Panel { Name = f[1], W = D(f[2]), S = D(f[3]), E = D(f[4]), N = D(f[5]), Lomcs = f[6].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries) });
            }
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    try
                    {
                        var context = listener.GetContext();
                        ThreadPool.QueueUserWorkItem(_ => Handle(context));
                    }
                    catch (Exception) { }
                }
            }) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            try { listener.Close(); } catch (Exception) { }
        }

        private void Handle(HttpListenerContext context)
        {
            var res = context.Response;
            try
            {
                // QueryString is decoded: "geometry=-95.36%2C29.76" gives "-95.36,29.76".
                var q = context.Request.QueryString;
                var path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath);
                var lower = path.ToLowerInvariant();
                if (lower == "/rest/v1/locations") Locations(q["key"] ?? "", Norm(q["query"] ?? ""), res);
                else if (lower == "/nfhl/query") Nfhl(q, res);
                else if (lower == "/lomc/search") Search((q["panel"] ?? "").Trim(), res);
                else if (lower.StartsWith("/lomc/doc/") && lower.EndsWith(".pdf")) Doc(path.Substring(10, path.Length - 14), res);
                else Send(res, 404);
            }
            catch (Exception e)
            {
                try { Send(res, 500, "text/plain", e.Message); } catch (Exception) { }
            }
            finally
            {
                try { res.Close(); } catch (Exception) { }
            }
        }

        /// <summary>Bing Locations: "street city state zip US" matched against the addresses</summary>
        private void Locations(string key, string query, HttpListenerResponse res)
        {
            int status = key.Trim() == "" ? 401 : query == "" ? 400 : 200;
            if (query.EndsWith(" us")) query = query.Substring(0, query.Length - 3);
            var found = places.Where(a => status == 200 && Norm(string.Join(" ", a, 1, 4)) == query).Select(a =>
            {
                var text = a[1] + ", " + a[2] + ", " + a[3] + " " + a[4];
                return X("Location", X("Name", text), X("Point", X("Latitude", a[5]), X("Longitude", a[6])),
                    X("Address", X("FormattedAddress", text), X("PostalCode", a[4])), X("Confidence", a.Length > 7 ? a[7] : "High"), X("MatchCode", "Good"));
            });
            var xml = X("Response", X("StatusCode", status), X("StatusDescription", status == 200 ? "OK" : status == 401 ? "Unauthorized" : "Bad Request"),
                X("ResourceSets", X("ResourceSet", X("Resources", found))));
            Send(res, status, "application/xml; charset=utf-8", "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + xml.ToString(SaveOptions.DisableFormatting));
        }

        /// <summary>ArcGIS point query: the panels whose box holds geometry=x,y</summary>
        private void Nfhl(System.Collections.Specialized.NameValueCollection q, HttpListenerResponse res)
        {
            var xy = (q["geometry"] ?? "").Split(',');
            double x = 0, y = 0;
            // inSR 4269 (NAD83) is the data's own reference, and the default when absent.
            if (q["f"] != "json" || q["geometryType"] != "esriGeometryPoint" || (q["inSR"] ?? "4269") != "4269"
                || xy.Length != 2 || !TryD(xy[0], out x) || !TryD(xy[1], out y))
            {
                Send(res, 400, "application/json", "{\"error\":{\"code\":400,\"message\":\"Invalid or missing input parameters.\"}}");
                return;
            }
            var features = panels.Where(p => p.W <= x && x <= p.E && p.S <= y && y <= p.N).Select(p => "{\"attributes\":{\"FIRM_PAN\":" + Json(p.Name) + "}}");
            Send(res, 200, "application/json", "{\"features\":[" + string.Join(",", features) + "]}");
        }

        /// <summary>LOMC search: compact JSON list of {"c_PRODUCT_NAME":"NAME",...}</summary>
        private void Search(string panel, HttpListenerResponse res)
        {
            var p = panels.FirstOrDefault(t => t.Name.Equals(panel, StringComparison.OrdinalIgnoreCase));
            var items = (p == null ? new string[0] : p.Lomcs).Select(n => "{\"c_PRODUCT_NAME\":" + Json(n) + ",\"c_PANEL\":" + Json(p.Name) + "}");
            Send(res, 200, "application/json", "[" + string.Join(",", items) + "]");
        }

        private void Doc(string name, HttpListenerResponse res)
        {
            var p = panels.FirstOrDefault(t => t.Lomcs.Contains(name));
            if (p == null) Send(res, 404);
            else Send(res, 200, "application/pdf", Pdf("LOMC " + name + " - FIRM panel " + p.Name));
        }

        /// <summary>One-page PDF 1.4 with a Helvetica line of text</summary>
        private static byte[] Pdf(string text)
        {
            var content = "BT /F1 14 Tf 72 720 Td (" + text.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") Tj ET";
            var objects = new[] {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
                "<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream" };
            // ASCII text, one byte a character, so the lengths below are byte offsets.
            var pdf = new StringBuilder("%PDF-1.4\n");
            var xref = new StringBuilder("xref\n0 6\n0000000000 65535 f \n");
            for (int i = 0; i < objects.Length; i++)
            {
                xref.Append(pdf.Length.ToString("D10")).Append(" 00000 n \n");
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int start = pdf.Length;
            pdf.Append(xref).Append("trailer\n<< /Size 6 /Root 1 0 R >>\nstartxref\n").Append(start).Append("\n%%EOF\n");
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }

        private static void Send(HttpListenerResponse res, int status, string type = "text/plain", object body = null)
        {
            var bytes = body as byte[] ?? Encoding.UTF8.GetBytes((string)body ?? "Not found");
            res.StatusCode = status;
            res.ContentType = type;
            res.ContentLength64 = bytes.Length;
            res.OutputStream.Write(bytes, 0, bytes.Length);
        }

        private static XElement X(string name, params object[] content) => new XElement(Rest + name, content);
        private static string Norm(string s) => string.Join(" ", s.Replace(',', ' ').ToLowerInvariant().Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
        private static string Json(string s) => "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        private static double D(string s) => double.Parse(s, CultureInfo.InvariantCulture);
        private static bool TryD(string s, out double d) => double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d);

        /// <summary>FMIT.StandInServices.exe PORT [DATAFILE]; runs until killed, or Enter on a console</summary>
        static void Main(string[] args)
        {
            int port;
            if (args.Length < 1 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: FMIT.StandInServices.exe PORT [DATAFILE]");
                Environment.ExitCode = 2;
                return;
            }
            using (var server = new StandInServer(port, args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "standin-data.txt")))
            {
                server.Start();
                Console.WriteLine("FMIT stand-in services on http://127.0.0.1:" + port + "/");
                // Closed or redirected stdin (such as /dev/null) must not stop the server.
                if (Console.IsInputRedirected || Console.ReadLine() == null) Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
