/*
 * Supplies the transfer path, which is derived from server parameters, and the subfolder names for
 * ORDRSP, Old, DESADV and INVOIC. It also supplies a subdirectory derived from an edemEdem string.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import
{
    public interface IEdifactPathProvider
    {
        string ErmittleTransferPfad(ServerParameter serverParameter);
        string ErmittleUnterordnerFuerOrdRsp();
        string ErmittleUnterVerzeichnisFuerEdemEdem(string edemEdem);
        string ErmittleUnterordnerFuerOld();
        string ErmittleUnterordnerFuerDesAdv();
        string ErmittleUnterordnerFuerInvoic();
    }
}
