/*
 * Service over Bkop records that gets its data access from an IBkopMapper, BkopMapper unless one
 * is injected.
 */
using System;
using ElvoNex;
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;

namespace Implementationen
{
    public class BkopImplementation : ImplementationenBasis<Bkop, IBkopMapper>, IBkopService
    {
        public BkopImplementation()
            : this(new BkopMapper())
        {
        }

        public BkopImplementation(IBkopMapper mapper)
            : base(mapper)
        {
        }

        /// <summary>
        /// Mapper exceptions are logged with the user id and returned as a FehlerObjekt carrying
        /// the message; success returns a FehlerObjekt built without arguments.
        /// </summary>
        public FehlerObjekt AktualisiereEdiDateiInfos(ServerParameter parameter, int bestNr, string dateiName, string auftragsNr)
        {
            try
            {
                Mapper.AktualisiereEdiDateiInfos(parameter, bestNr, dateiName, auftragsNr);
                return new FehlerObjekt();
            }
            catch (Exception ex)
            {
                LogSchreiber.SchreibeException(ex, parameter.UserId, nameof(BkopImplementation));
                return new FehlerObjekt(ex.Message);
            }
        }
    }
}
