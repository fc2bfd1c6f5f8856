/*
 * Sets the BTE export file name to mandant, supplier, "ORDERS" and the current time to the second,
 * as in M_L_ORDERS_yyyyMMddHHmmss.EDI.
 */
using Implementationen;
using GlobaleDefinitionen;
using System;

namespace ElvoNex.Implementationen.Edifact.Export.Orders.BTE
{
    public class DateinamenErstellerBte : DateinamenErstellerBasis
    {
        protected override void _LegeDateinamenFest()
        {
            _Dateiname = String.Format("{0}_{1}_ORDERS_{2}.EDI",_Mandant, _Lieferant, DatumsBereitsteller.Jetzt().ToString("yyyyMMddHHmmss"));
        }
    }
}
