/*
 * Writes the single CSV header line of the FUN order format: the quoted "KOP" tag and constant
 * codes, order number, order date, supplier, MansIlNummer and branch GLNs, delivery date and
 * MansHausWaer, with empty fields kept as placeholders.
 */
using System;
using Implementationen;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Export.Orders.FUN
{
    public class KopSegment : ISegment
    {
        readonly EdiBestellung _Bestellung;

        public KopSegment(EdiBestellung bestellung)
        {
            _Bestellung = bestellung;
        }

        public string SchreibeElement()
        {
            // Dates are unquoted eight-digit yyyyMMdd values, and a missing order date becomes the
            // current date.
            return string.Format("\"KOP\",\"220\",\"{0}\",{1},\"6\",\"\",,\"{2}\",\"{3}\",\"{4}\",{5},,,\"{6}\"",
                                 _Bestellung.Auftragsnr(),
                                 _FormatiereDatum(_Bestellung.Auftragsdatum() ?? DatumsBereitsteller.Jetzt()),
                                 _Bestellung.LiefIlNummer(),
                                 _Bestellung.MansIlNummer(),
                                 _Bestellung.FiliIlNummer(),
                                 _FormatiereDatum(_Bestellung.LiefZeit()),
                                 _Bestellung.MansHausWaer()
                );
        }

        string _FormatiereDatum(DateTime datum)
        {
            return datum.ToString("yyyyMMdd");
        }
    }
}
