/*
 * Imports every file matching a pattern from a folder named Ordner inside each subdirectory of
 * TransferPfad. Importiere resets the per-run state, checks the server parameters, gets an
 * IImportierer for the task from EdifactFabrik, hooks _ImportiereDatei to the walker's
 * MeldeAktuelleDatei event and then walks each folder. Files reach the importer only through that
 * event; each one is counted on success, and errors from single files or from the whole run are
 * logged and collected in the returned FehlerObjekt.
 */
using System;
using ElvoNex.GlobaleDefinitionen.Edi;
using GlobaleDefinitionen;
using Implementationen;
using GlobaleDefinitionen.Fabriken;
using EdifactFabrik = ElvoNex.Implementationen.Edifact.EdifactFabrik;

namespace Implementationen.EDI.Edifact
{
    public class VerzeichnisImportierer : ElvoNex.Implementationen.Edifact.Import.IVerzeichnisImportierer
    {
        private ServerParameter _ServerParameter;
        private FehlerObjekt _FehlerObjekt;
        private IImportierer _Importierer;
        private readonly IVerzeichnisBearbeiter _VerzeichnisBearbeiter;
        private readonly IVerzeichnisBasisOperationen _VerzeichnisBasisOperationen;
        /// <summary>
        /// Counts files imported without an exception in the latest run; ErmittleMeldungsText reads
        /// it.
        /// </summary>
        protected int _Dateianzahl;

        /// <summary>
        /// Read during Importiere: TransferPfad is the root whose subdirectories are listed, and
        /// Ordner is the name combined onto each of them.
        /// </summary>
        public string Ordner { get; set; }
        public string TransferPfad { get; set; }

        public VerzeichnisImportierer() : 
            this(new VerzeichnisBearbeiter(), BasisFabrik.Invoke().Erzeuge<IVerzeichnisBasisOperationen>())
        {
        }

        public VerzeichnisImportierer(IVerzeichnisBearbeiter verzeichnisBearbeiter,
            IVerzeichnisBasisOperationen verzeichnisBasisOperationen)
        { 
            _VerzeichnisBearbeiter = verzeichnisBearbeiter;
            _VerzeichnisBasisOperationen = verzeichnisBasisOperationen;
        }
        
        public FehlerObjekt Importiere(ServerParameter serverParameter, string dateiMuster, Tasks task)
        {
            _InitialisiereWerte(task);
            // Runs before the try block, so a null serverParameter throws ArgumentNullException to
            // the caller instead of landing in FehlerObjekt; it also sets _ServerParameter, whose
            // UserId the catch blocks need.
            _PruefeServerParameter(serverParameter);
            IFabrik fabrik = EdifactFabrik.Invoke();

            _Importierer = fabrik.Erzeuge<IImportierer>(task);

            try
            {
                _SorgeDafuerDassWirFuerJedeDateiInformiertWerden();
                _ImportiereAlleDateien(dateiMuster);
            }
            catch (Exception ex)
            {
                ElvoNex.LogSchreiber.SchreibeException(ex, _ServerParameter.UserId);
                _FehlerObjekt.Add(ex.Message);               
            }
            finally
            {
                // Unsubscribing in finally keeps repeated runs on the same instance from stacking
                // handlers and importing each file more than once.
                _VerzeichnisBearbeiter.MeldeAktuelleDatei -= _ImportiereDatei;
            }

            return _FehlerObjekt;
        }

        public string ErmittleMeldungsText()
        {
            string meldungsText;
            switch (_Dateianzahl)
            {
                // Example: two files succeed and one fails, so _Dateianzahl is 2 and the
                // nDateienVerarbeitet text is formatted with 2.
                case 0:
                    meldungsText = ElvoNex.Resourcen.StaticsResourcen.Resourcen["KeineDateienVerarbeitet"];
                    break;
                case 1:
                    meldungsText = ElvoNex.Resourcen.StaticsResourcen.Resourcen["EineDateiVerarbeitet"];
                    break;
                default:
                    meldungsText = string.Format(ElvoNex.Resourcen.StaticsResourcen.Resourcen["nDateienVerarbeitet"], _Dateianzahl);
                    break;
            }

            return meldungsText;
        }

        private void _InitialisiereWerte(Tasks task)
        {           
            _FehlerObjekt = new FehlerObjekt();            
            _Dateianzahl = 0;
        }
        
        private void _PruefeServerParameter(ServerParameter serverParameter)
        {
            if (serverParameter == null)
            {
                throw new ArgumentNullException("serverParameter");
            }

            _ServerParameter = serverParameter;
        }

        private void _SorgeDafuerDassWirFuerJedeDateiInformiertWerden()
        {
            _VerzeichnisBearbeiter.MeldeAktuelleDatei += _ImportiereDatei;
        }

        private void _ImportiereAlleDateien(string dateiMuster)
        {
            System.IO.DirectoryInfo[] listeDerUnterverzeichnisse =
                _VerzeichnisBasisOperationen.ErstelleUnterVerzeichnisListe(TransferPfad);

            foreach (System.IO.DirectoryInfo directoryInfo in listeDerUnterverzeichnisse)
            {
                _VerzeichnisBearbeiter.Durchlaufe(_VerzeichnisBasisOperationen.Combine(directoryInfo.FullName, Ordner), dateiMuster);
            }
        }

        private void _ImportiereDatei(object sender, string aktuelledatei)
        {
            try
            {
                // Failures are caught per file so the walk goes on; the count only rises when
                // Importiere returns normally.
                _Importierer.Importiere(_ServerParameter, aktuelledatei);
                _Dateianzahl++;
            }
            catch (Exception ex)
            {
                ElvoNex.LogSchreiber.SchreibeException(ex, _ServerParameter.UserId);
                _FehlerObjekt.Add(ex.Message);
            }
        }
    }
}
