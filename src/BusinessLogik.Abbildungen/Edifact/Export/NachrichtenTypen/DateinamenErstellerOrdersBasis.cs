/*
 * Builds the ORDERS export file name from mandant, supplier, a file number zero-padded to five
 * digits and the current time to the second; e.g. mandant 3, supplier 77, number 42 gives
 * 3_77_00042_ORDERS_ followed by fourteen timestamp digits and .EDI.
 */
using ElvoNex.Datenzugriff;
using Implementationen;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Export.NachrichtenTypen
{
    public class DateinamenErstellerOrdersBasis : DateinamenErstellerBasis
    {
        protected override void _LegeDateinamenFest()
        {
            _Dateiname = string.Format(
                "{0}_{1}_{2:00000}_ORDERS_{3}.EDI"
                , _Mandant
                , _Lieferant
                , _DateiNr
                , DatumsBereitsteller.Jetzt().ToString("yyyyMMddHHmmss"));
        }
    }
}
