/*
 * Writes the ENV line that opens a FUN envelope: the tag, MansIlNummer, LiefIlNummer and a fixed
 * "1", all quoted, then IstEinTest unquoted.
 */
using System.Security.AccessControl;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Export.Orders.FUN
{
	public class EnvSegment : ISegment
	{
		private readonly EdiBestellung _EdiBestellung;
		/// <summary>
		/// Written exactly as set; if it is left null, the last field comes out empty.
		/// </summary>
		public string IstEinTest { get; set; }

		public EnvSegment(EdiBestellung ediBestellung)
		{
			_EdiBestellung = ediBestellung;
		}

		public string SchreibeElement()
		{
			return string.Format("\"{0}\",\"{1}\",\"{2}\",\"{3}\",{4}", "ENV", _EdiBestellung.MansIlNummer(),
				_EdiBestellung.LiefIlNummer(), "1", IstEinTest);
		}
	}
}
