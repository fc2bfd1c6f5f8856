/*
 * Finds order data from dealer and supplier order numbers and a supplier GLN. Results are read
 * back through the Auftrag and IstAuftragNeu properties, so an implementation keeps state between
 * calls, and InitialisiereAuftragsErmittler supplies its database access.
 */
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import
{
    public interface IAuftragsErmittler
    {
        Auftragsdaten Auftrag { get; }
        bool IstAuftragNeu { get; }
        void InitialisiereAuftragsErmittler(IDbZugriff dbZugriff);
        void AktualisiereAuftrag(ServerParameter serverParameter, Ordk ordk, string hinweis);
        FehlerObjekt ErmittleAuftragsdaten(ServerParameter serverParameter, string auftragsnummerHaendler, string auftragsnummerLieferant, string glnLieferant, int? keyVert);
        /// <summary>
        /// Variant of ErmittleAuftragsdaten that takes keyDadk and keyDadp in place of keyVert.
        /// </summary>
        FehlerObjekt ErmittleAuftragsdatenOhneAuftragsNeuanlage(ServerParameter serverParameter, string auftragsnummerHaendler, string auftragsnummerLieferant, string glnLieferant, int? keyDadk, int? keyDadp);
        Lein HoleLein(ServerParameter serverParameter, string ordkGlnLieferant);
        /// <summary>
        /// Checks a supplier GLN and reports the result as a FehlerObjekt.
        /// </summary>
        FehlerObjekt PruefeLieferantenGln(ServerParameter serverParameter, string gln);
    }
}
