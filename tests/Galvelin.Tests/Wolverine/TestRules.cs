/*
 * Defines the rules for the validator tests. Each rule sets its id, the HAAD rule set and its
 * supported transaction types through a shared base, then implements either a per-claim or a
 * per-transaction check. A rule returns null when it has nothing to report, returns a list of
 * messages otherwise, or throws to drive the engine's failure path.
 */
using System;
using System.Collections.Generic;
using Galvelin.Connect;
using Galvelin.Connect.Transactions;
using Wolverine.Entities;
using Wolverine.Entities.Contracts;

namespace Galvelin.Tests.Wolverine
{
    // Rules of this test assembly, found by Wolverine's AssemblyService when the engine is handed this
    // assembly the way the Wolverine.Rules validators hand it their own. The abstract base is
    // found too and must not be created.
    public abstract class DohClaimTestRule : BaseRule
    {
        /// <summary>
        /// Derived constructors run after this one, so a subclass can replace
        /// SupportedTransactions, as PriorRequestOnlyRule does.
        /// </summary>
        protected DohClaimTestRule(string ruleId)
        {
            RuleId = ruleId;
            RuleSetType = ValidationRulesSet.HAAD;
            SupportedTransactions = TransactionTypeEnum.ClaimSubmission;
        }
    }

    public class ClaimWithoutActivitiesRule : DohClaimTestRule, IRootObjectRule<DohRootObject>
    {
        public const string Id = "TEST-NOACT";

        public ClaimWithoutActivitiesRule() : base(Id)
        {
        }

        public IList<ValidationErrorMessage> ApplyRule(DohRootObject rootObject)
        {
            // A claim with an activity yields null rather than an empty list.
            if (rootObject.HasActivity())
                return null;
            // The message names the entity Claim and the property ID, with the claim id as the
            // value; the tests read that value back as OwnerObjectPropertyValue.
            return new List<ValidationErrorMessage>
            {
                new ValidationErrorMessage(RuleId, ErrorTypeEnum.Error, "Claim has no activities.", "Claim", "ID", rootObject.Id.Value)
            };
        }
    }

    public class PriorRequestOnlyRule : DohClaimTestRule, ITransactionRule<DohPostOfficeTransaction>
    {
        public const string Id = "TEST-PR";

        public PriorRequestOnlyRule() : base(Id)
        {
            // Set after the base constructor runs, this replaces the claim-submission type, so the
            // rule applies only to prior requests.
            SupportedTransactions = TransactionTypeEnum.PriorRequest;
        }

        public IList<ValidationErrorMessage> ApplyRule(DohPostOfficeTransaction transaction)
        {
            // The rule reports one warning, with no description, for each transaction it runs on.
            return new List<ValidationErrorMessage> { new ValidationErrorMessage(RuleId, ErrorTypeEnum.Warning) };
        }
    }

    public class FailingOnClaimRule : DohClaimTestRule, IRootObjectRule<DohRootObject>
    {
        public const string FailingClaimId = "FAIL";

        public FailingOnClaimRule() : base("TEST-FAIL")
        {
        }

        public IList<ValidationErrorMessage> ApplyRule(DohRootObject rootObject)
        {
            // Only the claim with id FAIL throws; every other claim yields null.
            if (rootObject.Id.Value == FailingClaimId)
                throw new InvalidOperationException("Rule could not read claim FAIL.");
            return null;
        }
    }
}
