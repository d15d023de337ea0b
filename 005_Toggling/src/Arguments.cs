using System.Collections.Generic;
using System.Text;

namespace Toggling
{
    /// <summary>
    /// Options of a whole command line: "-name", "--name", "/name" (value ""), "-name=value" or
    /// "-name:value". The first token is the program itself; tokens that are not options are
    /// operands and are not kept. A repeated option becomes a list of its values.
    /// </summary>
    public class Arguments
    {
        public Dictionary<string, object> ArgumentDictionary { get; } = new Dictionary<string, object>();

        public object this[string name] => ArgumentDictionary[name];

        public static Arguments Parse(string commandLine)
        {
            var arguments = new Arguments();
            List<string> tokens = Split(commandLine ?? string.Empty);

            for (int i = 1; i < tokens.Count; i++)
            {
                string token = tokens[i];
                string name = token.TrimStart('-', '/');
                if (name.Length == 0 || name.Length == token.Length)
                {
                    continue;
                }

                int separator = name.IndexOfAny(new[] { '=', ':' });
                string value = separator < 0 ? string.Empty : name.Substring(separator + 1);
                if (separator >= 0)
                {
                    name = name.Substring(0, separator);
                }

                arguments.ArgumentDictionary.ExclusiveAdd(name, value);
            }

            return arguments;
        }

        /// <summary>
        /// Splits on white space outside double quotes; the quotes themselves are dropped.
        /// </summary>
        private static List<string> Split(string commandLine)
        {
            var tokens = new List<string>();
            var current = new StringBuilder();
            bool quoted = false, inToken = false;

            foreach (char c in commandLine)
            {
                if (c == '"')
                {
                    quoted = !quoted;
                    inToken = true;
                }
                else if (char.IsWhiteSpace(c) && !quoted)
                {
                    if (inToken)
                    {
                        tokens.Add(current.ToString());
                        current.Clear();
                        inToken = false;
                    }
                }
                else
                {
                    current.Append(c);
                    inToken = true;
                }
            }

            if (inToken)
            {
                tokens.Add(current.ToString());
            }

            return tokens;
        }
    }
}
