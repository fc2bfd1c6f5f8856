/*
 * Contract for parsing a file, given by name, into a list of T.
 */
using System.Collections.Generic;

namespace Implementationen
{
    public interface ICsvDateiZerleger<T>
    {
        List<T> Zerlege(string dateiname);
    }
}
