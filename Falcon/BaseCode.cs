/*
 * Base type for the code entries below: a code, a description, and a string-to-string map of extra
 * fields.
 */
namespace Falcon
{
    using System.Collections.Generic;

    using Galvelin.Common;

    public class BaseCode
    {
        public string Code { get; set; }

        public string Description { get; set; }

        public IDictionary<string, string> AdditionalFields { get; set; }
    }
}
