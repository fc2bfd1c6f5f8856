/*
 * Loads the EDI order positions for a list of order numbers. It fetches the order infos, then
 * sorts each number into one of two lists, depending on whether its info has
 * lein_benutze_sortiment_ean set. It loads positions for each list through its own mapper call and
 * joins the results. The two lists are instance fields that each call resets, so an instance holds
 * the lists of its latest call.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GlobaleDefinitionen;
using System.ServiceModel;
using System.Linq;
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen.Extensions;
using Implementationen;

namespace ElvoNex.Implementationen.Edifact.Export
{
  public class EdiBestellungPositionImplementation : ImplementationenBasis<EdiBestellungPosition, IEdiBestellungPositionMapper>, IEdiBestellungPositionService
  {
    private IList<int> _BestellNummernMitSortimentEan;
    private IList<int> _BestellNummern;
    private readonly IBestellInfoService _BestellInfoService;
    private IList<BestellInfo> _BestellInfos;

    public EdiBestellungPositionImplementation()
      : this(DatenMapperFabrik.Erzeuge<IEdiBestellungPositionMapper>(), new BestellInfoImplementation())
    {
    }

    public EdiBestellungPositionImplementation(IEdiBestellungPositionMapper mapper,
      IBestellInfoService bestellInfoService)
      : base(mapper)
    {
      _BestellInfoService = bestellInfoService;
      // The lists are created here so that they exist before any call.
      _InitialisiereListen();
    }

    /// <summary>
    /// This constructor does not create the lists; LadeBestellungPositionen creates them at the
    /// start of each call.
    /// </summary>
    public EdiBestellungPositionImplementation(IEdiBestellungPositionMapper mapper, IDbSessionFactory sessionFactory)
      : base(mapper, sessionFactory)
    {
      _BestellInfoService = new BestellInfoImplementation();
    }

    [OperationBehavior(Impersonation = ImpersonationOption.Allowed)]
    public ObservableCollection<EdiBestellungPosition> LadeBestellungPositionen(ServerParameter serverParameter,
      List<int> bestellNummern)
    {
      // A null or empty list returns an empty collection without calling the info service or the
      // mapper.
      if (bestellNummern == null || !bestellNummern.Any())
      {
        return new ObservableCollection<EdiBestellungPosition>();
      }
      // The lists are reset before filling, so numbers from an earlier call are not loaded again.
      _InitialisiereListen();
      _BestellInfos = _BestellInfoService.HoleBestellInfos(serverParameter, bestellNummern);
      foreach (var bestellNummer in bestellNummern)
      {
        _FuegeInDieBestellNummerListeEin(bestellNummer);
      }
      return _ErzeugeBestellPositionen(serverParameter);
    }

    private void _InitialisiereListen()
    {
      _BestellNummernMitSortimentEan = new List<int>();
      _BestellNummern = new List<int>();
    }

    private void _FuegeInDieBestellNummerListeEin(int bestnr)
    {
      // If no info matches the number, the first info with lein_key_lief 0 is used as a default.
      // If neither exists, the number is dropped and none of its positions are loaded.
      var bestellInfo = _BestellInfos.FirstOrDefault(x => x.bkop_bestnr == bestnr)
        ??
          _BestellInfos.FirstOrDefault(x => x.lein_key_lief == 0);

      if (bestellInfo == null)
      {
        return;
      }

      if (bestellInfo.lein_benutze_sortiment_ean)
      {
        _BestellNummernMitSortimentEan.Add(bestnr);
      }
      else
      {
        _BestellNummern.Add(bestnr);
      }
    }

    private ObservableCollection<EdiBestellungPosition> _ErzeugeBestellPositionen(ServerParameter serverParameter)
    {
      var ediBestellungPositionen = Mapper.LadeBestellungPositionen(serverParameter, _BestellNummern);
      var ediBestellungPositionenMitSortimentEan = Mapper.LadeBestellungPositionenFuerSortimentEan(serverParameter, _BestellNummernMitSortimentEan);

      // The result lists the standard positions first, followed by the sortiment EAN positions.
      ediBestellungPositionen.AddRange(ediBestellungPositionenMitSortimentEan);
      return ediBestellungPositionen;
    }
  }
}
