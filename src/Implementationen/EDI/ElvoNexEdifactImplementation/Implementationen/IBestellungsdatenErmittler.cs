/*
 * Gathers the data for a list of order numbers and returns an object that then builds EDI messages
 * from that data.
 */
using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Export
{
    public interface IBestellungsdatenErmittler
    {
        IEdiNachrichtenErsteller ErmittleBestellungsdaten(ServerParameter parameter, List<int> bestellNummern);
    }
}
