namespace SYCON.net_XML_to_Siemens_SCL_Converter
{
    /// <summary>
    /// How the converter names the variables of a data block.
    /// </summary>
    public enum VariableNamingEnum
    {
        /// <summary>Module name + variable name.</summary>
        WithModuleName,

        /// <summary>Variable name alone.</summary>
        WithoutModuleName
    }
}
