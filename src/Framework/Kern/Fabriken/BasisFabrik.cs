/*
 * Singleton factory whose only registration yields a new VerzeichnisBasisOperationen for
 * IVerzeichnisBasisOperationen; every other type gives null.
 */
using Implementationen;

namespace GlobaleDefinitionen.Fabriken
{
    public class BasisFabrik : FabrikBasis
    {
        private static readonly BasisFabrik _Instanz = new BasisFabrik();

        public static IFabrik Invoke()
        {
            return _Instanz;
        }

        private BasisFabrik()
        {
            _Registriere<IVerzeichnisBasisOperationen>(parameter => new VerzeichnisBasisOperationen());
        }
    }
}
