/*
 * Joins IAbbildung with property change notification.
 */
using System.ComponentModel;

namespace GlobaleDefinitionen
{
    public interface IAbbildungBasis : IAbbildung, INotifyPropertyChanged
    {
    }
}
