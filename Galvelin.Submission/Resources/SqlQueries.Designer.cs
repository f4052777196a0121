namespace Galvelin.Submission.Resources {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class SqlQueries {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SqlQueries() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Galvelin.Submission.Resources.SqlQueries", typeof(SqlQueries).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  INNER JOIN Activity ON Activity.fkActivityEncounterID = ....
        /// </summary>
        internal static string ActivityJoin {
            get {
                return ResourceManager.GetString("ActivityJoin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SELECT DISTINCT Claim.ClaimID, Claim.SequenceNumber, Clai....
        /// </summary>
        internal static string SearchClaims {
            get {
                return ResourceManager.GetString("SearchClaims", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SELECT COUNT(DISTINCT Claim.ClaimID) FROM Claim INNER JOI....
        /// </summary>
        internal static string GetClaimsTotalCount {
            get {
                return ResourceManager.GetString("GetClaimsTotalCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SELECT Claim.ClaimID, Claim.SequenceNumber, Claim.Receive....
        /// </summary>
        internal static string SearchClaimWithActivitiesAndDiagnoses {
            get {
                return ResourceManager.GetString("SearchClaimWithActivitiesAndDiagnoses", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SELECT Claim.ClaimID, Claim.SequenceNumber, Claim.Receive....
        /// </summary>
        internal static string SearchDispensedClaimedClaimsWithActivities {
            get {
                return ResourceManager.GetString("SearchDispensedClaimedClaimsWithActivities", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SELECT Claim.ClaimID, Claim.SequenceNumber, Claim.Receive....
        /// </summary>
        internal static string GetClaimsByIds {
            get {
                return ResourceManager.GetString("GetClaimsByIds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UPDATE Activity SET ActivityCode = @Code, Quantity = @Qua....
        /// </summary>
        internal static string UpdateActivity {
            get {
                return ResourceManager.GetString("UpdateActivity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DELETE FROM Diagnosis WHERE fkDiagnosisEncounterID = @Id.
        /// </summary>
        internal static string DeleteDiagnosisByEncounterId {
            get {
                return ResourceManager.GetString("DeleteDiagnosisByEncounterId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to INSERT INTO Diagnosis (DiagnosisID, DiagnosisCode, Diagno....
        /// </summary>
        internal static string AddDiagnosis {
            get {
                return ResourceManager.GetString("AddDiagnosis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UPDATE Claim SET Gross = @Gross, PatientShare = @PatientS....
        /// </summary>
        internal static string UpdateClaim {
            get {
                return ResourceManager.GetString("UpdateClaim", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UPDATE Claim SET TransactionUniqueId = NULL WHERE Transac....
        /// </summary>
        internal static string SetClaimsTransactionIdToNull {
            get {
                return ResourceManager.GetString("SetClaimsTransactionIdToNull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DELETE FROM Transactions WHERE UniqueId IN @TransactionId....
        /// </summary>
        internal static string DeleteTransactionsByIds {
            get {
                return ResourceManager.GetString("DeleteTransactionsByIds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DELETE FROM ValidationMessages WHERE fkTransactionUniqueI....
        /// </summary>
        internal static string DeleteValidationMessagesByTransactionIds {
            get {
                return ResourceManager.GetString("DeleteValidationMessagesByTransactionIds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SELECT UniqueId, Type, RuleId, ObjectName, FieldName, Fie....
        /// </summary>
        internal static string GetValidationMessagesByTransactionIds {
            get {
                return ResourceManager.GetString("GetValidationMessagesByTransactionIds", resourceCulture);
            }
        }
    }
}
