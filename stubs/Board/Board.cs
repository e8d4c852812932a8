// Stand-in for the web leaderboard service that Analytics counts its events on: an HTTP server on
// 127.0.0.1 that keeps a count for each name, one board for both codes. It also answers requests in
// proxy form (an absolute URL in the request line), so the game reaches it through http_proxy.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public class Board
{
    public readonly ConcurrentDictionary<string, int> counts = new ConcurrentDictionary<string, int>();
    readonly TcpListener listener;

    public Board(int port)
    {
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Task.Run(Serve);
    }

    public int Port
    {
        get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
    }

    async Task Serve()
    {
        while (true)
        {
            TcpClient client = await listener.AcceptTcpClientAsync();
            _ = Task.Run(() => Handle(client));
        }
    }

    async Task Handle(TcpClient client)
    {
        using (client)
        {
            NetworkStream stream = client.GetStream();
            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
            string requestLine = await reader.ReadLineAsync();
            while (!string.IsNullOrEmpty(await reader.ReadLineAsync()))
            {
            }
            byte[] body = Encoding.UTF8.GetBytes(Answer(requestLine.Split(' ')[1]));
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
            await stream.WriteAsync(head);
            await stream.WriteAsync(body);
        }
    }

    /// <summary>
    /// .../pipe-get/NAME answers "NAME|COUNT", or nothing for an unknown name; .../add/NAME%2FCOUNT
    /// stores the count.
    /// </summary>
    string Answer(string target)
    {
        string path = target.StartsWith("http://") ? new Uri(target).AbsolutePath : target;
        int get = path.IndexOf("/pipe-get/");
        int add = path.IndexOf("/add/");
        if (get >= 0)
        {
            string name = WebUtility.UrlDecode(path.Substring(get + "/pipe-get/".Length));
            return counts.TryGetValue(name, out int count) ? name + "|" + count : "";
        }
        if (add >= 0)
        {
            string entry = WebUtility.UrlDecode(path.Substring(add + "/add/".Length));
            int slash = entry.LastIndexOf('/');
            counts[entry.Substring(0, slash)] = int.Parse(entry.Substring(slash + 1));
            Console.WriteLine(entry.Substring(0, slash) + " = " + entry.Substring(slash + 1));
        }
        return "";
    }

    public static void Main(string[] args)
    {
        Board board = new Board(int.Parse(args[0]));
        Console.WriteLine("Board on 127.0.0.1:" + board.Port);
        Thread.Sleep(Timeout.Infinite);
    }
}
