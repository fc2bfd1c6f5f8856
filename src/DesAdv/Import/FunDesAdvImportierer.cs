/*
 * Parameterless despatch-advice importer wired to the Fun file importer and the default header
 * service.
 */
using ElvoNex.GlobaleDefinitionen.Edi;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import
{
    public class FunDesAdvImportierer : DesAdv.DesAdvImportierer
    {
        public FunDesAdvImportierer()
            : base(new FunDesAdvDateiImportierer(), new DadkImplementation())
        {
        }
    }
}
