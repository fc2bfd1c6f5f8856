/*
 * Service over Bpag records whose data access comes from an IBpagMapper, BpagMapper by default.
 */
using System;
using ElvoNex;
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;

namespace Implementationen
{
    public class BpagImplementation : ImplementationenBasis<Bpag, IBpagMapper>, IBpagService
    {
        public BpagImplementation()
            : this(new BpagMapper())
        {
        }

        public BpagImplementation(IBpagMapper mapper)
            : base(mapper)
        {
        }

        /// <summary>
        /// Unlike the Bkop variant no auftragsNr is passed; failures are logged and come back as a
        /// FehlerObjekt with the exception message, success as an empty FehlerObjekt.
        /// </summary>
        public FehlerObjekt AktualisiereEdiDateiInfos(ServerParameter parameter, int bestNr, string dateiName)
        {
            try
            {
                Mapper.AktualisiereEdiDateiInfos(parameter, bestNr, dateiName);
                return new FehlerObjekt();
            }
            catch (Exception ex)
            {
                LogSchreiber.SchreibeException(ex, parameter.UserId, nameof(BpagImplementation));
                return new FehlerObjekt(ex.Message);
            }
        }
    }
}
