/*
 * Import step for INVOIC files that treats a file as already processed when an Ivod header with
 * the same file name exists.
 */
using System.Collections.Generic;
using System.IO;
using ElvoNex.GlobaleDefinitionen.Edi;
using GlobaleDefinitionen;
using Implementationen;

namespace ElvoNex.Implementationen.Edifact.Import.Invoic
{
    public class InvoicImportierer : ImportiererBasis
    {
        private readonly IIvodService _IvodService;

        public InvoicImportierer() : this(new InvoicDateiImportierer(), new IvodImplementation()) { }

        public InvoicImportierer(IEdifactDateiImportierer importierer, IIvodService ivodService) : base(importierer)
        {
            _IvodService = ivodService;
        }

        protected override bool _WurdeDieDateiBereitsVerarbeitet()
        {
            var filter = new List<Filterkriterium>
            {
                Filterkriterium.FilterkriteriumFuer(Filtertyp.FELD, Operator.Gleich, "ivod_dateiname", Path.GetFileName(_Dateiname))
            };
            return _DerDateinameWurdeInDerTabelleGefunden(_IvodService.HoleAlleFuerFilter(_ServerParameter, filter));
        }
    }
}
