using System.Collections.Generic;

namespace Galvelin.Connect.Services.TempCodes {
    /// <summary>
    /// Holds HAAD and OBTATIA code-to-description maps that are filled once per instance by the derived
    /// class.
    /// </summary>
    public abstract class BaseCodes {
        private readonly object _haadListPopulation = new object();
        private readonly object _obtatiaListPopulation = new object();

        protected IDictionary<string, string> _haadCodes;
        protected IDictionary<string, string> _obtatiaCodes;

        /// <summary>
        /// GetHaadCodes and GetObtatiaCodes run here, before the derived constructor body. Overrides
        /// must not rely on state that the derived constructor sets.
        /// </summary>
        protected BaseCodes() {
            // Both attributes must be initialized by HAAD and OBTATIA default codes
            if (_haadCodes != null && _obtatiaCodes != null) {
                return;
            }
            PopulateHaadList();
            PopulateObtatiaList();
        }

        private void PopulateHaadList() {
            lock (_haadListPopulation) {
                if (_haadCodes != null) {
                    return;
                }
                _haadCodes = GetHaadCodes();
            }
        }

        private void PopulateObtatiaList() {
            lock (_obtatiaListPopulation) {
                if (_obtatiaCodes != null) {
                    return;
                }
                _obtatiaCodes = GetObtatiaCodes();
            }
        }

        protected abstract IDictionary<string, string> GetHaadCodes();
        protected abstract IDictionary<string, string> GetObtatiaCodes();

        /// <summary>
        /// Null or whitespace is never valid. A code counts as valid if either authority lists it.
        /// Whether case matters depends on the comparer of the returned dictionaries.
        /// </summary>
        public bool IsCodeValid(string code) {
            if (string.IsNullOrWhiteSpace(code)) {
                return false;
            }
            return _haadCodes.ContainsKey(code) || _obtatiaCodes.ContainsKey(code);
        }

        /// <summary>
        /// HAAD is checked first, so when both authorities list a code, the HAAD description wins.
        /// Returns null for blank or unknown codes.
        /// </summary>
        public string GetCodeDescription(string code) {
            if (string.IsNullOrWhiteSpace(code)) {
                return null;
            }

            string description;
            if (_haadCodes.TryGetValue(code, out description)) {
                return description;
            }

            return _obtatiaCodes.TryGetValue(code, out description) ? description : null;
        }
    }
}
