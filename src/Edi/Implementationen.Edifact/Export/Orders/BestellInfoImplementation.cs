/*
 * Service for BestellInfo records that passes both order-number queries straight to its
 * IBestellInfoMapper. The parameterless constructor gets that mapper from DatenMapperFabrik, and
 * the other takes one directly. Saving and filtering are inherited from ImplementationenBasis.
 * Unlike its HoleAlle, these two calls bind no new database access first, so the mapper uses
 * whatever access it already holds.
 */
using System.Collections.Generic;
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Export
{
    public class BestellInfoImplementation : ImplementationenBasis<BestellInfo, IBestellInfoMapper>, IBestellInfoService
    {
        public BestellInfoImplementation()
            : this(DatenMapperFabrik.Erzeuge<IBestellInfoMapper>())
        {
        }

        public BestellInfoImplementation(IBestellInfoMapper mapper)
            : base(mapper)
        {
        }

        public IList<BestellInfo> HoleBestellInfos(ServerParameter parameter, IList<int> bestellNummern)
        {
            return Mapper.HoleBestellInfoFuer(parameter, bestellNummern);
        }

        public IList<BestellInfo> HoleInfosFuerOffenenBestellungen(ServerParameter parameter, IList<int> bestellNummern)
        {
            return Mapper.HoleInfosFuerOffenenBestellungen(parameter, bestellNummern);
        }
    }
}
