/*
 * Supplies the duplicate check for despatch-advice imports. A file counts as already processed
 * when the header table holds any record whose stored file name equals the current file name
 * without its directory. The base class runs this check before it imports anything.
 */
using System.Collections.Generic;
using System.IO;
using GlobaleDefinitionen;
using Edi = ElvoNex.GlobaleDefinitionen.Edi;

namespace ElvoNex.Implementationen.Edifact.Import.DesAdv
{
    public class DesAdvImportierer : ImportiererBasis
    {
        private readonly IDadkService _DadkService;

        #region Konstruktoren

        public DesAdvImportierer(Edi.IEdifactDateiImportierer importierer, IDadkService desAdvService)
            : base(importierer)
        {
            _DadkService = desAdvService;
        }

        public DesAdvImportierer()
        {
            _DadkService = new DadkImplementation();
        }

        #endregion

        /// <summary>
        /// Reads every header record that matches the file-name filter; a single hit is enough to
        /// skip the file.
        /// </summary>
        protected override bool _WurdeDieDateiBereitsVerarbeitet()
        {
            var dadkListe = _DadkService.HoleAlleFuerFilter(_ServerParameter, _ErzeugeDateinamenFilter());
            return _DerDateinameWurdeInDerTabelleGefunden(dadkListe);
        }

        private IList<Filterkriterium> _ErzeugeDateinamenFilter()
        {
            return new List<Filterkriterium>
            {
                _ErstelleFilterkriteriumFuer(Operator.Gleich, "dadk_dateiname", Path.GetFileName(_Dateiname))
            };
        }

        /// <summary>
        /// Filtertyp is always Gleich whatever op is passed; op only sets the Operator.
        /// </summary>
        private Filterkriterium _ErstelleFilterkriteriumFuer(string op, string feldname, object wert)
        {
            return new Filterkriterium
            {
                Filtertyp = Filtertyp.Gleich,
                Operator = op,
                Tabellenfeld = feldname,
                Wert = wert
            };
        }
    }
}
