/*
 * Runs the Wolverine transaction validator over claims built in memory and hands it this test
 * assembly, so the rules it finds are the ones defined next to these tests. Each transaction is
 * filled with root objects that have either one activity or none. The tests check the result code,
 * the errors collected, or the failure reported when a rule throws.
 */
using System.Collections.Generic;
using System.Linq;
using Galvelin.Common.Primitives;
using Galvelin.Connect;
using Galvelin.Connect.Transactions;
using Galvelin.Connect.Transactions.Haad;
using Wolverine.Rules.Services;
using Xunit;

namespace Galvelin.Tests.Wolverine
{
    public class RulesEngineTests
    {
        private static DohRootObject Claim(string id, bool withActivity)
        {
            // Sourceable values are built with a null source, and the activity id is the claim id
            // with "-1" appended.
            var claim = new DohRootObject { Id = new Sourceable<string, string>(null, id) };
            if (withActivity)
                claim.AddActivity(new DohActivity { Id = new Sourceable<string, string>(null, id + "-1") });
            return claim;
        }

        /// <summary>
        /// The new() constraint lets one helper fill any transaction type, so the same claims can
        /// be validated as a claim submission or as a prior request.
        /// </summary>
        private static T Transaction<T>(params DohRootObject[] claims) where T : DohPostOfficeTransaction, new()
        {
            var transaction = new T();
            foreach (var claim in claims)
                transaction.AddRootObject(claim);
            return transaction;
        }

        private static ValidationResult Validate(DohPostOfficeTransaction transaction, ValidationSettings settings)
        {
            // Passing this test assembly decides which rules are found. The root objects are
            // passed separately from the transaction that holds them.
            return TransactionValidator.Validate(typeof(RulesEngineTests).Assembly, settings, transaction, transaction.RootObjects);
        }

        [Fact]
        public void RootObjectRuleReportsEachClaimWithoutActivities()
        {
            var transaction = Transaction<ClaimSubmissionTransaction>(Claim("A", false), Claim("B", true), Claim("C", false));

            // A and C lack activities, while the failing rule passes over non-FAIL claims and the
            // prior-request rule does not apply, so two errors are expected, both from the
            // no-activity rule.
            var result = Validate(transaction, new ValidationSettings());

            Assert.Equal(0, result.Code);
            var errors = result.ErrorCollection.ValidationErrors;
            Assert.All(errors, e => Assert.Equal(ClaimWithoutActivitiesRule.Id, e.ValidationRuleId));
            // The ids are sorted before comparing, because the order of the errors is not
            // asserted.
            Assert.Equal(new[] { "A", "C" }, errors.Select(e => (string)e.OwnerObjectPropertyValue).OrderBy(v => v));
            Assert.All(errors, e => Assert.Equal("Claim has no activities.", e.ErrorDescription));
            Assert.True(result.ErrorCollection.HasError());
        }

        [Fact]
        public void DisabledRuleIsSkipped()
        {
            var transaction = Transaction<ClaimSubmissionTransaction>(Claim("A", false));
            // A rule is disabled by its id.
            var settings = new ValidationSettings { DisabledRules = new List<string> { ClaimWithoutActivitiesRule.Id } };

            var result = Validate(transaction, settings);

            Assert.Equal(0, result.Code);
            Assert.Empty(result.ErrorCollection.ValidationErrors);
        }

        [Fact]
        public void RuleForAnotherTransactionTypeIsSkipped()
        {
            var claims = Validate(Transaction<ClaimSubmissionTransaction>(Claim("A", true)), new ValidationSettings());
            // P has an activity, so the no-activity rule reports nothing there. The prior-request
            // rule must report once for the prior request and never for the claim submission.
            var priorRequests = Validate(Transaction<PriorRequestTransaction>(Claim("P", true)), new ValidationSettings());

            Assert.DoesNotContain(claims.ErrorCollection.ValidationErrors, e => e.ValidationRuleId == PriorRequestOnlyRule.Id);
            Assert.Single(priorRequests.ErrorCollection.ValidationErrors, e => e.ValidationRuleId == PriorRequestOnlyRule.Id);
        }

        [Fact]
        public void ThrowingRuleGivesCodeMinus1000WithItsMessage()
        {
            // Claim A lacks activities, yet the expected null ErrorCollection shows that no errors
            // are returned once a rule throws.
            var transaction = Transaction<ClaimSubmissionTransaction>(Claim("A", false), Claim(FailingOnClaimRule.FailingClaimId, true));

            var result = Validate(transaction, new ValidationSettings());

            Assert.Equal(-1000, result.Code);
            Assert.Contains("Rule could not read claim FAIL.", result.Description);
            Assert.Null(result.ErrorCollection);
        }
    }
}
