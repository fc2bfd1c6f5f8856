/*
 * Names the message types ORDRSP, PRICAT, PRICATSORT and DESADV.
 */
namespace ElvoNex.Implementationen.Edifact.Import
{
    public enum Nachrichtentyp
    {
        ORDRSP,
        PRICAT,
        PRICATSORT,
        DESADV
    }
}
