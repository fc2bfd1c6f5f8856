/*
 * Plain data holder with two byte keys and a nullable decimal mwst_proz.
 */
namespace GlobaleDefinitionen
{
    public class Mwst
    {
        public byte mwst_mandant { get; set; }
        public byte mwst_mwkz_typ { get; set; }
        public decimal? mwst_proz { get; set; }
    }
}
