/*
 * Property attribute carrying layout flags (system read-only, key, Mandant, mandatory) and a
 * Scale; unset flags default to false and Scale to 0.
 */
using System;

namespace GlobaleDefinitionen
{
    [AttributeUsage(AttributeTargets.Property)]
    public class FieldLayoutAttribute : Attribute
    {
        public bool IsSystemReadonly { get; set; }

        public bool IsKey { get; set; }

        public bool IsMandant { get; set; }

        public bool Mandatory { get; set; }

        public int Scale { get; set; }
    }
}
