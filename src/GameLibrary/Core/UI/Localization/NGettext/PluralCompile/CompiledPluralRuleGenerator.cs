using System.Globalization;
using GameLibrary.Core.UI.Localization.NGettext.Plural;
using GameLibrary.Core.UI.Localization.NGettext.Plural.Ast;
using GameLibrary.Core.UI.Localization.NGettext.PluralCompile.Compiler;

namespace GameLibrary.Core.UI.Localization.NGettext.PluralCompile
{
    /// <summary>
    /// A factory to generate compiled plural rules.
    /// </summary>
    public class CompiledPluralRuleGenerator : AstPluralRuleGenerator
    {
        /// <summary>
        /// Gets the plural rule compiler that compiles AST trees and produces plural rules.
        /// </summary>
        /// <value>The plural rule compiler that compiles AST trees and produces plural rules.</value>
        public PluralRuleCompiler Compiler { get; protected set; }

        /// <summary>
        /// Creates a CompiledPluralRuleGenerator.
        /// </summary>
        public CompiledPluralRuleGenerator()
            : this(new PluralRuleCompiler())
        {
        }

        /// <summary>
        /// Creates a CompiledPluralRuleGenerator.
        /// </summary>
        /// <param name="compiler">The plural rule compiler that compiles AST trees and produce plural rules.</param>
        public CompiledPluralRuleGenerator(PluralRuleCompiler compiler)
        {
            // The compiler is stored unchecked; CreateRule only uses it when PluralRuleText is
            // set.
            Compiler = compiler;
        }

        /// <summary>
        /// Creates a CompiledPluralRuleGenerator.
        /// </summary>
        /// <param name="parser">The parser that is to be used to parse the plural rule formulae.</param>
        public CompiledPluralRuleGenerator(AstTokenParser parser)
            : this(parser, new PluralRuleCompiler())
        {
        }

        /// <summary>
        /// Creates a CompiledPluralRuleGenerator.
        /// </summary>
        /// <param name="parser">The parser that is to be used to parse the plural rule formulae.</param>
        /// <param name="compiler">The plural rule compiler that compiles AST trees and produce plural rules.</param>
        public CompiledPluralRuleGenerator(AstTokenParser parser, PluralRuleCompiler compiler)
            : base(parser)
        {
            // As in every overload, a null compiler is accepted here and only fails once a rule is
            // compiled.
            Compiler = compiler;
        }

        /// <summary>
        /// Creates a CompiledPluralRuleGenerator.
        /// </summary>
        /// <param name="pluralRuleText">The raw text to be used to create plural rules.</param>
        public CompiledPluralRuleGenerator(string pluralRuleText)
            : this(pluralRuleText, new PluralRuleCompiler())
        {
        }

        /// <summary>
        /// Creates a CompiledPluralRuleGenerator.
        /// </summary>
        /// <param name="pluralRuleText">The raw text to be used to create plural rules.</param>
        /// <param name="compiler">The plural rule compiler that compiles AST trees and produce plural rules.</param>
        public CompiledPluralRuleGenerator(string pluralRuleText, PluralRuleCompiler compiler)
            : base(pluralRuleText)
        {
            Compiler = compiler;
        }

        /// <summary>
        /// Creates a CompiledPluralRuleGenerator.
        /// </summary>
        /// <param name="pluralRuleText">The raw text to be used to create plural rules.</param>
        /// <param name="parser">The parser that is to be used to parse the plural rule formulae.</param>
        public CompiledPluralRuleGenerator(string pluralRuleText, AstTokenParser parser)
            : this(pluralRuleText, parser, new PluralRuleCompiler())
        {
        }

        /// <summary>
        /// Creates a CompiledPluralRuleGenerator.
        /// </summary>
        /// <param name="pluralRuleText">The raw text to be used to create plural rules.</param>
        /// <param name="parser">The parser that is to be used to parse the plural rule formulae.</param>
        /// <param name="compiler">The plural rule compiler that compiles AST trees and produce plural rules.</param>
        public CompiledPluralRuleGenerator(string pluralRuleText, AstTokenParser parser, PluralRuleCompiler compiler)
            : base(pluralRuleText, parser)
        {
            Compiler = compiler;
        }

        /// <summary>
        /// Create a plural rule for the given culture.
        /// </summary>
        /// <param name="cultureInfo">The desired culture to create a rule for.</param>
        /// <returns>The compiled PluralRule for this culture, or the DefaultRule if no rule is available.</returns>
        public override IPluralRule CreateRule(CultureInfo cultureInfo)
        {
            // With no rule text, the base generator decides the rule for the culture and nothing
            // is compiled.
            if (PluralRuleText == null)
            {
                return base.CreateRule(cultureInfo);
            }

            // The rule text holds both the plural count and the formula, as in the gettext
            // Plural-Forms header: "nplurals=2; plural=(n != 1);" gives 2 and "(n != 1)".
            int numPlurals = ParseNumPlurals(PluralRuleText);
            string formulaText = ParsePluralFormulaText(PluralRuleText);

            // Nothing is cached, so every CreateRule call parses and compiles the formula again,
            // even for the same text.
            Token rule = Parser.Parse(formulaText);

            // The cast holds only as long as the compiler returns a delegate of the type it was
            // asked for. The plural count is not checked against the formula.
            var evaluator = (PluralRuleEvaluatorDelegate)Compiler.CompileToDynamicMethod(rule, typeof(PluralRuleEvaluatorDelegate));
            return new CompiledPluralRule(numPlurals, evaluator);
        }
    }
}
