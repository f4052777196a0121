/*
 * Plain record for a coding file: an integer id, an abbreviation and a title.
 */
namespace Falcon
{
    using Galvelin.Common;

    internal class CodingFile
    {
        public int Id { get; set; }

        public string Abbreviation { get; set; }

        public string Title { get; set; }
    }
}
