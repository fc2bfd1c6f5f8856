/*
 * Service over Bpar records whose data access comes from an IBparMapper, BparMapper by default.
 */
using System;
using ElvoNex;
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;

namespace Implementationen
{
    public class BparImplementation : ImplementationenBasis<Bpar, IBparMapper>, IBparService
    {
        public BparImplementation()
            : this(new BparMapper())
        {
        }

        public BparImplementation(IBparMapper mapper)
            : base(mapper)
        {
        }

        /// <summary>
        /// Wraps the mapper update so exceptions never reach the caller: they are logged with the
        /// user id and returned as a FehlerObjekt holding the message.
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
                LogSchreiber.SchreibeException(ex, parameter.UserId, nameof(BparImplementation));
                return new FehlerObjekt(ex.Message);
            }
        }
    }
}
