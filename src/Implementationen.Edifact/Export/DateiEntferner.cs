/*
 * Deletes a file if it exists, and a missing file is not an error. Any exception from the check or
 * deletion is returned as a message in the result instead of being thrown.
 */
using System;
using System.IO;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Export
{
    /// <inheritdoc />
    public class DateiEntferner : IDateiEntferner
    {
        public FehlerObjekt Loesche(string datei)
        {
            var result = new FehlerObjekt();
            try
            {
                if (File.Exists(datei))
                    File.Delete(datei);
            }
            catch (Exception ex)
            {
                result.Add(ex.Message);
            }
            return result;
        }
    }
}
