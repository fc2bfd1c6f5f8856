/*
 * Turns single text lines into typed record objects, with one method per record kind (D, K, M, P,
 * R, PR, F); both R and PR yield an IvorFh.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact
{
    public interface IInvoicFileHelperEngine
    {
        IvodFh ErstelleDSatz(string zeile);

        IvokFh ErstelleKSatz(string zeile);

        IvomFh ErstelleMSatz(string zeile);

        IvopFh ErstellePSatz(string zeile);

        IvorFh ErstelleRSatz(string zeile);

        IvorFh ErstellePrSatz(string zeile);

        IvofFh ErstelleFSatz(string zeile);
    }
}
