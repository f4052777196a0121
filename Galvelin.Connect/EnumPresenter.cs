using System;

namespace Galvelin.Connect
{
    /// <summary>
    /// An enum value with the text shown for it in lists.
    /// </summary>
    public class EnumPresenter
    {
        public Enum Value { get; private set; }
        public string Description { get; private set; }

        public EnumPresenter(Enum value, string description)
        {
            this.Value = value;
            this.Description = description;
        }

        public override string ToString()
        {
            return this.Description;
        }
    }
}
