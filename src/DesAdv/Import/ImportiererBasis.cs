/*
 * Runs the common import flow. Importiere checks the server parameters and the file name, stores
 * them in protected fields, then asks the subclass whether the file was already processed. It
 * either logs that and stops, or logs the start and passes the file to the EDIFACT file importer.
 * Subclasses read _ServerParameter and _Dateiname inside their check, which is why they are stored
 * first.
 */
using System;
using System.Collections;
using GlobaleDefinitionen;
using Edi = ElvoNex.GlobaleDefinitionen.Edi;

namespace ElvoNex.Implementationen.Edifact.Import
{
    public abstract class ImportiererBasis : Edi.IImportierer
    {
        private readonly Edi.IEdifactDateiImportierer _Importierer;
        protected ServerParameter _ServerParameter;
        protected string _Dateiname;

        protected abstract bool _WurdeDieDateiBereitsVerarbeitet();

        #region Konstruktoren

        /// <summary>
        /// With no argument, the class falls back to a new EdifactDateiImportierer.
        /// </summary>
        protected ImportiererBasis()
            : this(new EdifactDateiImportierer())
        {
        }

        protected ImportiererBasis(Edi.IEdifactDateiImportierer importierer)
        {
            _Importierer = importierer;
        }

        #endregion

        public void Importiere([JetBrains.Annotations.NotNull] ServerParameter parameter, [JetBrains.Annotations.NotNull] string dateiname)
        {
            _PruefeUndSpeichereParameter(parameter, dateiname);

            if (_WurdeDieDateiBereitsVerarbeitet())
            {
                LogSchreiber.SchreibeLogEintrag(LogLevel.Info, "Datei wurde bereits eingelesen: " + dateiname, parameter.UserId, "IPOS", null);
                return;
            }

            LogSchreiber.SchreibeLogEintrag(LogLevel.Info, "Datei wird eingelesen: " + dateiname, parameter.UserId, "IPOS", null);
            _ImportiereDieAktuelleDatei();
        }

        private void _ImportiereDieAktuelleDatei()
        {
            _Importierer.Importiere(_ServerParameter, _Dateiname);
        }

        /// <summary>
        /// True only for a non-null collection with at least one element; null counts as not found.
        /// </summary>
        protected bool _DerDateinameWurdeInDerTabelleGefunden([JetBrains.Annotations.CanBeNull] ICollection liste)
        {
            return liste != null && liste.Count > 0;
        }

        /// <summary>
        /// Throws on a null argument before either field is changed, so a failed call leaves the
        /// previous values in place.
        /// </summary>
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
    }
}
