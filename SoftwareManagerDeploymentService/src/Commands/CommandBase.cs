using System;
using System.Collections.Generic;
using System.Linq;
using SoftwareManagerDeploymentService.Log;

namespace SoftwareManagerDeploymentService.Commands
{
    /// <summary>
    /// The command base class from which all commands inherit from.
    /// </summary>
    public abstract class CommandBase
    {
        /// <summary>
        /// Keys are stored upper-cased, so parameter lookups ignore case; every name maps to all
        /// values given under it, in input order.
        /// </summary>
        Dictionary<string, List<Parameter>> _parameters;
        Logger _logger;

        /// <summary>
        /// Executes this instance.
        /// </summary>
        /// <returns>The exit code of the command.</returns>
        public abstract int Execute();

        /// <summary>
        /// Initializes a new instance of the <see cref="CommandBase"/> class.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <param name="logger">The logger.</param>
        public CommandBase(Parameter[] parameters,  Logger logger)
        {
            _parameters = new Dictionary<string, List<Parameter>>();

            foreach (Parameter parameter in parameters)
            {
                List<Parameter> parameterList;

                // A repeated key is appended to the existing list instead of replacing it, which
                // is how one name can carry several values.
                if (_parameters.TryGetValue(parameter.Key.ToUpperInvariant(), out parameterList))
                    parameterList.Add(parameter);
                else
                {
                    parameterList = new List<Parameter>();
                    parameterList.Add(parameter);

                    _parameters.Add(parameter.Key.ToUpperInvariant(), parameterList);
                }
            }

            _logger = logger;
        }

        /// <summary>
        /// Gets the logger.
        /// </summary>
        /// <value>
        /// The logger.
        /// </value>
        protected Logger Logger
        {
            get { return _logger; }
        }


        /// <summary>
        /// Gets the first parameter with the specified name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>The parameter, or null if none was given.</returns>
        protected Parameter Parameter(string name)
        {
            List<Parameter> parameterList;
            Parameter parameter;

            // Only the first value is returned when a name was given more than once.
            if (_parameters.TryGetValue(name.ToUpperInvariant(), out parameterList) && parameterList.Count > 0)
                parameter = parameterList[0];
            else
                parameter = null;

            return parameter;
        }

        /// <summary>
        /// Gets all parameters with the specified name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>The parameters, or null if none were given.</returns>
        protected Parameter[] AllParameters(string name)
        {
            List<Parameter> parameterList;
            Parameter[] parameters;

            // Returns null rather than an empty array when the name is absent, so callers must
            // check for null.
            if (_parameters.TryGetValue(name.ToUpperInvariant(), out parameterList) && parameterList.Count > 0)
                parameters = parameterList.ToArray();
            else
                parameters = null;

            return parameters;
        }
    }
}
