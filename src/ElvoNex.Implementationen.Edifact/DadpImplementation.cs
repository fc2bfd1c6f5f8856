/*
 * Service for DESADV position records (Dadp). Most operations are thin wrappers over the mapper,
 * and the status and list saves always return a FehlerObjekt, never null. A position for one
 * article size is found by an equality filter on header key, article group key, aaus key and
 * position reference. The WCF impersonation attribute lets the service run under the client's
 * identity when the client allows it.
 */
using ElvoNex.Datenzugriff;
using ElvoNex.Implementationen.Edifact.Import;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Extensions;
using Implementationen;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace ElvoNex.Implementationen.Edifact
{
    public class DadpImplementation : ImplementationenBasis<Dadp, IDadpMapper>, IDadpService, INachrichtenImportImplementation<Dadp>
    {
        public DadpImplementation() : base(DatenMapperFabrik.Erzeuge<IDadpMapper>())
        { }

        public DadpImplementation(IDadpMapper mapper) : base(mapper)
        { }

        public DadpImplementation(IDadpMapper mapper, IDbSessionFactory sessionFactory) : base(mapper, sessionFactory)
        { }

        [System.ServiceModel.OperationBehaviorAttribute(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
        public ObservableCollection<Dadp> HoleAlleFuerFilterMitArtikeldaten(ServerParameter serverParameter, List<Filterkriterium> filterkriterien)
        {
            // With no filter criteria this falls back to HoleAlle, not the article-data query, so
            // the results are loaded by that other mapper call.
            if (!filterkriterien.HatElemente())
            {
                return Mapper.HoleAlle(serverParameter);
            }

            return Mapper.HoleAlleFuerFilterMitArtikeldaten(serverParameter, filterkriterien);
        }

        [System.ServiceModel.OperationBehaviorAttribute(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
        public Dadp HoleDesAdvPositionFuerArtikelgroesse(ServerParameter serverParameter, int keyDadk, int keyAgru, byte keyAaus, byte posRef)
        {
            // All four key values must match. Extra matches are ignored, and only the first one in
            // mapper order is returned.
            IList<Filterkriterium> filter = _ErstelleFilterFuer(keyDadk, keyAgru, keyAaus, posRef);
            var daten = Mapper.HoleAlleFuerFilter(serverParameter, filter);
            // An empty result gives null instead of an exception. The caller must handle null.
            if (daten.HatElemente())
            {
                return daten.FirstOrDefault();
            }

            return null;
        }

        private IList<Filterkriterium> _ErstelleFilterFuer(int keyDadk, int keyAgru, byte keyAaus, byte posRef)
        {
            return new List<Filterkriterium>
                       {
                            Filterkriterium.FilterkriteriumFuer<Dadp>(Filtertyp.Normal, Operator.Gleich, d => d.dadp_key_dadk, keyDadk),
                            Filterkriterium.FilterkriteriumFuer<Dadp>(Filtertyp.Normal, Operator.Gleich, d => d.dadp_key_agru, keyAgru),
                            Filterkriterium.FilterkriteriumFuer<Dadp>(Filtertyp.Normal, Operator.Gleich, d => d.dadp_key_aaus, keyAaus),
                            Filterkriterium.FilterkriteriumFuer<Dadp>(Filtertyp.Normal, Operator.Gleich, d => d.dadp_pos_ref, posRef)                            
                       };
        }

        [System.ServiceModel.OperationBehaviorAttribute(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
        public FehlerObjekt SetzeStatus(ServerParameter serverParameter, Dadp dadp)
        {
            Mapper.SetzeStatus(serverParameter, dadp);
            // Returns the mapper's collected errors after the call. If there are none, an empty
            // FehlerObjekt is returned so callers can check it without a null test.
            return Mapper.AktuelleFehlermeldungen ?? new FehlerObjekt();
        }

        [System.ServiceModel.OperationBehaviorAttribute(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
        public FehlerObjekt SetzeStatusFuerAlle(ServerParameter serverParameter, Dadk dadk)
        {
            Mapper.SetzeStatusFuerAlle(serverParameter, dadk);
            return Mapper.AktuelleFehlermeldungen ?? new FehlerObjekt();
        }

        public FehlerObjekt SpeichereInBestehenderTransaktion(ServerParameter parameter, Dadp element, IDbZugriff dbZugriff)
        {
            // The caller's database access is set up before Speichere, like the header service.
            InitialisiereImplementation(dbZugriff);
            return Speichere(parameter, element);
        }

        [System.ServiceModel.OperationBehaviorAttribute(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
        public override FehlerObjekt SpeichereListe(ServerParameter parameter, IList<Dadp> elemente)
        {
            // The list is handed to the mapper in one call instead of going through the base
            // implementation. Errors come back the same way as from SetzeStatus.
            Mapper.SpeichereListe(parameter, elemente);
            return Mapper.AktuelleFehlermeldungen ?? new FehlerObjekt();
        }

        [System.ServiceModel.OperationBehaviorAttribute(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
        public IList<Dadp> HoleAuftragsnummerFuerDesAdv(ServerParameter serverParameter, int keyDadk)
        {
            // The mapper works on all positions of one header, selected by keyDadk.
            return Mapper.HoleAuftragsnummernFuerDesAdv(serverParameter, keyDadk);
        }
    }
}
