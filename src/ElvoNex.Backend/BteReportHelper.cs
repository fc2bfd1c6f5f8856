namespace ElvoNex.Implementationen.Edifact
{
    using System;

    /// <summary>
    /// Diese statische Klasse enthält Hilfsmethoden zum Generieren von Daten
    /// in das Berichtsformate für den BTE-Report
    /// </summary>
    public static class BteReportHelper
    {
        /// <summary>
        /// Liefert einen Zeichenkette aus einer nummerischen Menge
        /// </summary>
        /// <param name="wert">Menge</param>
        /// <returns>Zeichenkette</returns>
        public static string FormatiereMengeNumerisch(int wert)
        {
            // The sign goes after the number. For example, -5 gives "5-", 12 gives "12+" and 0
            // gives "0+". int.MinValue makes Math.Abs throw OverflowException.
            return string.Format("{0}{1}", Math.Abs(wert), Math.Sign(wert) == -1 ? "-" : "+");
        }

        /// <summary>
        /// Liefert einen Zeichenkette aus einer nummerischen Preis
        /// </summary>
        /// <param name="wert">Preis</param>
        /// <returns>Zeichenkette</returns>
        public static string FormatierePreisNumerisch(Decimal wert)
        {
            // The value is rounded to two decimals and then the separator is removed, whether the
            // culture uses '.' or ','. So 12.5 gives "1250" and -3.456 gives "-346".
            return wert.ToString("F2").Replace(".", string.Empty).Replace(",", string.Empty);
        }

        public static string FormatiereDatum(DateTime wert)
        {
            // The time of day is dropped. Midnight and 23:59 of the same day give the same eight
            // digits.
            return wert.ToString("yyyyMMdd");
        }

        public static string FormatiereInt(int? wert)
        {
            // Null gives an empty string. Negative values keep a leading minus, unlike the
            // quantity format.
            if (wert.HasValue)
                return wert.Value.ToString("G");

            return "";
        }
    }
}
