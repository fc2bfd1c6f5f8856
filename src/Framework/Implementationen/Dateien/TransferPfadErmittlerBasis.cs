/*
 * Returns the TransferPfad app setting and ignores the server parameter; a missing setting yields
 * null.
 */
using System.Configuration;
using GlobaleDefinitionen;

namespace Implementationen
{
    public class TransferPfadErmittlerBasis : ITransferPfadErmittlerBasis
    {
        public string ErmittleTransferPfad(ServerParameter serverParameter)
        {
            return ConfigurationManager.AppSettings["TransferPfad"];
        }
    }
}
