using System;
using System.Collections.Generic;
using VideoOS.Administrator.PluginInterfaces;

namespace VideoOS.Administrator.Framework.CommandLine
{
    /// <summary>
    /// Handles command line parameters for Administrator.
    /// 
    /// An instance of this class allows you to specify Command Line Parsers.
    /// 
    /// At application startup, before starting the UI for the Administrator application, the command line
    /// parameters given on the command line will call each registered Command Line Parser.
    /// 
    /// OEM Implementations can add their own parameters, for instance to setup initial parameters etc.
    /// </summary>
    public class CommandLineManager : PluginInterfaces.ICommandLineServer10
    {
        private Dictionary<string, ICommandLineParser10> CommandLineParsers = new Dictionary<string, ICommandLineParser10>();
        private List<KeyValuePair<PostCommandLineDelegate10, object>> PostCommandLineDelegates = new List<KeyValuePair<PostCommandLineDelegate10, object>>();

        private CommandLineArguments Arguments;
        
        public bool ShutdownAdministrator { get; private set; }
        public bool ParseError { get; private set; }

        #region Public methods

        /// <summary>
        /// Called from the Main method at Administrator startup
        /// </summary>
        /// <param name="Args">args from the Main method</param>
        public void HandleCommandLineArguments(string[] Args)
        {
            // Reset so a repeated call does not keep flags from an earlier run.
            ShutdownAdministrator = false;
            ParseError = false;

            Arguments = new CommandLineArguments(Args);

            string argument = Arguments.GetNextCommand();
            int ToDelete;
            while (argument != null)
            {
                // An unknown argument ends parsing at once: help from every registered parser is
                // printed, and neither recovery nor the delegates run.
                if (CommandLineParsers.ContainsKey(argument) == false)
                {
                    Console.WriteLine("Unrecognized command line parameter \"{0}\", execution halted.\nCommand line parameters:", argument);
                    foreach (ICommandLineParser10 commandLineParser in CommandLineParsers.Values)
                    {
                        Console.WriteLine(commandLineParser.Help);
                    }
                    ParseError = true;
                    return;
                }
                // The parser reports through ToDelete how many arguments it consumed; removing
                // them lets the next GetNextCommand return the following command.
                CommandLineParsers[argument].MatchCommandLine(Arguments, out ToDelete);
                Arguments.RemoveArguments(ToDelete);
                argument = Arguments.GetNextCommand();
            }

            // Runs only after every argument has matched, so a parse error skips recovery, and
            // always before any post-matching delegate is called.
            if (FrameworkManagers.ConfigurationManager.ClosedDownIncorrectly && ForceAutoRecovery_)
            {
                // Perform recovery before starting anything else
                FrameworkManagers.ConfigurationManager.Recover();
            }

            // Call all delegates
            foreach (KeyValuePair<PostCommandLineDelegate10, object> kvp in PostCommandLineDelegates)
            {
                bool Shutdown = false;
                kvp.Key(kvp.Value, out Shutdown);
                // The OR keeps shutdown set once any delegate asks for it, while the remaining
                // delegates still run.
                ShutdownAdministrator |= Shutdown;
            }
        }

        void ICommandLineServer10.RegisterCommandLineParser(ICommandLineParser10 CommandLineParser)
        {
            // Dictionary.Add throws ArgumentException if another parser already registered the
            // same Argument.
            CommandLineParsers.Add(CommandLineParser.Argument, CommandLineParser);
        }

        void ICommandLineServer10.RegisterPostMatchingDelegate(PostCommandLineDelegate10 Delegate, object ReferenceData, bool ForceAutoRecovery)
        {
            // The OR makes the flag sticky, so one registration asking for recovery is enough.
            ForceAutoRecovery_ |= ForceAutoRecovery;
            PostCommandLineDelegates.Add(new KeyValuePair<PostCommandLineDelegate10, object>(Delegate, ReferenceData));
        }
        #endregion

        /// <summary>
        /// If ClosedDownIncorrectly is true when the system starts up, recovery is performed
        /// if any registration of a post matching delegate set ForceAutoRecovery to true.
        /// </summary>
        private bool ForceAutoRecovery_ = false;
    }
}
