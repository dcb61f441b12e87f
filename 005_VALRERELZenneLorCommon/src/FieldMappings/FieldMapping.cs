using System;

namespace VALREREL.ZenneLor.Common.FieldMappings
{
    /// <summary>
    /// A named field with its default value, maximum length and precision, and the value it is
    /// mapped to (for an output field, the column chosen to receive it).
    /// </summary>
    [Serializable()]
    public class FieldMapping
    {
        public string Name { get; set; }
        public string DefaultValue { get; set; }
        public int MaxLength { get; set; }
        public int Precision { get; set; }
        public string Value { get; set; }
    }
}
