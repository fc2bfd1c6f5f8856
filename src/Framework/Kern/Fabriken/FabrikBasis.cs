/*
 * Type-keyed factory base: derived classes register one creator per interface type, and Erzeuge
 * looks up the requested type and runs its creator.
 */
using System;
using System.Collections.Generic;

namespace GlobaleDefinitionen.Fabriken
{
    public abstract class FabrikBasis : IFabrik
    {
        private readonly Dictionary<Type, Func<object, object>> _Erzeuger = new Dictionary<Type, Func<object, object>>();

        protected void _Registriere<T>(Func<object, T> erzeuger) where T : class
        {
            // Registering a type again replaces the earlier creator.
            _Erzeuger[typeof(T)] = parameter => erzeuger(parameter);
        }

        public T Erzeuge<T>() where T : class
        {
            return Erzeuge<T>(null);
        }

        public T Erzeuge<T>(object parameter) where T : class
        {
            // Unregistered types return null rather than throwing, and Erzeuge<T>() passes a null
            // parameter.
            return _Erzeuger.TryGetValue(typeof(T), out var erzeuger) ? (T)erzeuger(parameter) : null;
        }
    }
}
