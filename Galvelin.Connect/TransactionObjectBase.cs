namespace Galvelin.Connect
{
    /// <summary>
    /// Base of every transaction part: the id it is stored under and its deletion mark.
    /// </summary>
    public abstract class TransactionObjectBase
    {
        public string UniqueId { get; set; }
        public bool IsDeleted { get; set; }
    }
}
