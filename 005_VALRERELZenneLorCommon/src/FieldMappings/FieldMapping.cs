using System;

namespace VALREREL.ZenneLor.Common.FieldMappings
{
    /// <summary>
    /// A named field with its default value, maximum length and precision.
    /// </summary>
    [Serializable()]
    public class FieldMapping
    {
        public string Name { get; set; }
        public string DefaultValue { get; set; }
        public int MaxLength { get; set; }
        public int Precision { get; set; }
    }
}
