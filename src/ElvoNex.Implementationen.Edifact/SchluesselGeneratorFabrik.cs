/*
 * Creates one of three key generators for a requested generator type through replaceable static
 * delegates; Reset restores the delegates that build the default generators.
 */
using System;
using ElvoNex.Datenzugriff;

namespace ElvoNex.Implementationen.Edifact
{
    public class SchluesselGeneratorFabrik
    {
        /// <summary>
        /// Internal, so code with internal access can swap in other generators; each delegate call
        /// builds a new instance.
        /// </summary>
        internal static Func<ISchluesselGenerator> _OrdkSchluesselGenerator = () => new OrdkSchluesselGenerator();
        internal static Func<ISchluesselGenerator> _DadkSchluesselGenerator = () => new DadkSchluesselGenerator();
        internal static Func<ISchluesselGenerator> _IvodSchluesselGenerator = () => new IvodSchluesselGenerator();
       
        public static void Reset()
        {
            _OrdkSchluesselGenerator = () => new OrdkSchluesselGenerator();
            _DadkSchluesselGenerator = () => new DadkSchluesselGenerator();
            _IvodSchluesselGenerator = () => new IvodSchluesselGenerator();
        }

        public static ISchluesselGenerator ErzeugeSchluesselgenerator(Type typ)
        {
            if (typ == typeof(OrdkSchluesselGenerator))
                return _OrdkSchluesselGenerator();
            if (typ == typeof(DadkSchluesselGenerator))
                return _DadkSchluesselGenerator();
            if (typ == typeof(IvodSchluesselGenerator))
                return _IvodSchluesselGenerator();

            // Matching is by exact type, so any other type ends here; a null typ makes
            // typ.ToString() throw a NullReferenceException instead.
            throw new NotSupportedException(typ.ToString());
        }     
    }
}
