/*
 * Reads and updates DESADV header records (Dadk) through the mapper supplied by the base class or
 * by the factory. ErmittleAlleOffenenDadk loads headers whose status is 0 or 5, sorted oldest
 * first, and keeps its ServerParameter in _ServerParameter. The private helpers need that stored
 * parameter: one checks whether a matching header with a later creation date exists, and another
 * rewrites a header's status and saves it. Because of this, ErmittleAlleOffenenDadk must run
 * before either helper.
 */
using ElvoNex.Datenzugriff;
using ElvoNex.Implementationen.Edifact.Import;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Extensions;
using Implementationen;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElvoNex.Implementationen.Edifact
{
    public class DadkImplementation : ImplementationenBasis<Dadk, IDadkMapper>, IDadkService, INachrichtenImportImplementation<Dadk>
    {
        /// <summary>
        /// Set only by ErmittleAlleOffenenDadk. It is null until that call, and the private helpers
        /// pass it to the mapper.
        /// </summary>
        private ServerParameter _ServerParameter;

        public DadkImplementation() : base(DatenMapperFabrik.Erzeuge<IDadkMapper>())
        { }

        public DadkImplementation(IDadkMapper mapper) : base(mapper)
        { }

        public DadkImplementation(IDadkMapper mapper, IDbSessionFactory sessionFactory) : base(mapper, sessionFactory)
        { }

        public FehlerObjekt SpeichereInBestehenderTransaktion(ServerParameter parameter, Dadk element, IDbZugriff dbZugriff)
        {
            // The caller's dbZugriff is passed to InitialisiereImplementation before Speichere
            // runs.
            InitialisiereImplementation(dbZugriff);
            return Speichere(parameter, element);
        }

        public IList<Dadk> ErmittleAlleOffenenDadk(ServerParameter serverParameter)
        {
            _ServerParameter = serverParameter;

            IList<Filterkriterium> filterkriterien = new List<Filterkriterium>();
            // SelectIn receives a comma-separated list, so this matches dadk_status equal to 0 or
            // 5.
            filterkriterien.Add(new Filterkriterium { Filtertyp = Filtertyp.Normal, Operator = Operator.SelectIn, Tabellenfeld = "dadk_status", Wert = "0,5" });

            // Headers with the same creation date are ordered by message id, which keeps the
            // result order stable.
            return Mapper.HoleAlleFuerFilter(serverParameter, filterkriterien).OrderBy(x => x.dadk_erstelldatum).ThenBy(y => y.dadk_nachrichtenid).ToList();
        }

        public Dictionary<byte, int> ErmittleDesAdvStatus(ServerParameter serverParameter, List<Filterkriterium> filterkriterien, String orderByDadkStatus)
        {
            return Mapper.ErmittleDesAdvStatus(serverParameter, filterkriterien, orderByDadkStatus);
        }

        private bool _EsExistiertBereitsEinNeuererAuftrag(Dadk dadk)
        {
            IList<Filterkriterium> filterkriterien = _ErzeugeFilterFuerNeuerenAuftrag(dadk);
            var daten = Mapper.HoleAlleFuerFilter(_ServerParameter, filterkriterien);
            // A null result from the mapper counts as no later header.
            return daten != null && daten.Count > 0;
        }

        private IList<Filterkriterium> _ErzeugeFilterFuerNeuerenAuftrag(Dadk dadk)
        {
            IList<Filterkriterium> filterkriterien = new List<Filterkriterium>();
            // Leaves the header itself out of the match.
            filterkriterien.Add(_ErzeugeFilterkriterium("dadk_key_dadk", Operator.Ungleich, dadk.dadk_key_dadk));
            // Each identifier joins the filter only when it is non-empty. A header with only a
            // buyer GLN and an order number, say, is matched on those two fields plus the creation
            // date. A header with none of these fields set matches any other header created later.
            if (!string.IsNullOrEmpty(dadk.dadk_gln_kaeufer))
            {
                filterkriterien.Add(_ErzeugeFilterkriterium("dadk_gln_kaeufer", Operator.Gleich, dadk.dadk_gln_kaeufer));
            }

            if (!string.IsNullOrEmpty(dadk.dadk_gln_lieferant))
            {
                filterkriterien.Add(_ErzeugeFilterkriterium("dadk_gln_lieferant", Operator.Gleich, dadk.dadk_gln_lieferant));
            }

            if (!string.IsNullOrEmpty(dadk.dadk_auftragsnummer_kunde))
            {
                filterkriterien.Add(_ErzeugeFilterkriterium("dadk_auftragsnummer_kunde", Operator.Gleich, dadk.dadk_auftragsnummer_kunde));
            }

            if (!string.IsNullOrEmpty(dadk.dadk_auftragsnummer_lieferant))
            {
                filterkriterien.Add(_ErzeugeFilterkriterium("dadk_auftragsnummer_lieferant", Operator.Gleich, dadk.dadk_auftragsnummer_lieferant));
            }

            if (!string.IsNullOrEmpty(dadk.dadk_lieferscheinnummer))
            {
                filterkriterien.Add(_ErzeugeFilterkriterium("dadk_lieferscheinnummer", Operator.Gleich, dadk.dadk_lieferscheinnummer));
            }

            // Only headers created strictly after this one count as newer.
            filterkriterien.Add(_ErzeugeFilterkriterium("dadk_erstelldatum", Operator.GroesserAls, dadk.dadk_erstelldatum));

            return filterkriterien;
        }

        private void _AktualisiereStatus(Dadk dadk)
        {
            // A Fehlgeschlagen header becomes MitFehlerUebersprungen. Every other status becomes
            // OhneFehlerUebersprungen. The record is then saved at once through the mapper.
            dadk.dadk_status = dadk.dadk_status == (byte)ImportStatus.Fehlgeschlagen ? (byte)ImportStatus.MitFehlerUebersprungen : (byte)ImportStatus.OhneFehlerUebersprungen;
            Mapper.Speichere(_ServerParameter, dadk);
        }

        private Filterkriterium _ErzeugeFilterkriterium(string tabellenfeld, string op, object wert)
        {
            return new Filterkriterium { Filtertyp = Filtertyp.Normal, Operator = op, Tabellenfeld = tabellenfeld, Wert = wert };
        }
    }
}
