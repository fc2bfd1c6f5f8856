/*
 * Converts one segment into header T1 and position T2 using shared IEdifactDaten. It also detects
 * display-article component segments and collects them, given the positions, a string map and a
 * mandant.
 */
using GlobaleDefinitionen;
using System.Collections.Generic;

namespace ElvoNex.Implementationen.Edifact.Import
{
    public interface ISegmentWandlerBasis<T1, T2>
    {
        FehlerObjekt Wandle(Segment segment, T1 kopf, T2 position, IEdifactDaten edifactDaten);
        bool IstEsEineDisplayartikelKomponente(Segment segment);

        IList<object> ErmittleDisplayartikelKomponente(Segment segment, IList<T2> position,
            IList<object> displayartikelListe, Dictionary<string, string> dictionary, byte mandant);
    }
}
