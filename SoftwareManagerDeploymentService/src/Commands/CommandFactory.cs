using System;
using System.Collections.Generic;
using System.Xml;

using SoftwareManagerDeploymentService.Log;

namespace SoftwareManagerDeploymentService.Commands
{
    /// <summary>
    /// Creates the command that a command file describes:
    /// <code>
    /// &lt;Command Type="Execute"&gt;
    ///   &lt;Parameter Key="commandline" Value="setup.exe /q" /&gt;
    /// &lt;/Command&gt;
    /// </code>
    /// Type is Execute or AddLogOnAsServiceUser; each Parameter element gives one key and value.
    /// </summary>
    public class CommandFactory
    {
        Logger _logger;

        /// <summary>
        /// Initializes a new instance of the <see cref="CommandFactory"/> class.
        /// </summary>
        /// <param name="logger">The logger that the commands log to.</param>
        public CommandFactory(Logger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Creates the command of the command document.
        /// </summary>
        /// <param name="commandDocument">The command document.</param>
        /// <returns>The command.</returns>
        /// <exception cref="Exception">The document holds no Command element, or its type is unknown.</exception>
        public CommandBase CreateCommand(XmlDocument commandDocument)
        {
            XmlElement commandElement = commandDocument.DocumentElement;
            if (commandElement == null || commandElement.Name != "Command")
            {
                throw new Exception("Missing element: Command");
            }

            List<Parameter> parameters = new List<Parameter>();
            foreach (XmlElement parameterElement in commandElement.SelectNodes("Parameter"))
            {
                parameters.Add(new Parameter(parameterElement.GetAttribute("Key"), parameterElement.GetAttribute("Value")));
            }

            string type = commandElement.GetAttribute("Type");
            _logger.Log(string.Format("Command: {0}", type));
            switch (type)
            {
                case "Execute":
                    return new ExecuteCommand(parameters.ToArray(), _logger);
                case "AddLogOnAsServiceUser":
                    return new AddLogOnAsServiceUserCommand(parameters.ToArray(), _logger);
                default:
                    throw new Exception(string.Format("Unknown command type: {0}", type));
            }
        }
    }
}
