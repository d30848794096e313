// Stand-in for the post office's open address API server, which can't be had here: a small HTTP server on
// 127.0.0.1, reached as a proxy for the API's host, that looks srchwrd up in the address file beside it
// (zip code, road-name address, lot address) and answers in the API's XML.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading;

namespace EPost
{
    /// <summary>
    /// Targets without getNewAddressListAreaCdSearchAll get a 404. Other targets get every
    /// tab-separated row of addresses.txt (read once at construction, skipping blank and # lines)
    /// whose second or third field holds every space-separated word of srchwrd. An empty srchwrd
    /// matches nothing, and paging is fixed at one page of 50. Each connection reads only the
    /// request line, skips the headers and closes after one answer.
    /// </summary>
    public class EPostServer : Stubs.LoopbackServer
    {
        private readonly string[][] addresses;

        public EPostServer(int port) : base(port)
        {
            addresses = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "addresses.txt"), Encoding.UTF8)
                .Where(l => l.Trim() != "" && !l.StartsWith("#")).Select(l => l.Split('\t')).ToArray();
        }

        protected override void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                string request = reader.ReadLine() ?? "";
                while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                string[] parts = request.Split(' ');
                string target = parts.Length > 1 ? parts[1] : "/";
                string status = "200 OK", body;
                if (target.IndexOf("getNewAddressListAreaCdSearchAll", StringComparison.OrdinalIgnoreCase) < 0)
                {
                    status = "404 Not Found";
                    body = "<error>unknown service</error>";
                }
                else body = Answer(Query(target, "srchwrd"));
                byte[] content = Encoding.UTF8.GetBytes(body);
                byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: text/xml;charset=UTF-8\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n");
                stream.Write(head, 0, head.Length);
                stream.Write(content, 0, content.Length);
            }
        }

        private static string Query(string target, string name)
        {
            int q = target.IndexOf('?');
            if (q < 0) return "";
            foreach (string pair in target.Substring(q + 1).Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0 && pair.Substring(0, eq) == name) return Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
            }
            return "";
        }

        // every word of the keyword in the road-name or the lot address
        private string Answer(string keyword)
        {
            string[] words = keyword.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            string[][] found = words.Length == 0 ? new string[0][] : addresses.Where(a => words.All(w => a[1].Contains(w)) || words.All(w => a[2].Contains(w))).ToArray();
            StringBuilder xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><NewAddressListResponse>");
            xml.Append("<cmmMsgHeader><successYN>Y</successYN><returnCode>00</returnCode><errMsg></errMsg><totalCount>" + found.Length + "</totalCount><countPerPage>50</countPerPage><totalPage>1</totalPage><currentPage>1</currentPage></cmmMsgHeader>");
            foreach (string[] a in found)
                xml.Append("<newAddressListAreaCdSearchAll><zipNo>" + SecurityElement.Escape(a[0]) + "</zipNo><lnmAdres>" + SecurityElement.Escape(a[1]) + "</lnmAdres><rnAdres>" + SecurityElement.Escape(a[2]) + "</rnAdres></newAddressListAreaCdSearchAll>");
            return xml.Append("</NewAddressListResponse>").ToString();
        }

        // EPost.exe [port]
        public static void Main(string[] args)
        {
            EPostServer server = new EPostServer(args.Length > 0 ? int.Parse(args[0]) : 8089);
            server.Start();
            Console.WriteLine("EPost stand-in on 127.0.0.1:" + server.Port + "; run with http_proxy=http://127.0.0.1:" + server.Port + "/");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
