/*
 * Formats log lines and writes them to standard error. Both SchreibeException overloads lead into
 * SchreibeLogEintrag, which adds the local time, the level name, the process point and the user id
 * to the text. The FehlerObjekt variant writes a line only when an error is present. It returns
 * the object it was given, so a caller can log and return it in one expression.
 */
using System;
using GlobaleDefinitionen;

namespace ElvoNex
{
    public static class LogSchreiber
    {
        public static void SchreibeLogEintrag(LogLevel logLevel, string text, string userId, string prozessStelle, Exception exception = null)
        {
            // Alias values such as Fehler or Warnung are numerically equal to Error or Warn, so
            // _Name prints ERROR or WARN for them. When an exception is given, its ToString
            // output, including the stack trace, goes on a new line after the text.
            var zeile = string.Format("{0:yyyy-MM-dd HH:mm:ss} [{1}] {2} ({3}): {4}", DateTime.Now, _Name(logLevel), prozessStelle, userId, text);
            if (exception != null)
            {
                zeile += Environment.NewLine + exception;
            }
            Console.Error.WriteLine(zeile);
        }

        public static void SchreibeException(Exception exception, string userId, string prozessStelle = "")
        {
            SchreibeException(LogLevel.Error, exception, userId, prozessStelle);
        }

        public static void SchreibeException(LogLevel logLevel, Exception exception, string userId, string prozessStelle)
        {
            // With a null exception the message is null, and string.Format renders it as an empty
            // text.
            SchreibeLogEintrag(logLevel, exception?.Message, userId, prozessStelle, exception);
        }

        public static FehlerObjekt SchreibeLogEintragUndGebeFehlerObjektZurueck(ServerParameter parameter, FehlerObjekt fehler)
        {
            if (fehler != null && fehler.HatFehler())
            {
                // A null parameter still logs the error, with a null user id.
                SchreibeLogEintrag(LogLevel.Error, fehler.ToString(), parameter?.UserId, "IPOS");
            }
            return fehler;
        }

        private static string _Name(LogLevel logLevel)
        {
            switch (logLevel)
            {
                case LogLevel.Info: return "INFO";
                case LogLevel.Warn: return "WARN";
                case LogLevel.Error: return "ERROR";
                // Level 3 (FehlerHaeufig) and any other value cast to LogLevel end up here.
                default: return "FEHLER_HAEUFIG";
            }
        }
    }
}
