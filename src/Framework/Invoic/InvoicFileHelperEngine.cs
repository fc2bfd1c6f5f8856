/*
 * Parses a single text line into one FileHelpers record object, with one method for each record
 * kind. Each call builds a fresh engine, so no state is shared between calls.
 */
using FileHelpers;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact
{
    public class InvoicFileHelperEngine : IInvoicFileHelperEngine
    {
        public IvodFh ErstelleDSatz(string zeile) { return _Lies<IvodFh>(zeile); }

        public IvokFh ErstelleKSatz(string zeile) { return _Lies<IvokFh>(zeile); }

        public IvomFh ErstelleMSatz(string zeile) { return _Lies<IvomFh>(zeile); }

        public IvopFh ErstellePSatz(string zeile) { return _Lies<IvopFh>(zeile); }

        public IvorFh ErstelleRSatz(string zeile) { return _Lies<IvorFh>(zeile); }

        public IvofFh ErstelleFSatz(string zeile) { return _Lies<IvofFh>(zeile); }

        /// <summary>
        /// A Pr line has its own record layout but is returned as IvorFh, the type ErstelleRSatz
        /// returns. IvorMwstSatz is not copied, so it keeps its default.
        /// </summary>
        public IvorFh ErstellePrSatz(string zeile)
        {
            var satz = _Lies<IvoprFh>(zeile);
            return new IvorFh
            {
                IvorSatzart = satz.IvoprSatzart,
                IvorPositionsnummer = satz.IvoprPositionsnummer,
                IvorRechnungsnr = satz.IvoprRechnungsnr,
                IvorRabattkenner = satz.IvoprRabattkenner,
                IvorPositionsbetrag = satz.IvoprPositionsbetrag,
                IvorRabattprozent = satz.IvoprRabattprozent,
                IvorRabatttext = satz.IvoprRabatttext
            };
        }

        private static T _Lies<T>(string zeile) where T : class
        {
            // ReadString may yield several records, but only the first is returned; a line that
            // yields none makes the index throw.
            return new FileHelperEngine<T>().ReadString(zeile)[0];
        }
    }
}
