/*
 * Service for Exlo records that forwards five lookups to its IExloMapper unchanged, while saving
 * and filtering come from ImplementationenBasis. The parameterless constructor takes its mapper
 * from DatenMapperFabrik. Like HoleBestellInfos, these lookups bind no new access first, so the
 * mapper keeps whatever access it holds.
 */
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact
{
    public class ExloImplementation : ImplementationenBasis<Exlo, IExloMapper>, IExloService
    {
        public ExloImplementation() : base(DatenMapperFabrik.Erzeuge<IExloMapper>())
        {
        }

        public ExloImplementation(IExloMapper mapper) : base(mapper)
        {
        }

        public Exlo ErmittleLetztenExportFuerLieferant(ServerParameter parameter, string exporttyp, string gln)
        {
            return Mapper.ErmittleLetztenExportNachLieferant(parameter, exporttyp, gln);
        }

        public Exlo ErmittleExportStartwerte(ServerParameter parameter, string exliExporttyp, string exliExportGruppe)
        {
            return Mapper.ErmittleStartWerte(parameter, exliExporttyp, exliExportGruppe);
        }

        public Exlo ErmittleDateiUndNachrichtenNrFuerGlnUndGruppe(ServerParameter parameter, string glnLieferant, string gruppe)
        {
            return Mapper.ErmittleDateiUndNachrichtenNrFuerGlnUndGruppe(parameter, glnLieferant, gruppe);
        }

        /// <summary>
        /// Forwards to a mapper method with a different name,
        /// ErmittleDateiUndNachrichtenNrFuerTypUndGruppe, passing exportTyp unchanged.
        /// </summary>
        public Exlo ErmittleDateiUndNachrichtenNrFuerExportTyp(ServerParameter parameter, string exportTyp, string gruppe)
        {
            return Mapper.ErmittleDateiUndNachrichtenNrFuerTypUndGruppe(parameter, exportTyp, gruppe);
        }

        public Exlo ErmittleLetztenExport(ServerParameter parameter, string exporttyp)
        {
            return Mapper.ErmittleLetztenExport(parameter, exporttyp);
        }
    }
}
