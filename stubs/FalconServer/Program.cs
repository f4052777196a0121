// Stand-in for the Falcon web service (the code-set update service, which can't be had here): a
// small SOAP 1.1 server on 127.0.0.1 answering GetUpdates from the code-set files of a folder.
using System;
using System.IO;

namespace FalconServer
{
    public static class Program
    {
        /// <summary>
        /// FalconServer.exe --port N [--data FOLDER]; FOLDER defaults to "codesets" beside the
        /// program. Prints "Listening on URL" and serves until its standard input closes.
        /// </summary>
        public static int Main(string[] args)
        {
            var port = 0;
            var dataFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "codesets");
            for (var i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                else if (args[i] == "--data") dataFolder = args[i + 1];
            }

            if (port <= 0)
            {
                Console.Error.WriteLine("usage: FalconServer.exe --port N [--data FOLDER]");
                return 2;
            }

            using (var server = new FalconSoapServer(port, new CodeSetStore(dataFolder)))
            {
                server.Start();
                Console.WriteLine("Listening on " + server.Url);
                Console.Out.Flush();
                while (Console.In.ReadLine() != null)
                {
                }
            }

            return 0;
        }
    }
}
