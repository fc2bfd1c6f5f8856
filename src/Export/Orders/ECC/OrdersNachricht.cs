/*
 * Builds the ECC variant of the ORDERS message for one order by filling the segment list of the
 * base class. The base constructor first calls this class's member setup and then its header and
 * position hooks. It ends with the inherited control segments, which this class does not override.
 * Parties come from the order's GLN values, and buyer and invoice recipient switch to the branch
 * GLN when invoicing happens on branch level.
 */
using System;
using ElvoNex.Resourcen;
using GlobaleDefinitionen;
using Implementationen;


namespace ElvoNex.Implementationen.Edifact.Export.Orders.ECC
{
    internal class OrdersNachricht : OrdersNachrichtBasis
    {
        public OrdersNachricht(IWinWaResourcenManager resourcen,
                               DateTime erstellungsZeit,
                               EdiBestellung bestellung,
                               IAuftragsnummerErsteller auftragsnummerErsteller)
            : base(resourcen, erstellungsZeit, bestellung, auftragsnummerErsteller)
        {
        }

        protected override void _FuegeNachrichtKopfEin(DateTime erstellungsZeit, EdiBestellung bestellung)
        {
            // Segment order is fixed: header and message start, three date segments, order number
            // reference, party segments, then currency. The reference and document id read here
            // already exist, because the base constructor runs the setup override before adding
            // any segment.
            _Segmente.Add(new OrdersNachrichtHeader(_OrdersNachrichtenReferenz));
            _Segmente.Add(new OrdersNachrichtBeginn(_OrdersNachrichtDokumentId));
            _Segmente.Add(new OrdersNachrichtDatum(DatumFunktion.Nachrichterstellungzeit, erstellungsZeit));
            // The reference date is the order date, or the current time when the order has none.
            _Segmente.Add(new OrdersNachrichtDatum(DatumFunktion.Referenzdatum, _ErmittleAuftragsdatum(bestellung)));
            _Segmente.Add(new OrdersNachrichtDatum(DatumFunktion.Lieferzeit, bestellung.LiefZeit()));
            _Segmente.Add(new OrdersNachrichtAuftragnummerReferenz(_AuftragsnummerErsteller.ErstelleAuftragsNr(bestellung)));
            _Segmente.Add(new NameUndAdresse(ParteiFunktionKennzeichner.Lieferant, bestellung.LiefIlNummer()));

            // Buyer and invoice recipient follow the same rule, so both go through one helper. If
            // it throws, the exception leaves the constructor and no message object results.
            _FuegeGlnAufBasisRechnungsempfaengerHinzu(ParteiFunktionKennzeichner.Kaeufer, bestellung);
            _FuegeGlnAufBasisRechnungsempfaengerHinzu(ParteiFunktionKennzeichner.Rechnungsempfaenger, bestellung);

            _Segmente.Add(new NameUndAdresse(ParteiFunktionKennzeichner.Lieferanschrift, _FiliIlNummer));
            _Segmente.Add(new NameUndAdresse(ParteiFunktionKennzeichner.FinalerEmpfaenger, _FiliIlNummer));
            _Segmente.Add(new NachrichtWaehrung(bestellung.Waehrung()));
        }

        void _FuegeGlnAufBasisRechnungsempfaengerHinzu(ParteiFunktionKennzeichner kennzeichner, EdiBestellung bestellung)
        {
            if (bestellung.LeinRechnungsempfaengerFilialebene())
            {
                // A branch GLN that is null, empty or the text "0" counts as missing, and building
                // stops with a localized error.
                if (string.IsNullOrEmpty(_FiliIlNummer) || _FiliIlNummer == "0")
                    throw new ErgebnisFehler(_Resourcen["KeineGlnFilialeRechnungsempfaenger"]);

                _Segmente.Add(new NameUndAdresse(kennzeichner, _FiliIlNummer));
            }
            else
            {
                _Segmente.Add(new NameUndAdresse(kennzeichner, bestellung.MansIlNummer()));
            }
        }

        protected override void _ErmittleInstanzMember(EdiBestellung bestellung)
        {
            _KeyFili = bestellung.KeyFili();
            _FiliIlNummer = bestellung.FiliIlNummer();
            // Creating the timestamp reference blocks the thread for just over a second, so each
            // ECC message takes at least that long to build.
            _OrdersNachrichtenReferenz = new OrdersNachrichtReferenz(DatumsBereitsteller.Jetzt());
            _OrdersNachrichtDokumentId = new OrdersNachrichtDokumentId(bestellung.Auftragsnr(), bestellung.FiliFili(), bestellung.LaufendNr());
        }

        DateTime _ErmittleAuftragsdatum(EdiBestellung bestellung)
        {
            return bestellung.Auftragsdatum() ?? DatumsBereitsteller.Jetzt();
        }

        protected override void _FuegeNachrichtPositionenEin(EdiBestellung bestellung)
        {
            // Position numbers are 1-based, so the third list entry is written as position 3.
            for (int i = 0; i < bestellung.Positionen.Count; i++)
            {
                EdiBestellungPosition pos = bestellung.Positionen[i];
                _Segmente.Add(new OrdersNachrichtPosition(i + 1, pos.aean_ean13));
                _Segmente.Add(new OrdersNachrichtMenge(pos.Bpag.bpag_menge));
                // A position-level delivery date is added only when it differs from the
                // order-level date in the header.
                if (bestellung.LiefZeit() != pos.Bpag.bpag_liefzeit)
                    _Segmente.Add(new OrdersNachrichtDatum(DatumFunktion.Lieferzeit, pos.Bpag.bpag_liefzeit));
                _Segmente.Add(new OrdersNachrichtPreis(pos.Preis));
            }
        }
    }
}
