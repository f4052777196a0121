using System;

namespace Galvelin.Connectivity.Common.Attributes
{
    /// <summary>
    /// Use this attribute to apply for exclude data from logging. 
    /// For examples money costs, passwords, secured data, etc.
    /// </summary>
    public class LogIgnoreAttribute : Attribute
    {
        
    }
}
