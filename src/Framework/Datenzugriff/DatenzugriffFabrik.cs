/*
 * Factory that knows only IDbZugriff: it builds one from a session of a new default
 * DbSessionFactory and throws NotSupportedException for any other type.
 */
using System;

namespace ElvoNex.Datenzugriff
{
    public static class DatenzugriffFabrik
    {
        public static T Erzeuge<T>()
        {
            if (typeof(T) == typeof(IDbZugriff))
            {
                return (T)new DbSessionFactory().CreateSession().ErzeugeDbZugriff();
            }

            throw new NotSupportedException(typeof(T).ToString());
        }
    }
}
