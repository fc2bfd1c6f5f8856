/*
 * Defines four severity values, 0 to 3. The English and German aliases share the numbers of Info,
 * Warn and Error, so comparisons treat them as equal.
 */
namespace ElvoNex
{
    public enum LogLevel
    {
        Info = 0,
        INFO = Info,
        Hinweis = Info,
        Warn = 1,
        WARN = Warn,
        Warning = Warn,
        Warnung = Warn,
        Error = 2,
        ERROR = Error,
        Fehler = Error,
        FehlerHaeufig = 3
    }
}
