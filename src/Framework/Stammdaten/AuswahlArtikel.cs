/*
 * Flat record for one selectable article row: the EAN and its keys together with the supplier key,
 * the supplier GLN and the two availability strings.
 */
namespace GlobaleDefinitionen
{
    public class AuswahlArtikel
    {
        public string Ean { get; set; }

        public int KeyAgru { get; set; }

        public byte KeyAaus { get; set; }

        public byte PosRef { get; set; }

        public int KeyLief { get; set; }

        public string LieferantenGln { get; set; }

        public string LieferbarVon { get; set; }

        public string LieferbarBis { get; set; }
    }
}
