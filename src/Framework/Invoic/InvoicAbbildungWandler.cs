/*
 * Maps a parsed InvoicFh into the Invoic entity graph: one Ivod header, then for each invoice an
 * Ivok head with lists of Ivom, Ivop and Ivor rows. Keys come from each item's position in its
 * source list, starting at 1, and timestamps come from DatumsBereitsteller.Jetzt(). Other values
 * are copied one to one, apart from the file name and the second EAN column.
 */
using System.IO;
using System.Linq;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Extensions;

namespace ElvoNex.Implementationen.Edifact
{
    public class InvoicAbbildungWandler : IInvoicAbbildungWandler
    {
        /// <summary>
        /// Invoices are numbered by their order in invoicFh.Rechnungen: the third becomes a
        /// Rechnung whose ivok_key_ivok is 3.
        /// </summary>
        public Invoic ErstelleInvoice(InvoicFh invoicFh, string dateiname)
        {
            return new Invoic
            {
                Kopf = _ErstelleIvod(invoicFh, dateiname),
                Rechnungen = invoicFh.Rechnungen.Select((r, i) => _ErstelleRechnung(r, (short)(i + 1))).ToList()
            };
        }

        /// <summary>
        /// Header values come from the head record, except the two totals, which come from the foot
        /// record; both invoicFh.Kopf and invoicFh.Fuss are read.
        /// </summary>
        private Ivod _ErstelleIvod(InvoicFh invoicFh, string dateiname)
        {
            // Path.GetFileName drops the folder, so a path ending in in/rech.txt stores rech.txt,
            // the value InvoicImportierer's duplicate check filters ivod_dateiname by. Only this
            // header object gets a Status; the objects built below set none.
            return new Ivod
            {
                ivod_dateiname = Path.GetFileName(dateiname),
                ivod_anlagedatum = invoicFh.Kopf.IvodAnlagedatum,
                ivod_kennzeichen = invoicFh.Kopf.IvodKennzeichen,
                ivod_mitgliedsnummer = invoicFh.Kopf.IvodMitgliedsnummer,
                ivod_lfdnr = invoicFh.Kopf.IvodLfdnr,
                ivod_version = invoicFh.Kopf.IvodVersion,
                ivod_positionssumme = invoicFh.Fuss.IvofSummePositionenBetrag,
                ivod_bruttosumme = invoicFh.Fuss.IvofSummeBruttobetrag,
                ivod_editdat = DatumsBereitsteller.Jetzt(),
                Status = ElementStatus.New
            };
        }

        /// <summary>
        /// Keys restart for each invoice: its first Ivom, Ivop and Ivor each get 1, the second each
        /// get 2. Ivom and Ivor keys are bytes and Ivop keys are shorts, each the list index plus
        /// one.
        /// </summary>
        private Rechnung _ErstelleRechnung(RechnungFh rechnungFh, short keyIvok)
        {
            return new Rechnung
            {
                Kopf = _ErstelleIvok(rechnungFh.Kopf, keyIvok),
                Mwst = rechnungFh.Mwst.Select((m, i) => _ErstelleIvom(m, (byte)(i + 1))).ToList(),
                Positionen = rechnungFh.Positionen.Select((p, i) => _ErstelleIvop(p, (short)(i + 1))).ToList(),
                Rabatte = rechnungFh.Rabatte.Select((r, i) => _ErstelleIvor(r, (byte)(i + 1))).ToList()
            };
        }

        /// <summary>
        /// keyIvok is the invoice's 1-based place in the file, not a value read from the record.
        /// </summary>
        private Ivok _ErstelleIvok(IvokFh kopf, short keyIvok)
        {
            // Some names differ between target and source: ivok_skontodatum takes IvokSkontosdatum
            // and ivok_skonto_satz takes IvokSkontoprozent. Unlike the other row types, it sets
            // ivok_anlagedatum rather than an edit date.
            return new Ivok
            {
                ivok_key_ivok = keyIvok,
                ivok_gln_lieferant = kopf.IvokGlnLieferant,
                ivok_lief_nr = kopf.IvokLiefNr,
                ivok_lief_name = kopf.IvokLiefName,
                ivok_rechnungsnr_lief = kopf.IvokRechnungsnrLief,
                ivok_rechnungsnr = kopf.IvokRechnungsnr,
                ivok_rechnungsdatum = kopf.IvokRechnungsdatum,
                ivok_waehrung = kopf.IvokWaehrung,
                ivok_umsatz_netto_mwst_ohne = kopf.IvokNettoMwstOhne,
                ivok_umsatz_netto_mwst_halb = kopf.IvokNettoMwstHalb,
                ivok_umsatz_netto_mwst_voll = kopf.IvokNettoMwstVoll,
                ivok_betrag_mwst_halb = kopf.IvokMwstHalb,
                ivok_betrag_mwst_voll = kopf.IvokMwstVoll,
                ivok_betrag_brutto = kopf.IvokBruttoBetrag,
                ivok_skontierfaehiger_betrag = kopf.IvokSkontierfaehigerBetrag,
                ivok_skonto_betrag = kopf.IvokSkontoBetrag,
                ivok_buchungsdatum = kopf.IvokBuchungsdatum,
                ivok_skontodatum = kopf.IvokSkontosdatum,
                ivok_skonto_satz = kopf.IvokSkontoprozent,
                ivok_valutadatum = kopf.IvokValutaDatum,
                ivok_anlagedatum = DatumsBereitsteller.Jetzt()
            };
        }

        private Ivom _ErstelleIvom(IvomFh mwst, byte keyIvom)
        {
            // ivom_mwst_satz, ivom_netto and ivom_betrag_mwst come from the record's IvomSteuer
            // fields.
            return new Ivom
            {
                ivom_key_ivom = keyIvom,
                ivom_rechnungsnr = mwst.IvomRechnungsnr,
                ivom_mwst_satz = mwst.IvomSteuerProzent,
                ivom_netto = mwst.IvomSteuerNetto,
                ivom_betrag_mwst = mwst.IvomSteuerBetrag,
                ivom_editdat = DatumsBereitsteller.Jetzt()
            };
        }

        private Ivop _ErstelleIvop(IvopFh position, short keyIvop)
        {
            // ivop_ean is kept as delivered, while ivop_ean_bereinigt holds the same value passed
            // through EntferneFuehrendeNullen, so both forms are stored. ivop_gesamt_netto takes
            // IvopPositionsbetrag.
            return new Ivop
            {
                ivop_key_ivop = keyIvop,
                ivop_positionsnr = position.IvopPositionsnr,
                ivop_rechnungsnr = position.IvopRechnungsnr,
                ivop_lieferdatum = position.IvopLieferdatum,
                ivop_lieferschein_nr = position.IvopLieferscheinNr,
                ivop_lieferscheindatum = position.IvopLieferscheindatum,
                ivop_lieferaderesse = position.IvopLieferaderesse,
                ivop_bestellnummer = position.IvopBestellnummer,
                ivop_bestelldatum = position.IvopBestelldatum,
                ivop_auftragsnummer = position.IvopAuftragsnummer,
                ivop_auftragsdatum = position.IvopAuftragsdatum,
                ivop_kommision = position.IvopKommision,
                ivop_ean = position.IvopEan,
                ivop_ean_bereinigt = position.IvopEan.EntferneFuehrendeNullen(),
                ivop_artikelnr = position.IvopArtikelnr,
                ivop_bezeichnung = position.IvopArtikelBezeichnung,
                ivop_gesamt_netto = position.IvopPositionsbetrag,
                ivop_menge = position.IvopMenge,
                ivop_mengeneinheit = position.IvopMengeneinheit,
                ivop_netto = position.IvopEinzelpreisNetto,
                ivop_brutto = position.IvopEinzelpreisBrutto,
                ivop_mwst_satz = position.IvopMwstSatz,
                ivop_artikelspezifikation = position.IvopArtikelspezifikation,
                ivop_editdat = DatumsBereitsteller.Jetzt()
            };
        }

        private Ivor _ErstelleIvor(IvorFh rabatt, byte lfdnr)
        {
            // An IvorFh built by ErstellePrSatz leaves IvorMwstSatz unset, so such a row gets that
            // property's default here. IvorSatzart becomes ivor_kennzeichen.
            return new Ivor
            {
                ivor_kennzeichen = rabatt.IvorSatzart,
                ivor_lfdnr = lfdnr,
                ivor_positionsnummer = rabatt.IvorPositionsnummer,
                ivor_rechnungsnr = rabatt.IvorRechnungsnr,
                ivor_rabattkenner = rabatt.IvorRabattkenner,
                ivor_netto_rabattbetrag = rabatt.IvorPositionsbetrag,
                ivor_mwst_satz = rabatt.IvorMwstSatz,
                ivor_rabatt_prozent = rabatt.IvorRabattprozent,
                ivor_rabatttext = rabatt.IvorRabatttext,
                ivor_editdat = DatumsBereitsteller.Jetzt()
            };
        }
    }
}
