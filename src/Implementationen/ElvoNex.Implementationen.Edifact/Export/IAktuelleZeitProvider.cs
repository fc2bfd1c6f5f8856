/*
 * Supplies the current time behind an interface, so callers can substitute the clock.
 */
using System;

namespace ElvoNex.Implementationen.Edifact.Export.Orders
{
    public interface IAktuelleZeitProvider
    {
        DateTime AktuelleZeit();
    }
}
