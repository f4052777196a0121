/*
 * Holds one insurance contract of a Member: payer, TPA and company identifiers, package name,
 * start, renewal and expiry dates, gross premium and policy holder category, each as a Sourceable
 * pair of source text and parsed value.
 */
using System;
using Galvelin.Common.Primitives;

namespace Galvelin.Connect
{
    public class Contract : TransactionObjectBase
    {
        public Member Parent { get; set; }
        public Sourceable<string, string> PayerId { get; set; }
        public Sourceable<string, string> TpaId { get; set; }
        public Sourceable<string, string> PackageName { get; set; }
        public Sourceable<string, string> CompanyId { get; set; }
        public Sourceable<string, DateTime?> StartDate { get; set; }
        public Sourceable<string, DateTime?> RenewalDate { get; set; }
        public Sourceable<string, DateTime?> ExpiryDate { get; set; }
        public Sourceable<string, decimal?> GrossPremium { get; set; }
        public Sourceable<string, ContractPolicyHolderEnum> PolicyHolder { get; set; }
    }
}
