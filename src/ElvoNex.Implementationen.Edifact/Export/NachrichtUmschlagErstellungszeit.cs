/*
 * Writes a date and time element as yyMMdd and HHmm joined by ":". For example, 14:05 gives a time
 * part of "1405".
 */
using System;

namespace ElvoNex.Implementationen.Edifact.Export
{
    public class NachrichtUmschlagErstellungszeit : DatenElement
    {
        public NachrichtUmschlagErstellungszeit(DateTime dateTime)
        : base()
        {
            _Elemente.Add(dateTime.ToString("yyMMdd"));
            _Elemente.Add(dateTime.ToString("HHmm"));
        }
    }
}
