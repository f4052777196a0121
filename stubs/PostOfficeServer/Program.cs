// Stand-in for the regulators' post offices (which can't be had here): a small SOAP 1.1 server on
// 127.0.0.1 serving the web-service operations the connectors call, from files uploaded to it, and
// the maker's Wolverine validation and DNS ping.
using System;
using System.Linq;

namespace PostOfficeServer
{
    public static class Program
    {
        /// <summary>
        /// PostOfficeServer.exe --port N --account LOGIN:PASSWORD[:LICENSE,LICENSE...] [--account ...]
        /// Prints "Listening on URL" (the server's root; the DOH web service is at URL + DohPostOffice.Path,
        /// the KSA and DHPO post offices, member registration and the DoH personal profile at the paths
        /// of TempuriPostOffice, MemberRegistration and PersonalProfileService, the Wolverine validation
        /// and the DNS ping at those of WolverineValidation and DnsService) and serves until its
        /// standard input closes. Files are kept in memory for the run, each post office its own.
        /// </summary>
        public static int Main(string[] args)
        {
            var port = 0;
            var store = new PostOfficeStore();
            var ksaStore = new PostOfficeStore();
            var dhpoStore = new PostOfficeStore();
            for (var i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port")
                {
                    port = int.Parse(args[i + 1]);
                }
                else if (args[i] == "--account")
                {
                    var parts = args[i + 1].Split(new[] { ':' }, 3);
                    var licenses = parts.Length > 2 ? parts[2].Split(',').Select(x => x.Trim()).Where(x => x.Length > 0) : Enumerable.Empty<string>();
                    foreach (var postOffice in new[] { store, ksaStore, dhpoStore })
                    {
                        postOffice.AddAccount(parts[0], parts.Length > 1 ? parts[1] : string.Empty, licenses);
                    }
                }
            }

            if (port <= 0)
            {
                Console.Error.WriteLine("usage: PostOfficeServer.exe --port N --account LOGIN:PASSWORD[:LICENSES] [--account ...]");
                return 2;
            }

            using (var server = new SoapServer(port))
            {
                server.Register(DohPostOffice.Path, new DohPostOffice(store));
                server.Register(TempuriPostOffice.KsaPath, TempuriPostOffice.Ksa(ksaStore));
                server.Register(TempuriPostOffice.DhpoPath, TempuriPostOffice.Dhpo(dhpoStore));
                server.Register(MemberRegistration.Path, new MemberRegistration(dhpoStore));
                server.Register(PersonalProfileService.Path, new PersonalProfileService(PersonalProfileService.DefaultDataFile));
                server.Register(WolverineValidation.DohPath, WolverineValidation.Doh());
                server.Register(WolverineValidation.ObtatiaPath, WolverineValidation.Obtatia());
                server.Register(WolverineValidation.KsaPath, WolverineValidation.Ksa());
                server.Register(DnsService.Path, new DnsService());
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
