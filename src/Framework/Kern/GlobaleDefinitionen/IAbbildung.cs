/*
 * Common shape of mapped data objects: a comparable mark, a key, a label, an ID dictionary of
 * named key values and an edit status.
 */
using System;
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    public interface IAbbildung
    {
        IComparable Kennzeichen { get; }

        object Schluessel { get; }

        string Bezeichnung { get; }

        Dictionary<string, object> ID { get; }

        ElementStatus Status { get; set; }
    }
}
