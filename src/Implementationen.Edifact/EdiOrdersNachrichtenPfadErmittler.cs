/*
 * Supplies the directory for ORDERS message files by reading the string setting with key 5002 from
 * an option service for the given server parameters. The parameterless constructor uses the
 * standard option implementation, and the other accepts any service.
 */
using ElvoNex.Resourcen;
using Implementationen;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Export
{
    /// <summary>
    /// Ermittelt den Pfad zur Ablage der EDIORDER-Nachrichtendateien
    /// </summary>
    public class EdiOrdersNachrichtenPfadErmittler : IPfadErmittler
    {
        readonly IOptiService _OptiImplementation;

        public EdiOrdersNachrichtenPfadErmittler()
            : this(new OptiImplementation())
        {
        }

        public EdiOrdersNachrichtenPfadErmittler(IOptiService optiImplementation)
        {
            _OptiImplementation = optiImplementation;
        }

        public string ErmittlePfad(ServerParameter serverParameter)
        {
            return _OptiImplementation.HoleStringWert(serverParameter, 5002);
        }
    }
}
