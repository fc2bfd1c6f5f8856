namespace ElvoNex.GlobaleDefinitionen.Artikelverwaltung.Abbildungen.Artikel
{
    // The supplier discount of the article master; the module only carries it on Ordp.
    public class LieferantenRabatt
    {
    }
}
