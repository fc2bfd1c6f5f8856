/*
 * Builds the body of a DCC ORDERS message by appending segments to the inherited _Segmente list.
 * The constructor only hands its inputs to the base class. One override adds the header and party
 * segments, and the other adds a group of segments for each order line. The buyer and invoice
 * recipient party segments use either the branch GLN or the order's MansIlNummer, depending on
 * whether the order is invoiced at branch level.
 */
using System;
using ElvoNex.Resourcen;
using GlobaleDefinitionen;


namespace ElvoNex.Implementationen.Edifact.Export.Orders.DCC
{
	public class OrdersNachricht : OrdersNachrichtBasis
	{
		public OrdersNachricht(IWinWaResourcenManager resourcen, DateTime erstellungsZeit, EdiBestellung bestellung, IAuftragsnummerErsteller auftragsnummerErsteller)
			: base(resourcen, erstellungsZeit, bestellung, auftragsnummerErsteller)
		{
		}

		/// <summary>
		/// Appends segments in a fixed order: message header, document begin, creation date, the
		/// buyer's order number, then the parties (supplier, buyer, invoice recipient, delivery
		/// address, final recipient), and last the currency.
		/// </summary>
		protected override void _FuegeNachrichtKopfEin(DateTime erstellungsZeit, EdiBestellung bestellung)
		{
			_Segmente.Add(new OrdersNachrichtHeader(_OrdersNachrichtenReferenz));
			_Segmente.Add(new OrdersNachrichtBeginn(_OrdersNachrichtDokumentId));
			_Segmente.Add(new OrdersNachrichtDatum(DatumFunktion.Nachrichterstellungzeit, erstellungsZeit));
			_Segmente.Add(new OrdersNachrichtAuftragnummerReferenz(_AuftragsnummerErsteller.ErstelleAuftragsNr(bestellung)));
			_Segmente.Add(new NameUndAdresse(ParteiFunktionKennzeichner.Lieferant, bestellung.LiefIlNummer()));
			_FuegeGlnAufBasisRechnungsempfaengerHinzu(ParteiFunktionKennzeichner.Kaeufer, bestellung);
			_FuegeGlnAufBasisRechnungsempfaengerHinzu(ParteiFunktionKennzeichner.Rechnungsempfaenger, bestellung);
			_Segmente.Add(new NameUndAdresse(ParteiFunktionKennzeichner.Lieferanschrift, _FiliIlNummer));
			_Segmente.Add(new NameUndAdresse(ParteiFunktionKennzeichner.FinalerEmpfaenger, _FiliIlNummer));
			_Segmente.Add(new NachrichtWaehrung(bestellung.Waehrung()));
		}

		/// <summary>
		/// Picks the GLN for one party: the branch GLN _FiliIlNummer for branch-level invoicing,
		/// otherwise the GLN from bestellung.MansIlNummer().
		/// </summary>
		private void _FuegeGlnAufBasisRechnungsempfaengerHinzu(ParteiFunktionKennzeichner kennzeichner, EdiBestellung bestellung)
		{
			if (bestellung.LeinRechnungsempfaengerFilialebene())
			{
				// A branch GLN that is null, empty or the text "0" counts as missing, so an
				// ErgebnisFehler with the localized text is thrown and no party segment is added.
				if (string.IsNullOrEmpty(_FiliIlNummer) || _FiliIlNummer == "0")
				{
					throw new ErgebnisFehler(_Resourcen["KeineGlnFilialeRechnungsempfaenger"]);
				}
				_Segmente.Add(new NameUndAdresse(kennzeichner, _FiliIlNummer));
				return ;
			}

			_Segmente.Add(new NameUndAdresse(kennzeichner, bestellung.MansIlNummer()));
		}

		protected override void _FuegeNachrichtPositionenEin(EdiBestellung bestellung)
		{
			for (int positionZaehler = 0; positionZaehler < bestellung.Positionen.Count; positionZaehler++)
			{
				EdiBestellungPosition ediBestellungPosition = bestellung.Positionen[positionZaehler];

				// Line numbers are 1-based, so the line at index 2 is written as 3. Each line adds
				// four segments: position with EAN-13, quantity, delivery date and price.
				_Segmente.Add(new OrdersNachrichtPosition(positionZaehler + 1, ediBestellungPosition.aean_ean13));
				_Segmente.Add(new OrdersNachrichtMenge(ediBestellungPosition.Bpag.bpag_menge));
				_Segmente.Add(new OrdersNachrichtDatum(DatumFunktion.Lieferzeit, ediBestellungPosition.Bpag.bpag_liefzeit));
				_Segmente.Add(new OrdersNachrichtPreis(ediBestellungPosition.Preis));
			}
		}
	}
}
