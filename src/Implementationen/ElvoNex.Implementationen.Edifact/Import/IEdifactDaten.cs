/*
 * Conversion state passed to segment converters: server parameters, a header-conversion flag, the
 * table field, the currency, MwStProzent, the segment count and a free-form property dictionary.
 */
using GlobaleDefinitionen;
using System.Collections.Generic;

namespace ElvoNex.Implementationen.Edifact.Import
{
    public interface IEdifactDaten
    {
        ServerParameter ServerParameter { get; set; }
        bool KopfWirdGewandelt { get; set; }
        string Tabellenfeld { get; set; }
        string Waehrung { get; set; }
        decimal? MwStProzent { get; set; }
        int AnzahlSegmente { get; set; }
        Dictionary<string, object> Eigenschaften { get; set; }
    }
}
