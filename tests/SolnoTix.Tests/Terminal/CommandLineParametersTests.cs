/*
 * Checks how the terminal's parser fills CommandLineParameters from a whole command line whose
 * first token is the program path. Parse runs the parser on a fresh parameters object, with null
 * as its third argument.
 */
using GALVENO.Services.SystemEnvironment;
using SolnoTix.TerminalModule.Services.CommandLine;
using Xunit;

namespace SolnoTix.Tests.Terminal
{
    /// <summary>
    /// The terminal's command line as CommandLineParameters.Create reads it (the parser over the
    /// whole process command line, program path first).
    /// </summary>
    public class CommandLineParametersTests
    {
        private static CommandLineParameters Parse(string commandLine)
        {
            var parameters = new CommandLineParameters();
            new CommandLineParser(commandLine, parameters, null).Parse();
            return parameters;
        }

        [Fact]
        public void RealCommandLineFillsSwitchesAndSkipsAWrongOne()
        {
            // The quoted password keeps its inner space, "-d" takes no value, and "-vc No" turns
            // the version check off.
            var parameters = Parse("\"C:\\Program Files\\SolnoTix\\SolnoTix.exe\" -user trader1 -pass \"two words\" -bogus stray -env Live -d -vc No");

            Assert.Equal("trader1", parameters.UserName);
            Assert.Equal("two words", parameters.Password);
            Assert.Equal("Live", parameters.Server);
            Assert.True(parameters.IsDebug);
            Assert.False(parameters.Help);
            Assert.False(parameters.GetVersionCheck());
            Assert.True(parameters.IsUserNameValid && parameters.IsPasswordValid && parameters.IsVersionCheckValid);
            // The wrong switch and the word after it set nothing.
            Assert.Null(parameters.Session);
            Assert.Null(parameters.LsUrl);
        }

        [Fact]
        public void SessionStandsInForPasswordAndAnUnknownVersionCheckIsInvalid()
        {
            // "/session" is accepted like "-", and a session counts as a valid password. "-user"
            // with no value leaves the user name invalid, and "maybe" gives no version check
            // value.
            var parameters = Parse("SolnoTix.exe /session abc123 -vc maybe -user");

            Assert.True(parameters.IsPasswordValid);
            Assert.False(parameters.IsUserNameValid);
            Assert.Null(parameters.GetVersionCheck());
            Assert.False(parameters.IsVersionCheckValid);
            // With no switches at all, the version check defaults to true.
            Assert.True(Parse("SolnoTix.exe").GetVersionCheck());
        }
    }
}
