/*
 * Dispatches text lines to handler methods chosen by regular expression and a bit-flag parser
 * state. The constructor reflects over the concrete type's instance methods that carry
 * ParseMethodAttribute. It compiles each pattern once into a process-wide cache, binds the method
 * to this instance and files it under every state bit it names, or under key 0 when it names none.
 * Parse feeds each message to ParseMessage, which tries key 0 and every key whose bit is set in
 * the current ParserState. Within a key, the first matching expression's method runs and the
 * search stops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Selrifen.ManagedAPI
{
    public class BasicParser
    {
        /// <summary>
        /// Shared by all parser instances and types and keyed by pattern text, so a given pattern
        /// is compiled once per process. It is guarded by a lock in the constructor.
        /// </summary>
        private static Dictionary<string, Regex> expressions = new Dictionary<string, Regex>();
        /// <summary>
        /// Keys are single-bit state masks (1, 2, 4 ... 128), or 0 for methods that apply in every
        /// state. Each list holds expressions in registration order.
        /// </summary>
        private Dictionary<long, List<ParserExpression>> ParserMap = new Dictionary<long, List<ParserExpression>>();
        /// <summary>
        /// Set once the pattern tables have been logged, so Parse logs them at most once per
        /// instance.
        /// </summary>
        private bool IsParserPatternsLogged;
        protected long LineNumber;
        protected long CharPosition;

        public BasicParser()
        {
            LineNumber = CharPosition = 0;
            this.LogPatternMatch = false;
            Logger.LogDebug("Parser: Creating {0}", GetType().Name);
            // Non-public instance methods are included, so handler methods need not be public.
            foreach (MethodInfo m in GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance))
            {
                object[] attributes = m.GetCustomAttributes(typeof(ParseMethodAttribute), true);
                if (attributes.Length > 0)
                {
                    Logger.LogDebug("Parser: Adding parsing method {0}", m.Name);
                    foreach (ParseMethodAttribute attribute in attributes)
                    {
                        // Only the low eight bits of ParserState are examined. Example: a
                        // ParserState of 5 registers the method's expressions under keys 1 and 4.
                        // A ParserState of 0 registers them once under key 0, and the break below
                        // ends the loop.
                        for (int i = 0; i < 8; ++i)
                        {
                            long state = attribute.ParserState & (long)(1 << i);
                            if ((0 != state) || (0 == attribute.ParserState))
                            {
                                List<ParserExpression> parseMethods;
                                if (!ParserMap.TryGetValue(state, out parseMethods))
                                {
                                    parseMethods = new List<ParserExpression>();
                                    ParserMap.Add(state, parseMethods);
                                }
                                foreach (string ex in attribute.Expressions)
                                {
                                    Regex regex;
                                    // The cache is static, so parsers constructed on different
                                    // threads could add to it at the same time.
                                    lock (expressions)
                                    {
                                        if (!expressions.TryGetValue(ex, out regex))
                                        {
                                            regex = new Regex(ex, RegexOptions.IgnoreCase | RegexOptions.Compiled);
                                            expressions.Add(ex, regex);
                                        }
                                    }
                                    // Binds the method to this instance. throwOnBindFailure is
                                    // true, so a tagged method whose signature does not fit
                                    // ParserMethod makes the constructor throw.
                                    ParserMethod method = (ParserMethod)Delegate.CreateDelegate(typeof(ParserMethod), this, m, true);
                                    // The ID is the expression's index within its state list and
                                    // is shown in the debug logs. A method with two expressions
                                    // under one key gets two consecutive IDs.
                                    ParserExpression pe = new ParserExpression(parseMethods.Count, regex, method);
                                    parseMethods.Add(pe);
                                }

                                if (0 == attribute.ParserState)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Defaults to 0, in which case ParseMessage only tries the key-0 expressions.
        /// </summary>
        protected virtual long ParserState { get; set; }

        public bool LogParserPatterns { get; set; }

        public bool LogPatternMatch { get; set; }

        /// <summary>
        /// Tries the expressions in list order and runs only the first one that matches, passing it
        /// the Match and the whole message. Returns false for null or whitespace messages and when
        /// nothing matched.
        /// </summary>
        protected bool ParseMessageState(long state, List<ParserExpression> parseMethods, string message)
        {
            bool ret = false;
            if (!string.IsNullOrWhiteSpace(message))
            {
                foreach (ParserExpression pe in parseMethods)
                {
                    Match m;
                    if ((m = pe.Regex.Match(message)) != null && m.Success)
                    {
                        if (LogPatternMatch)
                        {
                            string methodName = pe.Method.Method.Name;
                            Logger.LogDebug("Match.{0}: {1}.{2}[{3}], {4}", LineNumber, state, methodName, pe.ID, message);
                        }
                        pe.Method(m, message);
                        ret = true;
                        break;
                    }
                }
                if (LogPatternMatch && !ret)
                {
                    Logger.LogDebug("NotMatched.{0}: {1}", state, message);
                }
            }
            return ret;
        }

        /// <summary>
        /// Parses against one state's expressions only, ignoring ParserState. A state with no
        /// registered expressions returns false.
        /// </summary>
        protected bool ParseMessageState(long state, string message)
        {
            bool ret = false;
            List<ParserExpression> parseMethods;
            if (ParserMap.TryGetValue(state, out parseMethods))
            {
                ret = ParseMessageState(state, parseMethods, message);
            }
            return ret;
        }

        /// <summary>
        /// Walks the map in dictionary enumeration order, trying key 0 and every key whose bit is
        /// set in ParserState, and stops at the first state that handled the message. Example: with
        /// ParserState 6, keys 0, 2 and 4 are tried and key 1 is skipped.
        /// </summary>
        protected bool ParseMessage(string message)
        {
            bool ret = false;
            if (!string.IsNullOrWhiteSpace(message))
            {
                foreach (KeyValuePair<long,List<ParserExpression>> kp in ParserMap)
                {
                    long parserState = kp.Key;
                    if ((0 == parserState) || (0 != (ParserState & parserState)))
                    {
                        ret = ParseMessageState(parserState, kp.Value, message);
                        if (ret)
                        {
                            break;
                        }
                    }
                }
            }
            return ret;
        }

        public void Parse(IEnumerable<string> messages)
        {
            // The flag is set only when logging is on, so enabling LogParserPatterns or
            // LogPatternMatch between calls still produces the table on the next call.
            if (!IsParserPatternsLogged)
            {
                if (LogParserPatterns || LogPatternMatch)
                {
                    IsParserPatternsLogged = true;
                    foreach (long parserState in ParserMap.Keys)
                    {
                        Logger.LogDebug("Parser: Parser table for state {0}:", parserState);
                        foreach (ParserExpression pe in ParserMap[parserState])
                        {
                            string methodName = pe.Method.Method.Name;
                            Logger.LogDebug("Parser:  {0}.{1}[{2}], {3}", parserState, methodName, pe.ID, pe.Regex.ToString());
                        }
                    }
                }
            }
            foreach (string message in messages)
            {
                // The result is ignored, so a message that no expression matches is dropped, apart
                // from the NotMatched debug line.
                ParseMessage(message);
            }
        }


    }
}
