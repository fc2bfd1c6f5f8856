/*
 * Lists the named job kinds as nine enum values, numbered 0 to 8 in declaration order.
 */
namespace GlobaleDefinitionen
{
    public enum Tasks
    {
        EdiDesAdv,
        EdiOrdRsp,
        FunDesadv,
        FunOrdRsp,
        EdiInvoic,
        EdiVersteller,
        EdiDesadvVersteller,
        EdiKatalogDownloaden,
        CatalitiImportieren
    }
}
