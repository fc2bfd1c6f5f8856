using System;
using Implementationen;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Export.Orders.FUN
{
    /// <summary>
    ///     FUN Format: ORDER_YYYYMMDDHHMMSS.CSV
    /// </summary>
    public class DateinamenErstellerFun : DateinamenErstellerBasis
    {
        /// <summary>
        /// Legt den Dateinamen fest.
        /// </summary>
        protected override void _LegeDateinamenFest()
        {
            // The name has second resolution, so two files created within the same second get the
            // same name.
            _Dateiname = String.Format("ORDER_{0}.CSV", DatumsBereitsteller.Jetzt().ToString("yyyyMMddHHmmss"));
        }
    }
}
