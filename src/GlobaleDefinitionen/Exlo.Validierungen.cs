
/*
 * Supplies the single shared ExloPruefung that Exlo's error lookups use.
 */
namespace GlobaleDefinitionen
{
   public partial class Exlo: AbbildungBasis
   {
      private static readonly IPruefung _Pruefung = new ExloPruefung();
   }
}
