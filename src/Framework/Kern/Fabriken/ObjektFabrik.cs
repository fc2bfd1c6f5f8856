/*
 * Static factory with a fixed table: IDateiBasisOperationen yields a new DateiBasisOperationen per
 * call, and any other type yields null.
 */
using System;
using System.Collections.Generic;

namespace Implementationen
{
    public static class ObjektFabrik
    {
        private static readonly Dictionary<Type, Func<object>> _Erzeuger = new Dictionary<Type, Func<object>>
        {
            [typeof(IDateiBasisOperationen)] = () => new DateiBasisOperationen()
        };

        public static T Erzeuge<T>() where T : class
        {
            return _Erzeuger.TryGetValue(typeof(T), out var erzeuger) ? (T)erzeuger() : null;
        }
    }
}
