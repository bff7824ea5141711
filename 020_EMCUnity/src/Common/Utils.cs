namespace EMCUnity.Common
{
    using Newtonsoft.Json;
    using System;

    public static class Utils
    {
        /// <summary>
        /// Parse a JSON string into an object.
        /// Handles instances where the serialized JSON is found enclosed in double quotes.
        /// </summary>
        /// <typeparam name="T"> represents the type of object to be deserialized from the JSON string.</typeparam>
        /// <param name="json"> The JSON string to be parsed.</param>
        /// <returns>The object to which the JSON string was parsed</returns>
        public static T ParseJson<T>(string json)
        {
            // Check if the JSON string is wrapped in double quotes, and remove them if so
            string jsonStr = json;
            if (jsonStr.StartsWith("\""))
            {
                jsonStr = JsonConvert.DeserializeObject<string>(jsonStr);
            }

            // Parse the JSON string using JsonConvert
            return JsonConvert.DeserializeObject<T>(jsonStr);
        }

        public static void Log(LogType logType, string message, params object[] values)
        {
            if (Environment.GetEnvironmentVariable("ASPNETCORE_ENVIRONMENT") == "Testing")
            {
                if (logType == LogType.Error && values.Length != 0)
                {
                    Console.WriteLine(string.Format(message, values));
                    return;
                }

                Console.WriteLine(message);
                return;
            }

            switch (logType)
            {
                case LogType.DomInfo:
                    Selrifen.ManagedAPI.Logger.LogDomInfo(message, values);
                    break;
                case LogType.Info:
                    Selrifen.ManagedAPI.Logger.LogInfo(message, values);
                    break;
                case LogType.Error:
                    Selrifen.ManagedAPI.Logger.LogError(message, values);
                    break;
            }
        }

        public enum LogType
        {
            DomInfo,
            Info,
            Error
        }
    }
}
