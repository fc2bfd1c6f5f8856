/*
 * Singleton factory that maps the Bkop, Bpag and Bpar service interfaces to implementation
 * objects; each Erzeuge call builds a fresh instance and ignores its parameter.
 */
using Implementationen;

namespace GlobaleDefinitionen.Fabriken
{
    public class ArtikelverwaltungFabrik : FabrikBasis
    {
        private static readonly ArtikelverwaltungFabrik _Instanz = new ArtikelverwaltungFabrik();

        public static IFabrik Invoke()
        {
            return _Instanz;
        }

        private ArtikelverwaltungFabrik()
        {
            _Registriere<IBkopService>(parameter => new BkopImplementation());
            _Registriere<IBpagService>(parameter => new BpagImplementation());
            _Registriere<IBparService>(parameter => new BparImplementation());
        }
    }
}
