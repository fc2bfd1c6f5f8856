/*
 * Builds the order head record Ordk for a BTE order response. Sender and receiver come from the
 * head line, while order numbers, delivery dates and GLNs come from the first position only. It
 * draws a new key from the key generator and also uses that key, as text, for the message id.
 */
using System.Linq;
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import.BTE
{
    public class BteOrdRspOrdkWandler : IBteOrdRspOrdkWandler
    {
        /// <summary>
        /// Stored as ordk_version on every head built here.
        /// </summary>
        private const string _DokumentenVersion = "23";

        private readonly ISchluesselGenerator _SchluesselGenerator;

        public BteOrdRspOrdkWandler() 
            : this(new OrdkSchluesselGenerator())
        { }

        public BteOrdRspOrdkWandler(ISchluesselGenerator schluesselGenerator)
        {
            _SchluesselGenerator = schluesselGenerator;
        }

        public Ordk Wandle(ServerParameter serverParameter, BteOrdRsp ordRsp, string dateiName)
        {
            // Returns null instead of a head when there is no response, no head or no position,
            // because the fields below need the first position.
            if (ordRsp == null || ordRsp.Kopf == null || !ordRsp.Positionen.Any())
                return null;

            // One generator call per head, so the key and ordk_nachrichtenid always match.
            var schluessel = _SchluesselGenerator.HoleSchluesselFuer(serverParameter);
            var position = ordRsp.Positionen.First();

            // The fixed values set ordk_kommissionsware, ordk_vorl_auftrag and ordk_nos_aktiv to
            // false and ordk_status to 0, whatever the file contains.
            return new Ordk
            {
                ordk_editdat = DatumsBereitsteller.Jetzt(),
                ordk_editor = serverParameter.Editor,
                ordk_erstelldatum = DatumsBereitsteller.Jetzt(),
                ordk_format = "BTE",
                ordk_nachrichtentyp = "ORDRSP",
                ordk_key_ordk = schluessel,
                ordk_auftragsnummer_lieferant = position.AuftragsnummerLieferant,
                ordk_auftragsnummer_haendler = position.AuftragsnummerKaeufer,
                ordk_mandant = serverParameter.Mandant,
                ordk_dateiname = dateiName,
                ordk_ersteller = ordRsp.Kopf.Absender,
                ordk_empfaenger = ordRsp.Kopf.Empfaenger,
                ordk_nachrichtenid = schluessel.ToString(),
                ordk_version = _DokumentenVersion,
                ordk_liefertermin = position.LieferdatumVon,
                ordk_liefertermin_von = position.LieferdatumVon,
                ordk_liefertermin_bis = position.LieferdatumBis,
                ordk_kommissionsware = false,
                ordk_gln_lieferant = position.GlnLieferant,
                ordk_gln_kunde = position.GlnKaeufer,
                ordk_gln_rechnungsempfaenger = position.GlnRechnungsempfaenger,
                ordk_gln_lieferort = position.GlnFiliale,
                ordk_gln_warenempfaenger = position.GlnWarenempfaenger,
                ordk_anlagedatum = DatumsBereitsteller.Jetzt(),
                ordk_vorl_auftrag = false,
                ordk_nos_aktiv = false,
                ordk_status = 0,
                Status = ElementStatus.Ok,
            };
        }
    }
}
