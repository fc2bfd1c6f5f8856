using ElvoNex.Datenzugriff;

namespace ElvoNex.Implementationen.Edifact
{
    /// <summary>
    /// Key generator for "ordk" keys, used for new OrdRsp heads.
    /// </summary>
    public class OrdkSchluesselGenerator : SchluesselGenerator
	{
		public OrdkSchluesselGenerator() : base( "ordk" ) { }
	}
}
