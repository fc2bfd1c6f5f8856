/*
 * Handles order response heads (Ordk) through the mapper. It saves them, reads status summaries
 * and lists open heads, while any older open head that has been superseded by a later one is
 * marked as skipped. Two heads are treated as belonging together when their customer and supplier
 * GLN and both order numbers match, comparing only the fields that are non-empty on the head being
 * checked. The same matching decides whether a head is a change to one that was already imported
 * successfully.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ElvoNex.Datenzugriff;
using ElvoNex.Implementationen.Edifact.Import;
using Implementationen;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Extensions;

namespace ElvoNex.Implementationen.Edifact
{
	public class OrdkImplementation : ImplementationenBasis<Ordk, IOrdkMapper>, IOrdkService, INachrichtenImportImplementation<Ordk>
	{
		/// <summary>
		/// Set by ErmittleAlleOffenenOrdk and used by _EsExistiertBereitsEinNeuererAuftrag and
		/// _AktualisiereStatus, so those helpers depend on that call having run first.
		/// </summary>
		private ServerParameter _ServerParameter;

		public OrdkImplementation() : base( DatenMapperFabrik.Erzeuge<IOrdkMapper>() ) { }

		public OrdkImplementation( IOrdkMapper mapper ) : base( mapper ) { }

		public OrdkImplementation( IOrdkMapper mapper, IDbSessionFactory sessionFactory ) : base( mapper, sessionFactory ) { }

		public FehlerObjekt SpeichereInBestehenderTransaktion( ServerParameter parameter, Ordk element, IDbZugriff dbZugriff )
		{
			InitialisiereImplementation( dbZugriff );
			return Speichere( parameter, element );
		}

		public Dictionary<byte, int> ErmittleOrdRspStatus( ServerParameter serverParameter, IList<Filterkriterium> filterkriterien, string orderByStatement )
		{
			return Mapper.ErmittleOrdRspStatus( serverParameter, filterkriterien, orderByStatement );
		}

		public System.Collections.ObjectModel.ObservableCollection<Ordk> ErmittelErsteOrdRsp( ServerParameter serverParameter, IList<Filterkriterium> filterkriterien )
		{
			return Mapper.ErmittelErsteOrdRsp( serverParameter, filterkriterien );
		}

		public IList<Ordk> ErmittleAlleOffenenOrdk( ServerParameter serverParameter )
		{
			_ServerParameter = serverParameter;
			IList<Filterkriterium> filter = new List<Filterkriterium>() {
				new Filterkriterium {Filtertyp = Filtertyp.Datenbank, Operator = Operator.SelectIn, Tabellenfeld = "ordk_status", Wert = "0,5"}
			};
			// Selects heads whose status is one of the listed values "0,5", sorted by creation
			// date and then by message id.
			List<Ordk> auftraege = Mapper.HoleAlleFuerFilter( serverParameter, filter ).OrderBy( x => x.ordk_erstelldatum ).ThenBy( y => y.ordk_nachrichtenid ).ToList();
			return _ErmittleNurAktuelleAuftraegeAus( auftraege );
		}

		/// <summary>
		/// Returns true if some other head with the same identifiers has status Erfolgreich. A null
		/// result from the mapper counts as no match.
		/// </summary>
		public bool OrdkIstAenderung( ServerParameter serverParameter, Ordk ordk )
		{
			IList<Filterkriterium> filter = _ErzeugeFilterFuerOrdkAenderung( ordk );
			var treffer = Mapper.HoleAlleFuerFilter( serverParameter, filter );
			return treffer != null && treffer.Count > 0;
		}

		private IList<Filterkriterium> _ErzeugeFilterFuerOrdkAenderung( Ordk ordk )
		{
			IList<Filterkriterium> filter = new List<Filterkriterium>();
			_ErstelleFilterFuerLieferant( ordk, filter );
			filter.Add( _ErzeugeFilterkriterium( "ordk_status", Operator.Gleich, ImportStatus.Erfolgreich ) );
			return filter;
		}

		private IList<Ordk> _ErmittleNurAktuelleAuftraegeAus( List<Ordk> auftraege )
		{
			// The loop runs over a copy so that entries can be removed from auftraege during it.
			// If heads A and B match and B was created later, A is removed and marked as skipped
			// and B remains. The later head is found by a database query that does not filter on
			// status.
			var gefilterteAuftraege = new List<Ordk>( auftraege );
			foreach( var auftrag in gefilterteAuftraege.Where( _EsExistiertBereitsEinNeuererAuftrag ) )
			{
				auftraege.Remove( auftrag );
				_AktualisiereStatus( auftrag );
			}
			return auftraege;
		}

		private void _AktualisiereStatus( Ordk ordk )
		{
			// A head whose status was Fehlgeschlagen becomes MitFehlerUebersprungen; every other
			// status becomes OhneFehlerUebersprungen. The change is saved immediately.
			ordk.ordk_status = ordk.ordk_status == (byte)ImportStatus.Fehlgeschlagen ? (byte)ImportStatus.MitFehlerUebersprungen : (byte)ImportStatus.OhneFehlerUebersprungen;
			Mapper.Speichere( _ServerParameter, ordk );
		}

		private bool _EsExistiertBereitsEinNeuererAuftrag( Ordk ordk )
		{
			IList<Filterkriterium> filter = _ErzeugeFilterFuerNeuerenAuftrag( ordk );
			var treffer = Mapper.HoleAlleFuerFilter( _ServerParameter, filter );
			return treffer != null && treffer.Count > 0;
		}

		private IList<Filterkriterium> _ErzeugeFilterFuerNeuerenAuftrag( Ordk ordk )
		{
			IList<Filterkriterium> filter = new List<Filterkriterium>();
			_ErstelleFilterFuerLieferant( ordk, filter );
			filter.Add( _ErzeugeFilterkriterium( "ordk_erstelldatum", Operator.GroesserAls, ordk.ordk_erstelldatum ) );
			return filter;
		}

		private void _ErstelleFilterFuerLieferant( Ordk ordk, IList<Filterkriterium> filter )
		{
			// Excludes the head itself by its key. Empty identifier fields add no condition, so a
			// head with all four empty matches every other head.
			filter.Add( _ErzeugeFilterkriterium( "ordk_key_ordk", Operator.Ungleich, ordk.ordk_key_ordk ) );
			if( !string.IsNullOrEmpty( ordk.ordk_gln_kunde ) )
			{
				filter.Add( _ErzeugeFilterkriterium( "ordk_gln_kunde", Operator.Gleich, ordk.ordk_gln_kunde ) );
			}
			if( !string.IsNullOrEmpty( ordk.ordk_gln_lieferant ) )
			{
				filter.Add( _ErzeugeFilterkriterium( "ordk_gln_lieferant", Operator.Gleich, ordk.ordk_gln_lieferant ) );
			}
			if( !string.IsNullOrEmpty( ordk.ordk_auftragsnummer_haendler ) )
			{
				filter.Add( _ErzeugeFilterkriterium( "ordk_auftragsnummer_haendler", Operator.Gleich, ordk.ordk_auftragsnummer_haendler ) );
			}
			if( !string.IsNullOrEmpty( ordk.ordk_auftragsnummer_lieferant ) )
			{
				filter.Add( _ErzeugeFilterkriterium( "ordk_auftragsnummer_lieferant", Operator.Gleich, ordk.ordk_auftragsnummer_lieferant ) );
			}
		}

		private Filterkriterium _ErzeugeFilterkriterium( string tabellenfeld, string op, object wert )
		{
			return new Filterkriterium {Filtertyp = Filtertyp.Datenbank, Operator = op, Tabellenfeld = tabellenfeld, Wert = wert};
		}
	}
}
