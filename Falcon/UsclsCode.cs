namespace Falcon
{
    /// <summary>
    /// USCLS dental record: DefaultCode fields plus the tooth number flag.
    /// </summary>
    public class UsclsCode : DefaultCode
    {
        /// <summary>
        /// This flag indicates whether the tooth number is required to the code or not.
        /// </summary>
        public bool IsToothNoRequired { get; set; }
    }
}
