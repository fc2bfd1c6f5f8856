/*
 * Declares creating a directory only if it is missing; PfadErsteller implements it.
 */
namespace Implementationen
{
    public interface IPfadErsteller
    {
        void ErstellePfadWennErNichtExistiert(string pfad);
    }
}
