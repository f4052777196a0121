namespace Galvelin.Common.Licensing.Entities
{
    /// <summary>
    /// A licensed feature: its bit value (1..128) within feature set Set (0..3).
    /// </summary>
    public class Feature
    {
        public int Id { get; set; }
        public int Set { get; set; }
    }
}
