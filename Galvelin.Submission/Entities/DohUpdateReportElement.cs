/*
 * Collects twelve person fields into a fixed object array through write-only properties, so each
 * named setter fills one slot of Items by position.
 */
namespace Galvelin.Submission.Entities
{
    public class DohUpdateReportElement
    {
        public object EmiratesIdNumber { set => Items[0] = value; }
        public object UnifiedNumber { set => Items[1] = value; }
        public object PassportNumber { set => Items[2] = value; }
        public object FirstNameEn { set => Items[3] = value; }
        public object MiddleNameEn { set => Items[4] = value; }
        public object LastNameEn { set => Items[5] = value; }
        public object FirstNameAr { set => Items[6] = value; }
        public object MiddleNameAr { set => Items[7] = value; }
        public object LastNameAr { set => Items[8] = value; }
        public object BirthDate { set => Items[9] = value; }
        public object NationalityCode { set => Items[10] = value; }
        public object CityCode { set => Items[11] = value; }

        /// <summary>
        /// Slot order follows the setters, from 0 for EmiratesIdNumber to 11 for CityCode; slots
        /// never assigned keep the default null, and values can only be read back through this
        /// array.
        /// </summary>
        public object[] Items = new object[12];
    }
}
