/*
 * Handles order response positions (Ordp) through the mapper. It provides filtered reads that
 * include article data, status updates for one position, a list of positions or all positions of a
 * head, and saving inside a database access supplied by the caller. Each status method returns the
 * mapper's current error messages, or an empty FehlerObjekt if there are none.
 */
using System.Collections.Generic;
using System.ServiceModel;
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Extensions;

namespace ElvoNex.Implementationen.Edifact
{
	public class OrdpImplementation : ImplementationenBasis<Ordp, IOrdpMapper>, IOrdpService, Import.INachrichtenImportImplementation<Ordp>
	{
		public OrdpImplementation() : base( DatenMapperFabrik.Erzeuge<IOrdpMapper>() ) { }

		public OrdpImplementation( IOrdpMapper mapper ) : base( mapper ) { }

		public OrdpImplementation( IOrdpMapper mapper, IDbSessionFactory sessionFactory ) : base( mapper, sessionFactory ) { }

		[OperationBehavior( Impersonation = ImpersonationOption.Allowed )]
		public System.Collections.ObjectModel.ObservableCollection<Ordp> HoleAlleFuerFilterMitArtikeldaten( ServerParameter serverParameter,
		                                                                                                     IList<Filterkriterium> filterkriterien )
		{
			// With no filter criteria, every position is returned through HoleAlle, which is not
			// the article-data query.
			if( !filterkriterien.HatElemente() )
			{
				return Mapper.HoleAlle( serverParameter );
			}
			return Mapper.HoleAlleFuerFilterMitArtikeldaten( serverParameter, filterkriterien );
		}

		[OperationBehavior( Impersonation = ImpersonationOption.Allowed )]
		public FehlerObjekt SetzeStatus( ServerParameter serverParameter, Ordp ordp )
		{
			Mapper.SetzeStatus( serverParameter, ordp );
			// Status changes report errors through the mapper's AktuelleFehlermeldungen and not
			// through a return value.
			return Mapper.AktuelleFehlermeldungen ?? new FehlerObjekt();
		}

		[OperationBehavior( Impersonation = ImpersonationOption.Allowed )]
		public FehlerObjekt SetzeStatusFuerListe( ServerParameter serverParameter, int keyOrdk, IList<int> listeKeyOrdp, byte neuerStatus )
		{
			Mapper.SetzeStatusFuerListe( serverParameter, keyOrdk, listeKeyOrdp, neuerStatus );
			return Mapper.AktuelleFehlermeldungen ?? new FehlerObjekt();
		}

		[OperationBehavior( Impersonation = ImpersonationOption.Allowed )]
		public FehlerObjekt SetzeStatusFuerAlle( ServerParameter serverParameter, Ordk ordk )
		{
			Mapper.SetzeStatusFuerAlle( serverParameter, ordk );
			return Mapper.AktuelleFehlermeldungen ?? new FehlerObjekt();
		}

		/// <summary>
		/// Binds this instance to the given database access before saving, so the save uses that
		/// access, just as OrdRspImplementation does with its _DbZugriff.
		/// </summary>
		public FehlerObjekt SpeichereInBestehenderTransaktion( ServerParameter parameter, Ordp element, IDbZugriff dbZugriff )
		{
			InitialisiereImplementation( dbZugriff );
			return Speichere( parameter, element );
		}

	}
}
