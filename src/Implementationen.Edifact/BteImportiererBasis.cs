/*
 * Imports BTE files of type T in one pass per Importiere call. The call checks the parameters and
 * builds the directory tree, creating any missing folders. It then has mail attachments that match
 * the subject search text and file extension downloaded into the import folder. Each file in that
 * folder is split by the Zerleger and converted by the Wandler. A file goes to Old on success, and
 * is logged and moved to Err on any error or exception. The paths and the error flag are instance
 * fields, rewritten on each call, so concurrent calls on one instance would share them.
 */
using System;
using System.IO;
using System.Linq;
using ElvoNex;
using ElvoNex.Implementationen.Edifact.Import.BTE;
using Implementationen;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import.BTE
{
    public class BteImportiererBasis<T> : IBteImportiererBasis
        where T : IBteImport
    {
        /// <summary>
        /// Format identifier handed to the mail attachment fetcher together with the built
        /// parameters.
        /// </summary>
        private const string _MailAbrufFormat = "BTE";

        private readonly ITransferPfadErmittlerBasis _TransferpfadErmittler;
        private readonly IDateiBasisOperationen _DateiBasisOperationen;
        private readonly IVerzeichnisBasisOperationen _VerzeichnisBasisOperationen;
        private readonly IBteMailAnhangAusMktoAbrufer _BteMailAnhangAusMktoAbrufer;
        private readonly IBteZerlegerBasis<T> _BteZerleger;
        private readonly IBteWandlerBasis<T> _BteWandler;
        private ServerParameter _ServerParameter;
        private string _Transferpfad;
        private string _ImportPfad;
        private string _OldPfad;
        private string _ErrPfad;
        /// <summary>
        /// Set when any file of the current run fails; reset in _Initialisiere and read only by
        /// _ErmittleMeldung.
        /// </summary>
        private bool _ImportHatFehler;

        /// <summary>
        /// No constructor here sets these three fields; they must be assigned before Importiere,
        /// which otherwise throws ArgumentNullException for the first one that is null or empty.
        /// </summary>
        internal string _Unterverzeichnis;
        internal string _Dateiendung;
        internal string _MailBetreffzeileSuchText;

        /// <summary>
        /// Creates default collaborators; the second constructor lets the path, file, directory and
        /// mail implementations be replaced.
        /// </summary>
        public BteImportiererBasis(IBteZerlegerBasis<T> zerleger, IBteWandlerBasis<T> wandler)
            : this(
                zerleger, wandler,
                new TransferPfadErmittlerBasis(), new DateiBasisOperationen(),
                new VerzeichnisBasisOperationen(), new BteMailAnhangAusMktoAbrufer()
            )
        { }

        public BteImportiererBasis(IBteZerlegerBasis<T> zerleger, IBteWandlerBasis<T> wandler, ITransferPfadErmittlerBasis transferPfadErmittler, IDateiBasisOperationen dateiBasisOperationen, IVerzeichnisBasisOperationen verzeichnisBasisOperationen, IBteMailAnhangAusMktoAbrufer bteMailAnhangAusMktoAbrufer)
        {
            _BteZerleger = zerleger;
            _BteWandler = wandler;
            _TransferpfadErmittler = transferPfadErmittler;
            _DateiBasisOperationen = dateiBasisOperationen;
            _VerzeichnisBasisOperationen = verzeichnisBasisOperationen;
            _BteMailAnhangAusMktoAbrufer = bteMailAnhangAusMktoAbrufer;
        }

        /// <summary>
        /// The order is required: initialisation sets the import path that the mail download writes
        /// into, and the download runs before the scan, so fetched attachments are imported in the
        /// same call.
        /// </summary>
        public string Importiere(ServerParameter serverParameter)
        {
            _Initialisiere(serverParameter);
            _LadeMailAnhaengeHerunter();
            _DurchlaufeImportVerzeichnis();
            return _ErmittleMeldung();
        }

        private void _LadeMailAnhaengeHerunter()
        {
            _BteMailAnhangAusMktoAbrufer.LadeAnhaengeHerunter(_ServerParameter, _ErstelleMailAbrufParameter(), _MailAbrufFormat);
        }

        private MailAbrufParameter _ErstelleMailAbrufParameter()
        {
            // Attachments are saved directly into the import folder, which is exactly the folder
            // the scan reads next.
            return new MailAbrufParameter
            {
                AnhangVerzeichnis = _ImportPfad,
                BetreffzeileSuchText = _MailBetreffzeileSuchText,
                DateiEndung = _Dateiendung
            };
        }

        private void _Initialisiere(ServerParameter serverParameter)
        {
            _PruefeParameter(serverParameter);
            _ErmittleVerzeichnisse();
            // Resetting here keeps a failure from an earlier call out of this call's result.
            _ImportHatFehler = false;
        }

        private void _PruefeParameter(ServerParameter serverParameter)
        {
            if (serverParameter == null)
            {
                throw new ArgumentNullException("serverParameter");
            }

            if (string.IsNullOrEmpty(_Unterverzeichnis))
            {
                throw new ArgumentNullException("_Unterverzeichnis");
            }

            if (string.IsNullOrEmpty(_Dateiendung))
            {
                throw new ArgumentNullException("_Dateiendung");
            }

            if (string.IsNullOrEmpty(_MailBetreffzeileSuchText))
            {
                throw new ArgumentNullException("_MailBetreffzeileSuchText");
            }

            // Stored only after every check has passed; a failed check leaves the previous value
            // in place.
            _ServerParameter = serverParameter;
        }

        /// <summary>
        /// Each path is derived from the previous one, so this order must hold. For example,
        /// transfer path T with Unterverzeichnis "X" gives T\Import\Bte\X, then T\Import\Bte\X\Old
        /// and T\Import\Bte\X\Err.
        /// </summary>
        private void _ErmittleVerzeichnisse()
        {
            _ErmittleTransferPfad();
            _ErmittleImportPfad();
            _ErmittleOldPfad();
            _ErmittleErrPfad();
        }

        private void _ErmittleTransferPfad()
        {
            _Transferpfad = _TransferpfadErmittler.ErmittleTransferPfad(_ServerParameter);
            _VerzeichnisBasisOperationen.PruefeUndErstelleVerzeichnisse(_Transferpfad);
        }

        private void _ErmittleImportPfad()
        {
            _ImportPfad = Path.Combine(_Transferpfad, "Import", "Bte", _Unterverzeichnis);
            _VerzeichnisBasisOperationen.PruefeUndErstelleVerzeichnisse(_ImportPfad);
        }

        private void _ErmittleOldPfad()
        {
            _OldPfad = Path.Combine(_ImportPfad, "Old");
            _VerzeichnisBasisOperationen.PruefeUndErstelleVerzeichnisse(_OldPfad);
        }

        private void _ErmittleErrPfad()
        {
            _ErrPfad = Path.Combine(_ImportPfad, "Err");
            _VerzeichnisBasisOperationen.PruefeUndErstelleVerzeichnisse(_ErrPfad);
        }

        private void _DurchlaufeImportVerzeichnis()
        {
            // Files are filtered by _Dateiendung; an empty list only logs a hint and leaves the
            // error flag false.
            var importPfadDateien = _VerzeichnisBasisOperationen.ErstelleDateiListeAusDemTopVerzeichnisFuer(_ImportPfad, _Dateiendung);

            if (!importPfadDateien.Any())
            {
                LogSchreiber.SchreibeLogEintrag(LogLevel.Hinweis, "Es sind keine Dateien zur Verarbeitung vorhanden.", _ServerParameter.UserId, "IPOS");
                return;
            }

            foreach (var datei in importPfadDateien)
            {
                _ImportiereDatei(datei);
            }
        }

        /// <summary>
        /// Exceptions from splitting, converting or the move to Old are caught here, so the loop
        /// goes on with the next file; an exception while moving to Err is not caught.
        /// </summary>
        private void _ImportiereDatei(FileSystemInfo datei)
        {
            try
            {
                var wandlerFehler = new FehlerObjekt();
                var zerlegteBte = _BteZerleger.Zerlege(datei.FullName);

                // Either a null result or any error recorded by the splitter counts as a failure;
                // a heading naming the file is put before the splitter's errors.
                if ((zerlegteBte == null) || _BteZerleger.Fehler.HatFehler())
                {
                    _ImportHatFehler = true;
                    wandlerFehler.Add(string.Format("Fehler beim Zerlegen der Datei '{0}'.", datei.Name));
                    wandlerFehler.AddRange(_BteZerleger.Fehler);
                    LogSchreiber.SchreibeLogEintrag(LogLevel.Fehler, wandlerFehler.ToString(), _ServerParameter.UserId, "IPOS");
                    _VerschiebeDatei(datei.FullName, _ErrPfad);
                    return;
                }

                // Replaces the local error object with the one the converter returns.
                wandlerFehler = _BteWandler.Wandle(_ServerParameter, zerlegteBte, datei.Name);

                if (wandlerFehler.HatFehler())
                {
                    _ImportHatFehler = true;
                    wandlerFehler.Add(string.Format("Fehler beim Wandeln der Datei '{0}'. {1}", datei.Name, wandlerFehler));
                    LogSchreiber.SchreibeLogEintrag(LogLevel.Fehler, wandlerFehler.ToString(), _ServerParameter.UserId, "IPOS");
                    _VerschiebeDatei(datei.FullName, _ErrPfad);
                    return;
                }

                // Reached only when both splitting and conversion reported no errors.
                _VerschiebeDatei(datei.FullName, _OldPfad);
            }
            catch (Exception ex)
            {
                // Any exception marks the run as failed and sends the file to Err.
                _ImportHatFehler = true;
                LogSchreiber.SchreibeException(ex, _ServerParameter.UserId, "IPOS");
                _VerschiebeDatei(datei.FullName, _ErrPfad);
            }
        }

        private void _VerschiebeDatei(string aktuellerDateiname, string neuerPfad)
        {
            var dateiname = Path.GetFileName(aktuellerDateiname);
            // The file keeps its original name inside the target folder.
            var zielDatei = Path.Combine(neuerPfad, dateiname ?? string.Empty);
            _DateiBasisOperationen.DateiVerschieben(aktuellerDateiname, zielDatei);
        }

        private string _ErmittleMeldung()
        {
            // Only a flag is returned; the details are written to the log.
            return _ImportHatFehler
                ? "Fehler"
                : string.Empty;
        }
    }
}
