/*
 * Parameter metadata in which every property, including the mode and result flags, is a string.
 */
using System.Xml.Serialization;

namespace Common
{
    public interface IParameter
    {
        string DataType { get; set; }
        string UserDefinedTypeName { get; set; }
        string CharacterMaximumLength { get; set; }
        string NumericPrecision { get; set; }
        string NumericScale { get; set; }
        string DateTimePrecision { get; set; }
        string ParameterMode { get; set; }
        /// <summary>
        /// IsResult is text rather than a bool, so comparisons must treat it as a string.
        /// </summary>
        string IsResult { get; set; }
        string AsLocator { get; set; }
    }
}
