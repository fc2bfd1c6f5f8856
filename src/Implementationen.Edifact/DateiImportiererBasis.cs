/*
 * Abstract base for importing one named file. Importiere checks and stores the parameters, runs
 * the subclass's import step, then moves the file into an "Old" folder beside it with its
 * extension replaced by ".OLD". Subclasses implement _ImportiereDieAktuelleDatei using the stored
 * fields and must set _Dateiendung, which the rename reads. If the import step throws, the move
 * does not happen and the file stays where it is.
 */
using System;
using System.IO;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Fabriken;
using Implementationen;

namespace ElvoNex.Implementationen.Edifact.Import
{
    public abstract class DateiImportiererBasis
    {
        protected ServerParameter _ServerParameter;
        protected IDateiBasisOperationen _DateiBasisOperationen;
        protected IVerzeichnisBasisOperationen _VerzeichnisBasisOperationen;
        protected string _Dateiname;
        protected string _Dateiendung;

        /// <summary>
        /// Gets its collaborators from the factories; the other constructor accepts them directly.
        /// </summary>
        protected DateiImportiererBasis()
            : this(
                ObjektFabrik.Erzeuge<IDateiBasisOperationen>(),
                BasisFabrik.Invoke().Erzeuge<IVerzeichnisBasisOperationen>())
        {
        }

        protected DateiImportiererBasis(IDateiBasisOperationen dateiBasisOperationen,
            IVerzeichnisBasisOperationen verzeichnisBasisOperationen)
        {
            _DateiBasisOperationen = dateiBasisOperationen;
            _VerzeichnisBasisOperationen = verzeichnisBasisOperationen;
        }

        public void Importiere(ServerParameter parameter, string dateiname)
        {
            _PruefeUndSpeichereParameter(parameter, dateiname);
            _ImportiereDieAktuelleDatei();
            // Runs only if the import step returned without an exception.
            _VerschiebeDieDatei();
        }

        private void _PruefeUndSpeichereParameter(ServerParameter serverParameter, string dateiname)
        {
            if (serverParameter == null)
            {
                throw new ArgumentNullException("serverParameter");
            }

            if (dateiname == null)
            {
                throw new ArgumentNullException("dateiname");
            }

            _ServerParameter = serverParameter;
            _Dateiname = dateiname;
        }

        /// <summary>
        /// Called after the parameters are stored, so _ServerParameter and _Dateiname are already
        /// set.
        /// </summary>
        protected abstract void _ImportiereDieAktuelleDatei();

        private void _VerschiebeDieDatei()
        {
            var aktuellerDateiname = _Dateiname;
            var neuerDateiname = _ErmittlePfadUndNamenDerZielDatei();
            _ErstelleZielVerzeichnis(neuerDateiname);
            _DateiBasisOperationen.DateiVerschieben(aktuellerDateiname, neuerDateiname);
        }

        private string _ErmittlePfadUndNamenDerZielDatei()
        {
            var datei = new FileInfo(_Dateiname);
            var zielPfad = _VerzeichnisBasisOperationen.Combine(datei.DirectoryName, "Old");
            // Both the name and the extension are uppercased before Replace, so matching ignores
            // case and the result is uppercase. For example, "c:\in\abc.edi" with ".edi" becomes
            // "c:\in\Old\ABC.OLD". Every occurrence of the extension is replaced, and a name
            // without it is only uppercased.
            return _VerzeichnisBasisOperationen.Combine(zielPfad,
                datei.Name.ToUpper().Replace(_Dateiendung.ToUpper(), ".OLD"));
        }

        private void _ErstelleZielVerzeichnis(string zielDatei)
        {
            // Creates the target's parent folder so the move has a destination.
            var verzeichnis = new FileInfo(zielDatei).DirectoryName;
            _VerzeichnisBasisOperationen.ErstelleVerzeichnis(verzeichnis);
        }
    }
}
