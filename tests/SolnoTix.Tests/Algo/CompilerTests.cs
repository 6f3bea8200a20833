/*
 * Compiles small user code packages and runs the analyzer over the results, checking both the
 * compiler's error report and the analyzer's rejections. Each test builds source from the shared
 * using prefix, compiles it through CompilationParameters and Compiler, then hands the results and
 * assembly to AlgoAnalyzer, which records any failure on those same results. xUnit makes a new
 * instance for every test, so ids the analyzer remembers never carry from one test to another.
 */
using System;
using System.Linq;
using CompilationResults = SolnoTix.Algo.Core.CompilationResults;
using SolnoTix.Charts.Services.CodeRepository;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using Xunit;

namespace SolnoTix.Tests.Algo
{
    /// <summary>
    /// A user's code package compiled as the developer studio does it (CompilationParameters.Create,
    /// then 018's Compiler through CodeDom, here Mono's mcs) and checked by the AlgoAnalyzer.
    /// </summary>
    public class CompilerTests
    {
        /// <summary>
        /// Prefixed to every generated source so the attribute, enum and interface names in it
        /// resolve.
        /// </summary>
        private const string Usings = "using SolnoTix.Algo.Attributes;\nusing SolnoTix.Algo.Data;\nusing SolnoTix.Algo.Enums;\nusing SolnoTix.Algo.Interfaces;\n";

        private readonly AlgoAnalyzer _analyzer = new AlgoAnalyzer();

        private static CompilationResults Compile(string code)
        {
            var package = new CodePackage { Title = "Test", Code = code };
            var parameters = CompilationParameters.Create(package);
            // The assembly is wanted in memory so CompiledAssembly can go straight to the
            // analyzer.
            parameters.GenerateInMemory = true;
            return new Compiler().Compile(parameters);
        }

        private static string IndicatorCode(string typeName, string id)
        {
            // Only the class name and id vary, so two packages built here can clash on nothing but
            // the id.
            return Usings + "[Indicator(\"" + typeName + "\", \"" + id + "\")]\npublic class " + typeName + " : Indicator\n{\n" +
                   "  [Parameter(\"Periods\", ParameterType.Integer, DefaultValue = 5)] public int Period { get; set; }\n" +
                   "  [Output(\"Value\")] public IIndicatorDataSeries Value { get; set; }\n}\n";
        }

        [Fact]
        public void CompiledIndicatorPassesAnalysisUntilAnotherPackageTakesItsId()
        {
            // The "B" format gives the braced form; the expected message below uses new Guid(id),
            // whose default text has no braces.
            var id = Guid.NewGuid().ToString("B");
            var first = Compile(IndicatorCode("FirstIndicator", id));
            Assert.True(first.IsSuccess, string.Join("\n", first.Output.Cast<string>()));

            _analyzer.AnalyzeIndicators(first, first.CompiledAssembly, new IAlgorithmAdapter[0]);
            // Analyzing the same package again is a recompile, not a clash with itself.
            _analyzer.AnalyzeIndicators(first, first.CompiledAssembly, new IAlgorithmAdapter[0]);
            Assert.True(first.IsSuccess);
            Assert.Contains("Analyze: FirstIndicator", first.Output.Cast<string>());

            // Same id under a different class name, so the failure comes from the id alone.
            var second = Compile(IndicatorCode("SecondIndicator", id));
            _analyzer.AnalyzeIndicators(second, second.CompiledAssembly, new IAlgorithmAdapter[0]);
            Assert.False(second.IsSuccess);
            // Single requires that exactly one error was recorded for the clash.
            Assert.Equal("Indicator with guid '" + new Guid(id) + "' already exists.", second.Errors.Cast<System.CodeDom.Compiler.CompilerError>().Single().ErrorText);
        }

        [Fact]
        public void TradingSystemWithTwoOutputsOfOneNameFailsAnalysis()
        {
            // Properties A and B share the output name "Signal".
            var results = Compile(Usings + "[TradingSystem(\"Twin\", \"" + Guid.NewGuid().ToString("B") + "\")]\npublic class Twin : TradingSystem\n{\n" +
                                  "  [Output(\"Signal\")] public IIndicatorDataSeries A { get; set; }\n" +
                                  "  [Output(\"Signal\")] public IIndicatorDataSeries B { get; set; }\n}\n");

            _analyzer.AnalyzeTradingSystems(results, results.CompiledAssembly, new IAlgorithmAdapter[0]);

            Assert.False(results.IsSuccess);
            Assert.Contains("Error: Twin has outputs A, B with equal name Signal", results.Output.Cast<string>());
        }

        [Fact]
        public void SourceThatDoesNotCompileReportsErrorWithLine()
        {
            // No Title and no in-memory flag; the error sits on the third source line, int x = ;.
            var results = new Compiler().Compile(CompilationParameters.Create(new CodePackage { Code = "public class Broken\n{\n  int x = ;\n}\n" }));

            Assert.False(results.IsSuccess);
            // A failed build gives no assembly.
            Assert.Null(results.CompiledAssembly);
            Assert.Contains(results.Errors.Cast<System.CodeDom.Compiler.CompilerError>(), e => !e.IsWarning && e.Line == 3);
            Assert.EndsWith("Build failed", results.Output.Cast<string>().Last());
        }
    }
}
