/*
 * WCF service contract over Exlo whose five lookups mirror IExloMapper with the same parameters,
 * partly under other names.
 */
using System.ServiceModel;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact
{
    [ServiceContract]
    public interface IExloService : IImplementation<Exlo>
    {
        Exlo ErmittleLetztenExportFuerLieferant(ServerParameter parameter, string exporttyp, string gln);

        Exlo ErmittleExportStartwerte(ServerParameter parameter, string exliExporttyp, string exliExportGruppe);

        Exlo ErmittleDateiUndNachrichtenNrFuerGlnUndGruppe(ServerParameter parameter, string glnLieferant, string gruppe);

        /// <summary>
        /// Corresponds to IExloMapper.ErmittleDateiUndNachrichtenNrFuerTypUndGruppe.
        /// </summary>
        Exlo ErmittleDateiUndNachrichtenNrFuerExportTyp(ServerParameter parameter, string exportTyp, string gruppe);

        Exlo ErmittleLetztenExport(ServerParameter parameter, string exporttyp);
    }
}
