/*
 * Class attribute holding one string of field names, stored as given without parsing.
 */
using System;

namespace GlobaleDefinitionen
{
    [AttributeUsage(AttributeTargets.Class)]
    public class IDClassAttribute : Attribute
    {
        public IDClassAttribute(string felder)
        {
            Felder = felder;
        }

        public string Felder { get; }
    }
}
