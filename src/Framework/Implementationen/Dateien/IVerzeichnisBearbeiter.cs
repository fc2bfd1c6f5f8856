/*
 * Walks a folder's files by pattern and reports each full path through an event.
 */
using System;

namespace Implementationen
{
    public interface IVerzeichnisBearbeiter
    {
        event EventHandler<string> MeldeAktuelleDatei;
        void Durchlaufe(string ordner, string muster);
    }
}
