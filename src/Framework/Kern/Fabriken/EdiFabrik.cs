/*
 * Singleton factory for EDI services. IEdexService, IEdemService, IAuswahlArtikelService and
 * IDesAdvAuftragsErmittler each map to a new implementation object per Erzeuge call, and the
 * parameter goes unused.
 */
using ElvoNex.Implementationen.Edifact.Import.DesAdv;
using Implementationen;

namespace GlobaleDefinitionen.Fabriken
{
    public class EdiFabrik : FabrikBasis
    {
        private static readonly EdiFabrik _Instanz = new EdiFabrik();

        public static IFabrik Invoke()
        {
            return _Instanz;
        }

        private EdiFabrik()
        {
            _Registriere<IEdexService>(parameter => new EdexImplementation());
            _Registriere<IEdemService>(parameter => new EdemImplementation());
            _Registriere<IAuswahlArtikelService>(parameter => new AuswahlArtikelImplementation());
            _Registriere<IDesAdvAuftragsErmittler>(parameter => new DesAdvAuftragsErmittler());
        }
    }
}
