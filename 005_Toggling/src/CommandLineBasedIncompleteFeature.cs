/*
 * Base for incomplete features switched by a named option on the process command line. The command
 * line is read once, in the constructor, so later changes have no effect. ToString yields the
 * runtime type name, so reports show the concrete subclass.
 */
using System;

namespace Toggling
{
    public class CommandLineBasedIncompleteFeature : IIncompleteFeature
    {
        public bool IsEnabled { get; }

        protected CommandLineBasedIncompleteFeature(string commandLineOption)
        {
            Arguments arguments = Arguments.Parse(Environment.CommandLine);

            if (!arguments.ArgumentDictionary.ContainsKey(commandLineOption))
            {
                // An absent option leaves IsEnabled at its default, false.
                return;
            }

            string enabled = arguments[commandLineOption] as string;

            IsEnabled = enabled != null;
        }

        public override string ToString()
        {
            return GetType().Name;
        }
    }
}
