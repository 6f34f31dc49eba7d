using System;

namespace WelreTro.Metastock.Format
{
    /// <summary>
    /// One price record of a data file. Fields that the ticker's FieldBitset leaves out are not
    /// stored and read back as zero.
    /// </summary>
    public class DataRecord
    {
        public DateTime DateTime { get; set; }

        public float Open { get; set; }

        public float High { get; set; }

        public float Low { get; set; }

        public float Close { get; set; }

        public float Volume { get; set; }

        public float OpenInterest { get; set; }
    }
}
