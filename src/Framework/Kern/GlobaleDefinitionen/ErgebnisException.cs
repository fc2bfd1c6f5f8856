/*
 * Exception carrying a FehlerObjekt whose messages, joined by newlines, become the exception
 * message.
 */
using System;

namespace GlobaleDefinitionen
{
    public class ErgebnisException : Exception
    {
        public ErgebnisException(FehlerObjekt fehler) : base(fehler.ToString())
        {
            Fehler = fehler;
        }

        public FehlerObjekt Fehler { get; }
    }
}
