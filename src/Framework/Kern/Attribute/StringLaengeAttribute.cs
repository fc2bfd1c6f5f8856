/*
 * Attaches a length number to a property or field; nothing here checks strings against it.
 */
using System;

namespace GlobaleDefinitionen
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class StringLaengeAttribute : Attribute
    {
        public StringLaengeAttribute(int laenge)
        {
            Laenge = laenge;
        }

        public int Laenge { get; }
    }
}
