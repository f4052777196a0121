/*
 * Holds the body of a GetDRGDetails service reply as a data contract in its declared namespace: an
 * integer result, an XML string, two byte arrays and an error message. The Order values fix the
 * sequence of elements. Every member except the integer has EmitDefaultValue off, so a null one is
 * left out of serialized XML, while the integer is always written, even when zero.
 */
namespace Galvelin.Connectivity.Core.DohWebServiceV2 {
    
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="https://www.shafafiya.org/v2/")]
    internal class GetDRGDetailsResponseBody {
        
        /// <remarks/>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public int GetDRGDetailsResult;
        
        /// <remarks/>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string xmlDRGDetails;
        
        /// <remarks/>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public byte[] auditFileContent;
        
        /// <remarks/>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public byte[] reportFileContent;
        
        /// <remarks/>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string errorMessage;
        
        /// <summary>
        /// Leaves every field at its default: zero for the result and null for the strings and
        /// arrays.
        /// </summary>
        public GetDRGDetailsResponseBody() {
        }
        
        /// <summary>
        /// Copies each argument into the same-named field without checks, so a null string or array
        /// stays null and is later omitted when serialized.
        /// </summary>
        public GetDRGDetailsResponseBody(int GetDRGDetailsResult, string xmlDRGDetails, byte[] auditFileContent, byte[] reportFileContent, string errorMessage) {
            this.GetDRGDetailsResult = GetDRGDetailsResult;
            this.xmlDRGDetails = xmlDRGDetails;
            this.auditFileContent = auditFileContent;
            this.reportFileContent = reportFileContent;
            this.errorMessage = errorMessage;
        }
    }
}
