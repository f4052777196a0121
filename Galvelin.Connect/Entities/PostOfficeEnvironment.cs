/*
 * Sorts post office environment values into regulator groups and marks the custom test
 * environments, with no shared state and no needed call order. The HAAD and KSA checks compare
 * against fixed lists, which share no value. The OBTATIA check is the complement of both, so every
 * value falls into exactly one group. The custom check cuts across the groups: each of its three
 * values also belongs to one of them.
 */
namespace Galvelin.Connect.Entities
{
    /// <summary>
    /// Which regulator an environment belongs to. The sets are those of Galvelin.Submission's
    /// Galvelin.Submission.UI.PostOfficeLogins.PostOfficeEnvironment (which this assembly can't
    /// reference), joined with the DOH and KSA environments of Galvelin.Connectivity.Common's SupportedPostOfficeEnvironments
    /// that logins are made with; keep them alike. Callable as PostOfficeEnvironment.IsX(env) or env.IsX().
    /// </summary>
    public static class PostOfficeEnvironment
    {
        public static bool IsCustomTestEnvironment(this PostOfficeEnvironmentTypeEnum postOfficeEnvironmentType)
        {
            // OrdinarySupportCustom is in neither list below, so it is custom and OBTATIA.
            // HaadSupportCustom is custom and HAAD, and KsaSupportCustom is custom and KSA.
            return postOfficeEnvironmentType == PostOfficeEnvironmentTypeEnum.OrdinarySupportCustom
                || postOfficeEnvironmentType == PostOfficeEnvironmentTypeEnum.KsaSupportCustom
                || postOfficeEnvironmentType == PostOfficeEnvironmentTypeEnum.HaadSupportCustom;
        }

        public static bool IsHaadEnvironment(this PostOfficeEnvironmentTypeEnum postOfficeEnvironmentType)
        {
            // HAAD here also covers the DOH, Shafafiya and UAT values and the three Doh bridge
            // values. A value added to the enum but not to this list or the KSA list counts as
            // OBTATIA.
            return postOfficeEnvironmentType == PostOfficeEnvironmentTypeEnum.HaadDhpo
                || postOfficeEnvironmentType == PostOfficeEnvironmentTypeEnum.HaadHbip
                || postOfficeEnvironmentType == PostOfficeEnvironmentTypeEnum.HaadSupport
                || postOfficeEnvironmentType == PostOfficeEnvironmentTypeEnum.HaadSupportCustom
                || postOfficeEnvironmentType == PostOfficeEnvironmentTypeEnum.HaadPreProduction
                || postOfficeEnvironmentType == PostOfficeEnvironmentTypeEnum.Shafafiya
                || postOfficeEnvironmentType == PostOfficeEnvironmentTypeEnum.Doh
                || postOfficeEnvironmentType == PostOfficeEnvironmentTypeEnum.DohSandbox
                || postOfficeEnvironmentType == PostOfficeEnvironmentTypeEnum.Uat
                || postOfficeEnvironmentType == PostOfficeEnvironmentTypeEnum.DohdevBridge
                || postOfficeEnvironmentType == PostOfficeEnvironmentTypeEnum.DohtstBridge
                || postOfficeEnvironmentType == PostOfficeEnvironmentTypeEnum.DohstgBridge;
        }

        /// <summary>
        /// OBTATIA is whatever is neither HAAD nor KSA.
        /// </summary>
        public static bool IsObtatiaEnvironment(this PostOfficeEnvironmentTypeEnum postOfficeEnvironmentType)
        {
            // Any value outside both lists gives true. For example, OrdinarySupportCustom gives
            // false from both checks and so true here.
            return !IsHaadEnvironment(postOfficeEnvironmentType) && !IsKsaEnvironment(postOfficeEnvironmentType);
        }

        public static bool IsKsaEnvironment(this PostOfficeEnvironmentTypeEnum postOfficeEnvironmentType)
        {
            // These eight values are the KSA set, and none of them appears in the HAAD list.
            return postOfficeEnvironmentType == PostOfficeEnvironmentTypeEnum.KsaDhpo
                || postOfficeEnvironmentType == PostOfficeEnvironmentTypeEnum.KsaHbip
                || postOfficeEnvironmentType == PostOfficeEnvironmentTypeEnum.KsaSupport
                || postOfficeEnvironmentType == PostOfficeEnvironmentTypeEnum.KsaSupportCustom
                || postOfficeEnvironmentType == PostOfficeEnvironmentTypeEnum.KsaCitcProduction
                || postOfficeEnvironmentType == PostOfficeEnvironmentTypeEnum.KsaUatSama
                || postOfficeEnvironmentType == PostOfficeEnvironmentTypeEnum.KsaUatSlgHsb
                || postOfficeEnvironmentType == PostOfficeEnvironmentTypeEnum.KsaUatSlgMoh;
        }
    }
}
