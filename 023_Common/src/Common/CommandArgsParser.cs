/*
 * Turns command-line arguments into a map from option name to value, kept in _args for derived
 * classes and read through TryGetValue.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    public class CommandArgsParser
    {
        protected Dictionary<string, string> _args;

        protected void ParseCommandArgs(string[] args)
        {
            _args = new Dictionary<string, string>();
            string option = "";
            string Params = "";
            for (int i = 0; i < args.Length; i++)
            {
                if (string.IsNullOrEmpty(args[i]))
                    continue;
                // A leading '-' or '/' ends the previous option and starts a new one. For example,
                // '-a x y -b' yields a='y' and b='', because only the last value before the next
                // option is kept. A repeated option makes Add throw.
                if ((("-/".IndexOf(args[i][0]) != -1)))
                {
                    if (option != "")
                    {
                        _args.Add(option, Params);
                        Params = "";
                    }
                    option = args[i].Substring(1);
                }
                else
                {
                    if (option != "")
                        Params = args[i]; 
                }
            }
            if (option != "")
            {
                _args.Add(option, Params);
            }
        }

        public CommandArgsParser(string[] args)
        {
            ParseCommandArgs(args);
        }

        public CommandArgsParser(string args)
        {
            // Splitting on single spaces leaves empty entries between repeated spaces, which the
            // loop skips.
            ParseCommandArgs(args.Split(' '));
        }


        public Boolean TryGetValue(string command, out string parameters)
        {
            return _args.TryGetValue(command, out parameters);
        }
    }
}
