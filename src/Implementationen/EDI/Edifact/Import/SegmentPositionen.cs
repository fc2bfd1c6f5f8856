/*
 * Holds the default table of where each value sits inside the EDIFACT segments read during import.
 * Every property is a SegmentPosition that pairs a Gruppe index with an Element index, and the
 * constructor fills all of them. The properties are settable, so a caller can replace single
 * positions after construction. The defaults line up with EDIFACT counting in which group 0 is the
 * segment tag, a new group starts at each '+' and a new element at each ':' inside a group.
 */
namespace ElvoNex.Implementationen.Edifact.Import
{
    public class SegmentPositionen : ISegmentPositionen
    {
        public SegmentPosition AliKommissionsware
        {
            get; set;
        }

        public SegmentPosition BgmDokumentenCode
        {
            get; set;
        }

        public SegmentPosition CuxWaehrung
        {
            get; set;
        }

        public SegmentPosition DtmDatumsFunktion
        {
            get; set;
        }

        public SegmentPosition DtmDatumsWert
        {
            get; set;
        }

        public SegmentPosition DtmDatumsFormat
        {
            get; set;
        }

        public SegmentPosition LinArtikelPos
        {
            get; set;
        }

        public SegmentPosition LinDisplayartikelPos
        {
            get; set;
        }

        public SegmentPosition LinEan
        {
            get; set;
        }

        public SegmentPosition LinAktion
        {
            get; set;
        }

        public SegmentPosition LinSortimentOderPosition
        {
            get; set;
        }

        public SegmentPosition NadGlnTyp
        {
            get; set;
        }

        public SegmentPosition NadGln
        {
            get; set;
        }

        public SegmentPosition PriPreisTyp
        {
            get; set;
        }

        public SegmentPosition PriPreis
        {
            get; set;
        }

        public SegmentPosition PgiNachrichtentyp
        {
            get; set;
        }

        public SegmentPosition PgiVerkaufsland
        {
            get; set;
        }

        public SegmentPosition QtyTypCode
        {
            get; set;
        }

        public SegmentPosition QtyTyp
        {
            get; set;
        }

        public SegmentPosition QtyMenge
        {
            get; set;
        }

        public SegmentPosition QvrTyp
        {
            get; set;
        }

        public SegmentPosition QvrMenge
        {
            get; set;
        }

        public SegmentPosition PiaTypCode
        {
            get; set;
        }

        public SegmentPosition PiaTypCodeId
        {
            get; set;
        }

        public SegmentPosition PiaFeld1Code
        {
            get; set;
        }

        public SegmentPosition PiaFeld2Code
        {
            get; set;
        }

        public SegmentPosition PiaNutzwert
        {
            get; set;
        }

        public SegmentPosition MeaTypCode
        {
            get; set;
        }

        public SegmentPosition MeaTypCodeId
        {
            get; set;
        }

        public SegmentPosition MeaFeldCode
        {
            get; set;
        }

        public SegmentPosition MeaNutzwert
        {
            get; set;
        }

        public SegmentPosition RffReferenzArt
        {
            get; set;
        }

        public SegmentPosition RffReferenzWert
        {
            get; set;
        }

        public SegmentPosition RffKatalognummer
        {
            get; set;
        }

        public SegmentPosition TaxMwStProzent
        {
            get; set;
        }

        public SegmentPosition UnbErsteller
        {
            get; set;
        }

        public SegmentPosition UnbEmpfaenger
        {
            get; set;
        }

        public SegmentPosition UnbErstellDatum
        {
            get; set;
        }

        public SegmentPosition UnbErstellZeit
        {
            get; set;
        }

        public SegmentPosition UnhNachrichtenId
        {
            get; set;
        }

        public SegmentPosition UnhNachrichtentyp
        {
            get; set;
        }

        public SegmentPosition UnhVersion
        {
            get; set;
        }

        public SegmentPosition UntAnzahlSegmente
        {
            get; set;
        }

        public SegmentPosition AliUrsprungsland { get; set; }

        public SegmentPosition AliNachlieferung { get; set; }

        public SegmentPosition AliSonderkondition { get; set; }

        public SegmentPosition FtxCode { get; set; }

        public SegmentPosition FtxAttribut0 { get; set; }

        public SegmentPosition FtxAttribut2 { get; set; }

        public SegmentPosition FtxWertPos0 { get; set; }

        public SegmentPosition FtxWertPos1 { get; set; }

        public SegmentPosition FtxWertPos2 { get; set; }

        public SegmentPosition BgmDokumentenName { get; set; }

        public SegmentPosition BgmDokumentenNummer { get; set; }

        public SegmentPosition BgmNachrichtenFunktion { get; set; }

        public SegmentPosition ImdCode { get; set; }

        public SegmentPosition ImdAttribut { get; set; }

        public SegmentPosition ImdWertPos0 { get; set; }

        public SegmentPosition ImdWertPos1 { get; set; }

        public SegmentPosition ImdWertPos2 { get; set; }

        public SegmentPosition ImdWertPos3 { get; set; }

        public SegmentPosition ImdWertPos4 { get; set; }

        public SegmentPosition Gin { get; set; }

        /// <summary>
        /// Each property gets its own new instance, so changing Gruppe or Element on one position
        /// never alters another, even where two properties start with the same numbers.
        /// </summary>
        public SegmentPositionen()
        {
            // AliKommissionsware, AliNachlieferung and AliSonderkondition all start at group 3,
            // element 0, so by default they read the same slot of an ALI segment; only
            // AliUrsprungsland points elsewhere, at group 1.
            AliKommissionsware = new SegmentPosition() { Gruppe = 3, Element = 0 };

            AliUrsprungsland = new SegmentPosition() { Gruppe = 1, Element = 0 };

            AliNachlieferung = new SegmentPosition() { Gruppe = 3, Element = 0 };

            AliSonderkondition = new SegmentPosition() { Gruppe = 3, Element = 0 };

            // For BGM+code+number+function, BgmDokumentenCode is group 1, BgmDokumentenNummer
            // group 2 and BgmNachrichtenFunktion group 3; BgmDokumentenName is element 3 inside
            // group 1.
            BgmDokumentenCode = new SegmentPosition() { Gruppe = 1, Element = 0 };

            BgmDokumentenName = new SegmentPosition() { Gruppe = 1, Element = 3 };

            BgmDokumentenNummer = new SegmentPosition() { Gruppe = 2, Element = 0 };

            BgmNachrichtenFunktion = new SegmentPosition() { Gruppe = 3, Element = 0 };

            // In CUX+2:EUR:9 the currency code is the second element of group 1, hence Element =
            // 1.
            CuxWaehrung = new SegmentPosition() { Gruppe = 1, Element = 1 };

            // For DTM+137:value:102 the three DTM properties take elements 0, 1 and 2 of group 1:
            // qualifier 137, the date text and format code 102; 137 is also the
            // Nachrichterstellungzeit value of DatumFunktion.
            DtmDatumsFunktion = new SegmentPosition { Gruppe = 1, Element = 0 };

            DtmDatumsWert = new SegmentPosition { Gruppe = 1, Element = 1 };

            DtmDatumsFormat = new SegmentPosition { Gruppe = 1, Element = 2 };

            // For LIN+1++number:EN, LinArtikelPos is group 1 and LinEan group 3, with group 2
            // empty here; LinAktion takes group 2, while LinSortimentOderPosition and
            // LinDisplayartikelPos read elements 0 and 1 of group 4.
            LinArtikelPos = new SegmentPosition { Gruppe = 1, Element = 0 };

            LinDisplayartikelPos = new SegmentPosition { Gruppe = 4, Element = 1 };

            LinEan = new SegmentPosition { Gruppe = 3, Element = 0 };

            LinAktion = new SegmentPosition() { Gruppe = 2, Element = 0 };

            LinSortimentOderPosition = new SegmentPosition() { Gruppe = 4, Element = 0 };

            // For NAD+BY+gln::9, NadGlnTyp is the qualifier in group 1 and NadGln the first
            // element of group 2.
            NadGlnTyp = new SegmentPosition { Gruppe = 1, Element = 0 };

            NadGln = new SegmentPosition { Gruppe = 2, Element = 0 };

            // For PRI+AAA:12.50 the price qualifier and amount are elements 0 and 1 of group 1.
            PriPreisTyp = new SegmentPosition { Gruppe = 1, Element = 0 };

            PriPreis = new SegmentPosition { Gruppe = 1, Element = 1 };

            PgiNachrichtentyp = new SegmentPosition() { Gruppe = 1, Element = 0 };

            PgiVerkaufsland = new SegmentPosition() { Gruppe = 2, Element = 0 };

            // With group 0 as the segment tag, QtyTypCode, PiaTypCode and MeaTypCode address the
            // tag itself rather than a data value.
            QtyTypCode = new SegmentPosition { Gruppe = 0, Element = 0 };

            // For QTY+21:10, QtyTyp reads qualifier 21 and QtyMenge the quantity 10 from group 1.
            QtyTyp = new SegmentPosition { Gruppe = 1, Element = 0 };

            QtyMenge = new SegmentPosition { Gruppe = 1, Element = 1 };

            // Here the order is reversed: QvrMenge is group 1, element 0 and QvrTyp comes later,
            // in group 2.
            QvrTyp = new SegmentPosition() { Gruppe = 2, Element = 0 };

            QvrMenge = new SegmentPosition() { Gruppe = 1, Element = 0 };

            PiaTypCode = new SegmentPosition { Gruppe = 0, Element = 0 };

            // For PIA, PiaTypCodeId is group 1, and group 2 holds PiaNutzwert at element 0
            // followed by PiaFeld1Code and PiaFeld2Code at elements 1 and 2.
            PiaTypCodeId = new SegmentPosition { Gruppe = 1, Element = 0 };

            PiaFeld1Code = new SegmentPosition { Gruppe = 2, Element = 1 };

            PiaFeld2Code = new SegmentPosition { Gruppe = 2, Element = 2 };

            PiaNutzwert = new SegmentPosition() { Gruppe = 2, Element = 0 };

            MeaTypCode = new SegmentPosition { Gruppe = 0, Element = 0 };

            // For MEA, MeaTypCodeId is group 1, MeaFeldCode group 2 and MeaNutzwert the second
            // element of group 3.
            MeaTypCodeId = new SegmentPosition { Gruppe = 1, Element = 0 };

            MeaFeldCode = new SegmentPosition() { Gruppe = 2, Element = 0 };

            MeaNutzwert = new SegmentPosition() { Gruppe = 3, Element = 1 };

            // RffReferenzWert and RffKatalognummer both start at group 1, element 1, the value
            // after the qualifier in RFF+ON:value, so by default they return the same text.
            RffReferenzArt = new SegmentPosition() { Gruppe = 1, Element = 0 };

            RffReferenzWert = new SegmentPosition() { Gruppe = 1, Element = 1 };

            RffKatalognummer = new SegmentPosition() { Gruppe = 1, Element = 1 };

            // For TAX+7+VAT+++:::19 the rate sits in group 5 after three empty elements, giving
            // Gruppe 5, Element 3 and the value 19.
            TaxMwStProzent = new SegmentPosition() { Gruppe = 5, Element = 3 };

            // For UNB+syntax+sender+recipient+date:time, UnbErsteller is group 2, UnbEmpfaenger
            // group 3, and creation date and time are elements 0 and 1 of group 4.
            UnbErsteller = new SegmentPosition() { Gruppe = 2, Element = 0 };

            UnbEmpfaenger = new SegmentPosition() { Gruppe = 3, Element = 0 };

            UnbErstellDatum = new SegmentPosition() { Gruppe = 4, Element = 0 };

            UnbErstellZeit = new SegmentPosition() { Gruppe = 4, Element = 1 };

            // For UNH+reference+type:a:b, UnhNachrichtenId is group 1, UnhNachrichtentyp element 0
            // of group 2 and UnhVersion element 2 of that group, the b part.
            UnhNachrichtenId = new SegmentPosition() { Gruppe = 1, Element = 0 };

            UnhNachrichtentyp = new SegmentPosition() { Gruppe = 2, Element = 0 };

            UnhVersion = new SegmentPosition() { Gruppe = 2, Element = 2 };

            // In UNT+count+reference the segment count is group 1.
            UntAnzahlSegmente = new SegmentPosition() { Gruppe = 1, Element = 0 };

            // For FTX, FtxCode is group 1, FtxAttribut0 and FtxAttribut2 are elements 0 and 2 of
            // group 3, and FtxWertPos0 to FtxWertPos2 read three text parts from group 4.
            FtxCode = new SegmentPosition() { Gruppe = 1, Element = 0 };

            FtxAttribut0 = new SegmentPosition() { Gruppe = 3, Element = 0 };

            FtxAttribut2 = new SegmentPosition() { Gruppe = 3, Element = 2 };

            FtxWertPos0 = new SegmentPosition() { Gruppe = 4, Element = 0 };

            FtxWertPos1 = new SegmentPosition() { Gruppe = 4, Element = 1 };

            FtxWertPos2 = new SegmentPosition() { Gruppe = 4, Element = 2 };

            // For IMD, ImdCode is group 1, ImdAttribut group 2, and ImdWertPos0 to ImdWertPos4
            // read elements 0 to 4 of group 3.
            ImdCode = new SegmentPosition() { Gruppe = 1, Element = 0 };

            ImdAttribut = new SegmentPosition() { Gruppe = 2, Element = 0};

            ImdWertPos0 = new SegmentPosition() { Gruppe = 3, Element = 0 };

            ImdWertPos1 = new SegmentPosition() { Gruppe = 3, Element = 1 };

            ImdWertPos2 = new SegmentPosition() { Gruppe = 3, Element = 2 };

            ImdWertPos3 = new SegmentPosition() { Gruppe = 3, Element = 3 };

            ImdWertPos4 = new SegmentPosition() { Gruppe = 3, Element = 4 };

            // Gin reads only the first element of group 2 of a GIN segment.
            Gin = new SegmentPosition() { Gruppe = 2, Element = 0 };
        }
    }
}
