/*
 * Data mapper for Exlo whose five extra queries each return one Exlo, looked up by export type,
 * GLN or export group; IExloService declares a method matching each of them.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IExloMapper : IDatenMapper<Exlo>
    {
        Exlo ErmittleLetztenExportNachLieferant(ServerParameter parameter, string exporttyp, string gln);

        Exlo ErmittleStartWerte(ServerParameter parameter, string exliExporttyp, string exliExportGruppe);

        Exlo ErmittleDateiUndNachrichtenNrFuerGlnUndGruppe(ServerParameter parameter, string glnLieferant, string gruppe);

        Exlo ErmittleDateiUndNachrichtenNrFuerTypUndGruppe(ServerParameter parameter, string exportTyp, string gruppe);

        Exlo ErmittleLetztenExport(ServerParameter parameter, string exporttyp);
    }
}
