/*
 * Base class for an ORDERS file envelope. Erstelle stores the order and the file details, sets the
 * text culture from the request language, and builds one message per partial order supplied by the
 * subclass, then a header with the two GLNs and a terminator. Header and terminator share a new
 * data exchange reference on each Erstelle call, and the terminator reads the message count
 * through a delegate. The accessor methods return the values stored by Erstelle, so they only give
 * meaningful results after it has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElvoNex.Implementationen.Edifact.Export.Orders.Umschlag;
using ElvoNex.Resourcen;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Export.Orders
{
	public abstract class OrdersNachrichtUmschlagBasis : NachrichtUmschlag, IOrdersDatei
	{
		protected readonly IAuftragsnummerErsteller _AuftragsnummerErsteller;
		protected readonly IWinWaResourcenManager _Resourcen;
		/// <summary>
		/// Replaced on every Erstelle call. Subclasses that override the header or terminator
		/// factories read it from here.
		/// </summary>
		protected OrdersDatenaustauschReferenz _DatenaustauschReferenz;

		private EdiBestellung _Bestellung;
		private short _EdexLiefWdh;
		private byte _EdexWdh;
		private string _DateiName;
		private string _DateiPfad;

		protected OrdersNachrichtUmschlagBasis()
			: this(new AuftragsnummerErsteller())
		{
		}

		protected OrdersNachrichtUmschlagBasis(IAuftragsnummerErsteller auftragsnummerErsteller)
			: this(auftragsnummerErsteller, new WinWaResourcenManager())
		{
		}

		protected OrdersNachrichtUmschlagBasis(IAuftragsnummerErsteller auftragsnummerErsteller, IWinWaResourcenManager resourcen)
		{
			_AuftragsnummerErsteller = auftragsnummerErsteller;
			_Resourcen = resourcen;
		}

		/// <summary>
		/// Builds one message for one partial order. All messages of a file receive the same
		/// creation time.
		/// </summary>
		protected abstract Nachricht _ErstelleNachricht(IWinWaResourcenManager resourcen, EdiBestellung bestellung, DateTime erstellungsZeit);

		/// <summary>
		/// The subclass decides how the order is split into the partial orders that become separate
		/// messages.
		/// </summary>
		protected abstract IEnumerable<EdiBestellung> _ErstelleBestellungen(EdiBestellung bestellung);

		protected virtual ISegment _ErstelleHeader(EdiBestellung ediBestellung, DateTime erstellungsZeit)
		{
			return new OrdersNachrichtUmschlagHeader(ediBestellung.MansIlNummer(), ediBestellung.LiefIlNummer(), erstellungsZeit, _DatenaustauschReferenz);
		}

		protected virtual ISegment _ErstelleTerminator()
		{
			// The count is read through a delegate, so it reflects _Nachrichten whenever the
			// element evaluates it, not at the moment the terminator is constructed.
			return new OrdersNachrichtUmschlagTerminator(new AnzahlDatenElement(() => _Nachrichten.Count), _DatenaustauschReferenz);
		}

		public void Erstelle(ServerParameter parameter, EdiBestellung bestellung, short edexLiefWdh, byte edexWdh, string dateiName, string dateiPfad)
		{
			// Set first, because _ErstelleNachricht receives _Resourcen and its texts depend on
			// the culture.
			_Resourcen.SetzeKulturAusSprache(parameter.Sprache);
			_Bestellung = bestellung;
			_EdexLiefWdh = edexLiefWdh;
			_EdexWdh = edexWdh;
			_DateiName = dateiName;
			_DateiPfad = dateiPfad;

			// One timestamp is shared by the header and all messages of this file.
			var erstellungsZeit = DatumsBereitsteller.Jetzt();
			// The reference must exist before the header and terminator are built, because both
			// receive it.
			_DatenaustauschReferenz = new OrdersDatenaustauschReferenz();
			_ZeichensatzDefinition = new EdiStandardZeichendefinitionen();
			// ToList builds the messages once. The terminator's count then reads this list.
			_Nachrichten = _ErstelleBestellungen(bestellung).Select(teilBestellung => _ErstelleNachricht(_Resourcen, teilBestellung, erstellungsZeit)).ToList();
			_Header = _ErstelleHeader(bestellung, erstellungsZeit);
			_Terminator = _ErstelleTerminator();
		}

		public int BestNr()
		{
			return _Bestellung.BestNr();
		}

		public short EdexLiefWdh()
		{
			return _EdexLiefWdh;
		}

		public byte EdexWdh()
		{
			return _EdexWdh;
		}

		public string DateiName()
		{
			return _DateiName;
		}

		public string DateiPfad()
		{
			return _DateiPfad;
		}

		public int KeyLief()
		{
			return _Bestellung.KeyLief();
		}

		public decimal EdexEdem()
		{
			// A missing value is reported as 0.
			return _Bestellung.EdexEdem() ?? 0;
		}

		public string EdexFormat()
		{
			return _Bestellung.EdexFormat();
		}

		public byte EdexFilialweise()
		{
			return _Bestellung.EdexFilialweise();
		}

		public IEnumerable<IOrdersNachricht> Nachrichten()
		{
			// Messages that do not implement IOrdersNachricht are left out without notice.
			return _Nachrichten.OfType<IOrdersNachricht>();
		}

		public string AuftragsNr()
		{
			// Computed from the stored order on every call; the result is not cached.
			return _AuftragsnummerErsteller.ErstelleAuftragsNr(_Bestellung);
		}
	}
}
