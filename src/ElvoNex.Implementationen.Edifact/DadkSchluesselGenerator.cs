/*
 * Key generator for despatch advice headers that passes "dadk" to the base generator.
 */
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact
{
    public class DadkSchluesselGenerator : SchluesselGenerator
    {
        public DadkSchluesselGenerator():base("dadk")
        {
        }
    }
}
