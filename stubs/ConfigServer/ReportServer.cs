// Stand-in for the configuration server that receives issue reports (the real one can't be had here).
// It listens on 127.0.0.1, accepts POST /api/ReportIssue with the JSON body the app sends
// ({Sender, Message, Attachments[{Data, FileName}]}) and keeps each report in a folder:
// <folder>/report-N/report.json (sender and message) and one file per attachment.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace ConfigServer
{
    public class ReportServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _folder;
        private int _count;

        public ReportServer(int port, string folder)
        {
            Port = port;
            _folder = folder;
            Directory.CreateDirectory(folder);
            _count = Directory.GetDirectories(folder, "report-*").Length;
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/api/");
        }

        public int Port { get; }

        /// <summary>
        /// The address to give the app's HttpService (its CONFIG_SERVER_API_URL setting).
        /// </summary>
        public string ApiUrl => $"http://127.0.0.1:{Port}/api/";

        public void Start()
        {
            _listener.Start();
            Task.Run(Loop);
        }

        private async Task Loop()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                Handle(context);
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            if (request.HttpMethod != "POST" || !request.Url.AbsolutePath.Equals("/api/ReportIssue", StringComparison.OrdinalIgnoreCase))
            {
                response.StatusCode = 404;
                response.Close();
                return;
            }
            try
            {
                string body;
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                var report = JObject.Parse(body);
                var reportFolder = Path.Combine(_folder, $"report-{System.Threading.Interlocked.Increment(ref _count)}");
                Directory.CreateDirectory(reportFolder);
                var attachments = report["Attachments"] as JArray ?? new JArray();
                foreach (var attachment in attachments)
                {
                    var name = Path.GetFileName((string)attachment["FileName"] ?? "attachment");
                    File.WriteAllBytes(Path.Combine(reportFolder, name), ReadData(attachment["Data"]));
                }
                var summary = new JObject
                {
                    ["Sender"] = report["Sender"],
                    ["Message"] = report["Message"],
                    ["Attachments"] = new JArray(attachments.Select(a => (string)a["FileName"]))
                };
                File.WriteAllText(Path.Combine(reportFolder, "report.json"), summary.ToString());
                response.StatusCode = 200;
            }
            catch (Exception)
            {
                response.StatusCode = 400;
            }
            response.Close();
        }

        /// <summary>
        /// Attachment data arrives as base64 text or as an array of byte values, depending on the client's serializer.
        /// </summary>
        private static byte[] ReadData(JToken data)
        {
            if (data == null || data.Type == JTokenType.Null)
                return new byte[0];
            if (data.Type == JTokenType.Array)
                return data.Select(b => (byte)(int)b).ToArray();
            return Convert.FromBase64String((string)data);
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
