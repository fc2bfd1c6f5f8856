/*
 * Class attribute giving write rights; when Writeable is not set, it defaults to ReadWrite, the
 * enum's zero value.
 */
using System;

namespace GlobaleDefinitionen
{
    public enum KlassenlayoutRights
    {
        ReadWrite,
        ReadOnly
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class KlassenlayoutAttribute : Attribute
    {
        public KlassenlayoutRights Writeable { get; set; }
    }
}
