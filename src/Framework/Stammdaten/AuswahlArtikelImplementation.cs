/*
 * Passes article search and article takeover on to its mapper. For the search it turns the search
 * parameters into filter criteria and returns the rows together with the mapper's current error
 * messages.
 */
using System.Collections.Generic;
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;

namespace Implementationen
{
    public class AuswahlArtikelImplementation : IAuswahlArtikelService
    {
        /// <summary>
        /// BestNr carries this prefix in front of the EAN. For example, "EAN4012345678901" filters
        /// aean_ean13 on "4012345678901".
        /// </summary>
        private const string _PraefixEan = "EAN";
        private readonly IAuswahlArtikelMapper _Mapper;

        public AuswahlArtikelImplementation() : this(new AuswahlArtikelMapper())
        {
        }

        public AuswahlArtikelImplementation(IAuswahlArtikelMapper mapper)
        {
            _Mapper = mapper;
        }

        public AuswahlArtikelListeAntwortNachricht GetArtikelAuswahlNachFilterUndSortierung(ServerParameter serverParameter, ArtikelListenSuchParameter parameter, string sortierung)
        {
            var filterkriterien = new List<Filterkriterium>
            {
                Filterkriterium.FilterkriteriumFuer(Filtertyp.Normal, Operator.Gleich, "aean_ean13", parameter.BestNr.Substring(_PraefixEan.Length)),
                Filterkriterium.FilterkriteriumFuer(Filtertyp.Normal, Operator.Gleich, "lief_ilnummer", parameter.LiefHerstGln)
            };
            var artikel = _Mapper.HoleAlleFuerFilterUndSortierung(serverParameter, filterkriterien, sortierung);
            // The errors are read from the mapper right after the query and returned together with
            // the rows.
            return new AuswahlArtikelListeAntwortNachricht { Inhalt = artikel, Fehler = _Mapper.AktuelleFehlermeldungen };
        }

        public FehlerObjekt UebernehmeArtikel(ServerParameter serverParameter, AuswahlArtikel artikel)
        {
            return _Mapper.UebernehmeArtikel(serverParameter, artikel);
        }
    }
}
