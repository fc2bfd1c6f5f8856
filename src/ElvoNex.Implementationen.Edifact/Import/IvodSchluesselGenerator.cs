/*
 * Key generator created with the name "ivod"; `InvoicImplementation` uses it for new header keys.
 */
using ElvoNex.Datenzugriff;

namespace ElvoNex.Implementationen.Edifact
{
    public class IvodSchluesselGenerator: SchluesselGenerator    
    {
	    public IvodSchluesselGenerator() : base("ivod")
	    {
	    }
    }
}
