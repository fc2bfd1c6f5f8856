using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ElvoNex.Edifact.Tests
{
    // FTP server (pyftpdlib, user edi/edi-ftp) and SMTP server (aiosmtpd, AUTH LOGIN/PLAIN as bestellwesen/geheim,
    // every mail saved as .eml into Mails) on 127.0.0.1, free ports, for the tests of EdiVersteller.
    public sealed class OrdersExportServer : IDisposable
    {
        /// <summary>
        /// Reads port, mail folder, login and password from its arguments. pruefe accepts only a
        /// LoginPassword whose login and password both match. Each message is written to a file
        /// named after the nanosecond clock, prefixed with an X-Auth-Login header naming the
        /// authenticated login. Controller.start serves from a background thread, so the sleep loop
        /// keeps the process alive.
        /// </summary>
        private const string _SmtpSkript = @"import os, sys, time
from aiosmtpd.controller import Controller
from aiosmtpd.smtp import AuthResult, LoginPassword
port, ablage, benutzer, passwort = int(sys.argv[1]), sys.argv[2], sys.argv[3], sys.argv[4]
def pruefe(server, session, envelope, mechanism, daten):
    gut = isinstance(daten, LoginPassword) and daten.login.decode() == benutzer and daten.password.decode() == passwort
    return AuthResult(success=gut, handled=gut, auth_data=benutzer if gut else None)
class Ablage:
    async def handle_DATA(self, server, session, envelope):
        with open(os.path.join(ablage, '%d.eml' % time.time_ns()), 'wb') as f:
            f.write(('X-Auth-Login: %s\r\n' % session.auth_data).encode() + envelope.original_content)
        return '250 OK'
Controller(Ablage(), hostname='127.0.0.1', port=port, authenticator=pruefe, auth_required=True, auth_require_tls=False).start()
while True:
    time.sleep(3600)
";

        private readonly Process _Ftp;
        private readonly Process _Smtp;

        /// <summary>
        /// Both folders sit below one new folder from TestDatenbank.NeuerOrdner, next to the
        /// written script.
        /// </summary>
        public string FtpWurzel { get; }
        public string Mails { get; }
        public int FtpPort { get; }
        public int SmtpPort { get; }

        public OrdersExportServer()
        {
            var ordner = TestDatenbank.NeuerOrdner();
            FtpWurzel = Path.Combine(ordner, "ftp");
            Mails = Path.Combine(ordner, "mails");
            Directory.CreateDirectory(FtpWurzel);
            Directory.CreateDirectory(Mails);
            var skript = Path.Combine(ordner, "smtpserver.py");
            File.WriteAllText(skript, _SmtpSkript);

            FtpPort = _FreierPort();
            // -w allows uploads, -d sets FtpWurzel as the root and -u/-P set the only account.
            _Ftp = _Starte(FtpPort, $"-m pyftpdlib -i 127.0.0.1 -p {FtpPort} -w -d \"{FtpWurzel}\" -u edi -P edi-ftp");
            SmtpPort = _FreierPort();
            // Paths are quoted so folders with spaces reach the script as single arguments.
            _Smtp = _Starte(SmtpPort, $"\"{skript}\" {SmtpPort} \"{Mails}\" bestellwesen geheim");
        }

        // Empty FTP directories /dcc, /ecc, /fun and no mails, for each test.
        public void Leere()
        {
            foreach (var verzeichnis in new[] { FtpWurzel, Mails })
            {
                // Deletes each folder with its contents and recreates it empty.
                Directory.Delete(verzeichnis, true);
                Directory.CreateDirectory(verzeichnis);
            }
            foreach (var unterordner in new[] { "dcc", "ecc", "fun" })
            {
                Directory.CreateDirectory(Path.Combine(FtpWurzel, unterordner));
            }
        }

        public void Dispose()
        {
            // Processes still running are killed, with a wait of up to 5 seconds each for them to
            // end.
            foreach (var prozess in new[] { _Ftp, _Smtp })
            {
                if (prozess != null && !prozess.HasExited)
                {
                    prozess.Kill();
                    prozess.WaitForExit(5000);
                }
            }
        }

        private static int _FreierPort()
        {
            // Port 0 lets the operating system pick an unused port; the listener is stopped again
            // so the child process can bind that port.
            var lauscher = new TcpListener(IPAddress.Loopback, 0);
            lauscher.Start();
            var port = ((IPEndPoint)lauscher.LocalEndpoint).Port;
            lauscher.Stop();
            return port;
        }

        private static Process _Starte(int port, string argumente)
        {
            // Output and error are redirected and read asynchronously into empty handlers, so the
            // pipes are drained and the child never blocks on a full pipe.
            var prozess = Process.Start(new ProcessStartInfo("/usr/bin/python3", argumente)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            });
            prozess.OutputDataReceived += (s, e) => { };
            prozess.ErrorDataReceived += (s, e) => { };
            prozess.BeginOutputReadLine();
            prozess.BeginErrorReadLine();
            // Probes up to 100 times at 100 ms intervals, about 10 seconds in all, and stops early
            // if the process has exited.
            for (var versuch = 0; versuch < 100 && !prozess.HasExited; versuch++)
            {
                try
                {
                    // A successful connect proves the server listens; the probe connection is
                    // closed at once.
                    using (new TcpClient("127.0.0.1", port))
                    {
                        return prozess;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            // On timeout a still-running process is killed before throwing, so no server outlives
            // the failed start.
            if (!prozess.HasExited)
            {
                prozess.Kill();
            }
            throw new InvalidOperationException("/usr/bin/python3 " + argumente + " does not listen on port " + port);
        }
    }
}
