/*
 * Builds EDIFACT file names in a fixed sequence. Erstelle validates the server parameters, client
 * ILN, supplier GLN and file number, and stores them in protected fields. It then clears the name,
 * waits one second and calls the subclass's _LegeDateinamenFest, which must write _Dateiname; that
 * value is returned.
 */
using System;
using System.IO;
using System.Threading;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact
{
  public abstract class DateinamenErstellerBasis : IDateinamenErsteller
  {
    #region Member

    protected ServerParameter _ServerParameter;
    protected string _Lieferant;
    protected int _DateiNr;
    protected string _Mandant;

    protected string _Dateiname;

    #endregion

    #region Properties

    protected string _Format { get; set; }

    #endregion

    #region IDateinamenErsteller Member

    /// <summary>
    /// Fields are overwritten on each call, so a subclass sees only the current call's values.
    /// </summary>
    public string Erstelle(ServerParameter parameter, string mandant, string lieferant, int dateiNr)
    {
      _Initialisiere(parameter, mandant, lieferant, dateiNr);
      _ErstelleDateinamen();
      return _Dateiname;
    }

    #endregion

    #region geschützte Methoden
    private void _Initialisiere(ServerParameter serverParameter, string mandant, string lieferant, int dateiNr)
    {
      _PruefeParameter(serverParameter, mandant, lieferant, dateiNr);
      _ServerParameter = serverParameter;
      _Lieferant = lieferant;
      _DateiNr = dateiNr;
      _Mandant = mandant;

      // Cleared so a subclass that sets nothing yields an empty name rather than the previous
      // call's name.
      _Dateiname = String.Empty;
    }

    protected virtual void _PruefeParameter(ServerParameter serverParameter, string mandant, string lieferant, int dateiNr)
    {
      if (serverParameter == null)
      {
        throw new ArgumentNullException("serverParameter");
      }

      if (String.IsNullOrEmpty(lieferant))
      {
        throw new InvalidDataException("Die Gln für den Lieferant ist nicht vorhanden.");
      }

      // Only 0 is rejected; negative numbers pass.
      if (dateiNr == 0)
      {
        throw new InvalidDataException("Die Dateinr ist nicht vorhanden.");
      }

      if (String.IsNullOrEmpty(mandant))
      {
        throw new InvalidDataException("Die ILN des Mandanten ist nicht vorhanden.");
      }
    }

    protected virtual void _ErstelleDateinamen()
    {
      // Damit es nur, wenn mehrer Dateien erstellt werden, es keine doppelten Dateinamen gibt
      Thread.Sleep(1000);
      _LegeDateinamenFest();
    }

    /// <summary>
    /// Must assign _Dateiname from the fields set by _Initialisiere.
    /// </summary>
    protected abstract void _LegeDateinamenFest();
    #endregion
  }
}
