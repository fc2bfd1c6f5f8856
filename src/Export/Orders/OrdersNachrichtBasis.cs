/*
 * Common frame for ORDERS messages. The constructor sets the order-dependent members through an
 * overridable hook. It then assembles the segment list in a fixed order of totals, header,
 * positions and control segments, with each variant supplying its own header and positions. The
 * reference, document id, branch key and branch GLN set during construction are exposed afterwards
 * through the public getters.
 */
using GlobaleDefinitionen;
using ElvoNex.Resourcen;

namespace ElvoNex.Implementationen.Edifact.Export.Orders
{
    /// <summary>
    /// Basisklasse EDI-Orders-Nachricht in verschiedenen Versionen
    /// </summary>
    public abstract class OrdersNachrichtBasis : Nachricht, IOrdersNachricht
    {
        protected readonly IWinWaResourcenManager _Resourcen;
        protected OrdersNachrichtReferenz _OrdersNachrichtenReferenz;
        protected OrdersNachrichtDokumentId _OrdersNachrichtDokumentId;
        protected int _KeyFili;
        protected string _FiliIlNummer;
        protected IAuftragsnummerErsteller _AuftragsnummerErsteller;

        protected abstract void _FuegeNachrichtKopfEin(System.DateTime erstellungsZeit, EdiBestellung bestellung);

        protected abstract void _FuegeNachrichtPositionenEin(EdiBestellung bestellung);

        public string DateiId()
        {
            return _OrdersNachrichtenReferenz.SchreibeElement();
        }

        public string NachrichtId()
        {
            return _OrdersNachrichtDokumentId.SchreibeElement();
        }

        public int KeyFili()
        {
            return _KeyFili;
        }

        public string FiliIlNummer()
        {
            return _FiliIlNummer;
        }

        public decimal GesamtMenge { get; set; }

        public decimal AnzahlPositionen { get; set; }

        protected OrdersNachrichtBasis(IWinWaResourcenManager resourcen,
                                       System.DateTime erstellungsZeit,
                                       EdiBestellung bestellung,
                                       IAuftragsnummerErsteller auftragsnummerErsteller)
        {
            _Resourcen = resourcen;
            _AuftragsnummerErsteller = auftragsnummerErsteller;
            // Both steps make virtual calls from the constructor, so overrides run before a
            // derived class's own constructor body. Members must be set before segments are built
            // because header and terminator read the reference and branch GLN.
            _ErmittleInstanzMember(bestellung);
            _ErstelleSegmente(erstellungsZeit, bestellung);
        }

        void _ErstelleSegmente(System.DateTime erstellungsZeit, EdiBestellung bestellung)
        {
            // Totals are taken before any segment is added so the control segments can use them.
            _ErmittleGesamtMengeUndAnzahlPositionen(bestellung);
            _FuegeNachrichtKopfEin(erstellungsZeit, bestellung);
            _FuegeNachrichtPositionenEin(bestellung);
            _FuegeNachrichtKontrollSegmenteEin(bestellung);
        }

        void _ErmittleGesamtMengeUndAnzahlPositionen(EdiBestellung bestellung)
        {
            GesamtMenge = bestellung.GesamtMenge();
            AnzahlPositionen = bestellung.AnzahlPositionen();
        }

        protected virtual void _ErmittleInstanzMember(EdiBestellung bestellung)
        {
            _KeyFili = bestellung.KeyFili();
            _FiliIlNummer = bestellung.FiliIlNummer();
            // Default identifiers join order number and branch key with "#", so order "4711" with
            // branch key 12 gives "4711#12".
            _OrdersNachrichtenReferenz = new OrdersNachrichtReferenz(bestellung.Auftragsnr(), _KeyFili);
            _OrdersNachrichtDokumentId = new OrdersNachrichtDokumentId(bestellung.Auftragsnr(), bestellung.FiliFili());
        }

        protected virtual void _FuegeNachrichtKontrollSegmenteEin(EdiBestellung bestellung)
        {
            _Segmente.Add(new NachrichtSummenAbschnittTrenner());
            _Segmente.Add(new NachrichtKontrolle(SummenKennzeichner.AnzahlPositionen, AnzahlPositionen));
            _Segmente.Add(new NachrichtKontrolle(SummenKennzeichner.GesamtMenge, GesamtMenge));
            // The segment count is passed as a delegate, so it is read when the delegate is
            // invoked rather than when the terminator is constructed, and reflects the list at
            // that later moment.
            _Segmente.Add(new OrdersNachrichtTerminator(new AnzahlDatenElement(() => _Segmente.Count), _OrdersNachrichtenReferenz));
        }
    }
}
