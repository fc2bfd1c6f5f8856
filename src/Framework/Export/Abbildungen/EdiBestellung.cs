/*
 * Groups the EdiBestellungPosition objects of one bestnr and answers header questions from the
 * first position's attached records and flat fields, so all positions are expected to share those
 * values. Only LiefZeit, GesamtMenge and AnzahlPositionen look at every position. Every other
 * accessor, including Kennzeichen, Schluessel, Bezeichnung and the identity, throws
 * InvalidOperationException while Positionen is empty, so positions must be added first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace GlobaleDefinitionen
{
    public class EdiBestellung : AbbildungBasis
    {
        /// <summary>
        /// lief_edi_abrufart value that EdiAbrufartIstFtp compares against.
        /// </summary>
        private const byte _EdiAbrufartFtp = 0;

        public ObservableCollection<EdiBestellungPosition> Positionen { get; set; } = new ObservableCollection<EdiBestellungPosition>();

        /// <summary>
        /// First() throws on an empty collection instead of returning null; a null record on the
        /// first position throws NullReferenceException in the accessor reading it.
        /// </summary>
        private EdiBestellungPosition _Erste
        {
            get { return Positionen.First(); }
        }

        public byte Mandant
        {
            get { return _Erste.Mans.mans_mandant; }
        }

        public int BestNr()
        {
            return _Erste.Bkop.bkop_bestnr;
        }

        public string Auftragsnr()
        {
            return _Erste.Bkop.bkop_auftragsnr;
        }

        public DateTime? Auftragsdatum()
        {
            return _Erste.Bkop.bkop_datum;
        }

        public int KeyLief()
        {
            return _Erste.Bkop.bkop_key_lief;
        }

        public string MansIlNummer()
        {
            return _Erste.Mans.mans_ilnummer;
        }

        public string MansHausWaer()
        {
            return _Erste.Mans.mans_hauswaer;
        }

        public string Waehrung()
        {
            // Uses the first position's bpar_waer unless it is null, empty or whitespace, in which
            // case the mandant's house currency is returned.
            return string.IsNullOrWhiteSpace(_Erste.Bpar.bpar_waer) ? MansHausWaer() : _Erste.Bpar.bpar_waer;
        }

        public string LiefIlNummer()
        {
            return _Erste.Lief.lief_ilnummer;
        }

        public string LiefKurz()
        {
            return _Erste.Lief.lief_kurz;
        }

        public string LiefEmail()
        {
            return _Erste.lief_email;
        }

        public bool EdiAbrufartIstFtp()
        {
            // A null lief_edi_abrufart becomes 0 through GetValueOrDefault and so also counts as
            // FTP.
            return _Erste.Lief.lief_edi_abrufart.GetValueOrDefault() == _EdiAbrufartFtp;
        }

        public int? EdiEmailKonto()
        {
            var keyMkto = _Erste.Lief.lief_key_mkto_versand;
            // Any key not greater than zero means no account: 0 gives null, 12 gives 12.
            return keyMkto > 0 ? keyMkto : null;
        }

        public int KeyFili()
        {
            return _Erste.Fili.fili_key_fili;
        }

        public int FiliFili()
        {
            return _Erste.Fili.fili_fili;
        }

        public string FiliIlNummer()
        {
            return _Erste.Fili.fili_ilnummer;
        }

        public DateTime LiefZeit()
        {
            // Earliest bpag_liefzeit over all positions; Min over DateTime throws on an empty
            // sequence.
            return Positionen.Min(position => position.Bpag.bpag_liefzeit);
        }

        public short LaufendNr()
        {
            return _Erste.Bpag.bpag_lfd_nr;
        }

        public string EdexFormat()
        {
            // A null format stays null through the null-conditional call; otherwise surrounding
            // whitespace is removed.
            return _Erste.edem_format?.Trim();
        }

        public decimal? EdexEdem()
        {
            return _Erste.edem_edem;
        }

        public byte EdexFilialweise()
        {
            return _Erste.edex_Filialweise;
        }

        public bool AuftragsSplitting()
        {
            return _Erste.LeinAuftragssplitting;
        }

        public bool LeinRechnungsempfaengerFilialebene()
        {
            return _Erste.LeinRechnungsempfaengerFilialebene;
        }

        public bool LegoAuftragTrennZeichenBenutzt()
        {
            return !string.IsNullOrWhiteSpace(_Erste.GlnDesLegoLieferantenVonOption);
        }

        public decimal GesamtMenge()
        {
            // Enumerable.Sum over int throws OverflowException if the total leaves the int range,
            // before widening to decimal; quantities 4 and 6 give 10, no positions give 0.
            return Positionen.Sum(position => position.Bpag.bpag_menge);
        }

        public decimal AnzahlPositionen()
        {
            return Positionen.Count;
        }

        public override IComparable Kennzeichen
        {
            get { return BestNr(); }
        }

        public override object Schluessel
        {
            get { return BestNr(); }
        }

        public override string Bezeichnung
        {
            get { return Auftragsnr(); }
        }

        protected override Dictionary<string, object> _ErmittleID()
        {
            // Identity uses bestnr alone, without the mandant that Bkop's own identity includes.
            return ErzeugeID("bkop_bestnr", BestNr());
        }
    }
}
