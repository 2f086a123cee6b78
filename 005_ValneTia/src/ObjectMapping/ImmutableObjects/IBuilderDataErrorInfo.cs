namespace ValneTia.ObjectMapping.ImmutableObjects
{
    /// <summary>
    /// An IDataErrorInfo version pertaining to ValneTia's IBuilder
    /// </summary>
    public interface IBuilderDataErrorInfo
    {
        /// <summary>
        /// Gets the error message for the data bound in the UI. Normally this is formatted similarly
        /// such as 'Property' is invalid, where the Property is formatted based off BaseObject.FormatPropertyName
        /// </summary>
        string Error { get; }

        /// <summary>
        /// Returns the error for one column or property, or null when it is valid.
        /// </summary>
        string this[string columnName] { get; }
    }
}
