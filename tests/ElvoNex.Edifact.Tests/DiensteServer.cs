/*
 * Runs the server program as a child process for tests and holds it until Dispose. The constructor
 * waits until the configured port can be bound and starts the process with redirected streams. It
 * collects standard output lines as service addresses and standard error as text for failure
 * messages; both handlers run on other threads, hence the locks. Dispose closes standard input and
 * requires the process to end by itself with exit code 0.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ElvoNex.Edifact.Tests
{
    // The program as its users start it: `mono ElvoNex.Edifact.Server.exe Dienste` from the test output folder (its
    // .exe.config is the program's App.config; ELVONEX_DB_PORT passes through), serving at the base address of the
    // setting WcfBasisAdresse until its standard input is closed in Dispose.
    public sealed class DiensteServer : IDisposable
    {
        private readonly Process _Programm;
        private readonly List<string> _Adressen = new List<string>();
        private readonly StringBuilder _Fehlerausgabe = new StringBuilder();
        private readonly ManualResetEventSlim _Bereit = new ManualResetEventSlim();

        public string Basisadresse { get; } = ConfigurationManager.AppSettings["WcfBasisAdresse"];

        public DiensteServer()
        {
            var port = new Uri(Basisadresse).Port;
            _WarteBisPortFrei(port);

            var ordner = AppDomain.CurrentDomain.BaseDirectory;
            _Programm = new Process
            {
                StartInfo = new ProcessStartInfo("mono", "\"" + Path.Combine(ordner, "ElvoNex.Edifact.Server.exe") + "\" Dienste")
                {
                    WorkingDirectory = ordner,
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true
                }
            };
            _Programm.OutputDataReceived += (s, e) =>
            {
                if (e.Data == null) return;
                lock (_Adressen) _Adressen.Add(e.Data.Trim());
                _Bereit.Set();
            };
            _Programm.ErrorDataReceived += (s, e) => { lock (_Fehlerausgabe) _Fehlerausgabe.AppendLine(e.Data); };
            // Exit also sets the event, so a program that dies early does not keep the constructor
            // waiting the full 120 seconds; HasExited then tells the two cases apart.
            _Programm.Exited += (s, e) => _Bereit.Set();
            _Programm.EnableRaisingEvents = true;
            _Programm.Start();
            _Programm.BeginOutputReadLine();
            _Programm.BeginErrorReadLine();

            // the program prints the addresses together once all hosts are open
            if (!_Bereit.Wait(TimeSpan.FromSeconds(120)) || _Programm.HasExited)
            {
                _Beende();
                throw new InvalidOperationException("Dienste did not print its addresses: " + _Fehlerausgabe);
            }
            // Once the first address has arrived, the count is polled every 500 ms until one
            // interval passes without a new line. That list is taken as complete.
            int anzahl;
            do
            {
                anzahl = Adressen.Count;
                Thread.Sleep(500);
            }
            while (anzahl != Adressen.Count);
        }

        public IList<string> Adressen
        {
            // Returns a copy taken under the lock, so callers never see the list while the output
            // handler is adding to it.
            get { lock (_Adressen) return _Adressen.ToArray(); }
        }

        // End of standard input ends the program; it must close its hosts and exit with 0 on its own.
        public void Dispose()
        {
            _Programm.StandardInput.Close();
            // A program still running after 30 seconds is killed before throwing, so it does not
            // go on holding the port.
            if (!_Programm.WaitForExit(30000))
            {
                _Beende();
                throw new InvalidOperationException("Dienste did not end when its standard input ended");
            }
            // The parameterless wait also waits until the redirected output has been read to the
            // end, so _Fehlerausgabe is complete before it goes into the message.
            _Programm.WaitForExit();
            if (_Programm.ExitCode != 0)
            {
                throw new InvalidOperationException("Dienste ended with " + _Programm.ExitCode + ": " + _Fehlerausgabe);
            }
        }

        private void _Beende()
        {
            if (!_Programm.HasExited)
            {
                _Programm.Kill();
                _Programm.WaitForExit(10000);
            }
        }

        /// <summary>
        /// Binds and releases the loopback port to learn whether it is free, retrying every 100 ms.
        /// The filter lets 100 failures be caught (about 10 seconds); the SocketException of the
        /// next one leaves the method.
        /// </summary>
        private static void _WarteBisPortFrei(int port)
        {
            for (var versuch = 0; ; versuch++)
            {
                var lauscher = new TcpListener(IPAddress.Loopback, port);
                try
                {
                    lauscher.Start();
                    lauscher.Stop();
                    return;
                }
                catch (SocketException) when (versuch < 100)
                {
                    Thread.Sleep(100);
                }
            }
        }
    }
}
