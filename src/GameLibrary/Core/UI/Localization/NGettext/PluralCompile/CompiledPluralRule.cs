using GameLibrary.Core.UI.Localization.NGettext.Plural;

namespace GameLibrary.Core.UI.Localization.NGettext.PluralCompile
{
    /// <summary>
    /// A compiled implementation of an IPluralRule.
    /// </summary>
    public class CompiledPluralRule : PluralRule
    {
        /// <summary>
        /// Creates a CompiledPluralRule.
        /// </summary>
        /// <param name="numPlurals">The number of plurals available.</param>
        /// <param name="evaluatorDelegate">A delegate to a compiled plural rule evaluator.</param>
        public CompiledPluralRule(int numPlurals, PluralRuleEvaluatorDelegate evaluatorDelegate)
            : base(numPlurals, evaluatorDelegate)
        {
        }
    }
}
