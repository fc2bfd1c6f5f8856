/*
 * Creates mapper instances through one static, replaceable factory delegate per mapper interface.
 * Erzeuge<T> picks the delegate by comparing T with each interface type, and Reset sets every
 * delegate back to its default constructor.
 */
using ElvoNex.Datenzugriff;
using System;

namespace ElvoNex.Implementationen.Edifact
{
    public class DatenMapperFabrik
    {
        /// <summary>
        /// The delegates are internal and static, so code in the same assembly can swap one, and
        /// the change holds for every caller until Reset runs.
        /// </summary>
        internal static Func<IBestellInfoMapper> _BestellInfoMapper = () => new BestellInfoMapper();
        internal static Func<IDadkMapper> _DadkMapper = () => new DadkMapper();
        internal static Func<IDadpMapper> _DadpMapper = () => new DadpMapper();
        internal static Func<IEdiBestellungPositionMapper> _EdiBestellungPositionMapper = () => new EdiBestellungPositionMapper();
        internal static Func<IExloMapper> _ExloMapper = () => new ExloMapper();
        internal static Func<IOrdkMapper> _OrdkMapper = () => new OrdkMapper();
        internal static Func<IOrdpMapper> _OrdpMapper = () => new OrdpMapper();

        public static void Reset()
        {
            _BestellInfoMapper = () => new BestellInfoMapper();
            _DadkMapper = () => new DadkMapper();
            _DadpMapper = () => new DadpMapper();
            _EdiBestellungPositionMapper = () => new EdiBestellungPositionMapper();
            _ExloMapper = () => new ExloMapper();
            _OrdkMapper = () => new OrdkMapper();
            _OrdpMapper = () => new OrdpMapper();
        }

        public static T Erzeuge<T>()
        {
            // T must be the interface type itself; a concrete type such as DadkMapper matches no
            // branch and throws NotSupportedException with the type's name. Each call invokes the
            // delegate, so the default delegates return a new instance every time.
            if (typeof(T) == typeof(IBestellInfoMapper))
                return (T)_BestellInfoMapper();
            if (typeof(T) == typeof(IDadkMapper))
                return (T)_DadkMapper();
            if (typeof(T) == typeof(IDadpMapper))
                return (T)_DadpMapper();
            if (typeof(T) == typeof(IEdiBestellungPositionMapper))
                return (T)_EdiBestellungPositionMapper();
            if (typeof(T) == typeof(IExloMapper))
                return (T)_ExloMapper();
            if (typeof(T) == typeof(IOrdkMapper))
                return (T)_OrdkMapper();
            if (typeof(T) == typeof(IOrdpMapper))
                return (T)_OrdpMapper();
            throw new NotSupportedException(typeof(T).ToString());
        }
    }
}
