/*
 * Runs a public method of this handler named by the last URL segment, binds its parameters from
 * the request, and writes the result as JSON wrapped under "d" or as raw text. BeginProcessRequest
 * finds and binds the method. A plain method runs on a thread-pool thread and leaves its result or
 * exception in a ScriptingAsyncResult, while a method found by the "Begin" prefix is called
 * directly with the callback and state appended. EndProcessRequest finds the method again from the
 * same URL to choose the output format, and calls a matching "End" method when the result did not
 * come from this handler. ProcessRequest runs the same pair synchronously by blocking on a
 * semaphore.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using System.IO;
using System.Security.Principal;
using System.Reflection;
using System.Web.Services;
using Resources;
using System.Threading;
using System.Web.SessionState;
using Exceptions = Resources.Exceptions;
using System.Runtime.Serialization;

namespace TormeVan
{
    /// <summary>
    /// Methods are looked up with GetType().GetMethod, so any public method whose name equals a URL
    /// segment is a candidate. The WebMethod attribute checks below decide whether it may be
    /// invoked.
    /// </summary>
    public class ScriptingWebService : IHttpAsyncHandler
    {
        #region IHttpAsyncHandler Members

        public IAsyncResult BeginProcessRequest(HttpContext context, AsyncCallback cb, object extraData)
        {
            // Only the final segment names the method: a URL ending in
            // /ScriptingWebService.ashx/GetItems yields "GetItems". GetMethod(string) throws
            // AmbiguousMatchException if that name is overloaded.
            string path = context.Request.Url.Segments[context.Request.Url.Segments.Length - 1];
            MethodInfo mi = GetType().GetMethod(path);
            List<object> paramVals = new List<object>();

            bool isAsyncMethod = false;
            Dictionary<string, object> rdic = null;
            JavaScriptSerializer ser = new JavaScriptSerializer();

            // With no method of the exact name, the asynchronous pattern is tried, e.g. segment
            // "Export" looks for "BeginExport".
            if (null == mi)
            {
                isAsyncMethod = true;
                mi = GetType().GetMethod("Begin" + path);

                if (null == mi)
                {
                    throw new MissingMethodException("Method " + path + " not found.");
                }
            }

            ParameterInfo[] pis = mi.GetParameters();

            // Binding source follows the attributes. HtmlMethod takes form fields, and
            // RequestObject deserializes the whole body into the first parameter. Otherwise the
            // body is a JSON object of named arguments, or the uploaded files.
            if (mi.GetCustomAttributes(typeof(HtmlMethodAttribute), true).Length == 1)
            {
                rdic = new Dictionary<string, object>();

                foreach (string key in context.Request.Form.Keys)
                {
                    rdic[key] = context.Request.Form[key];
                }
            }
            else if (mi.GetCustomAttributes(typeof(RequestObjectAttribute), true).Length == 1)
            {
                // The whole body is deserialized into the first parameter's type, so at least one
                // parameter is required. A second string parameter also receives the raw JSON.
                // rdic stays null here, so the named binding below is skipped.
                string json = new StreamReader(HttpContext.Current.Request.InputStream).ReadToEnd();

                if (pis.Length < 1)
                {
                    throw new MissingMethodException("Method " + path + " not found.");
                }

                object requestObj = ser.Deserialize(json, pis[0].ParameterType);
                paramVals.Add(requestObj);

                if (pis.Length > 1 && typeof(string).IsAssignableFrom(pis[1].ParameterType))
                {
                    paramVals.Add(json);
                }
            }
            else
            {
                // Determine content type (multipart/form-data for file uploads)
                string contentType = context?.Request?.ContentType ?? "";
                // Files are bound only for a multipart content type with at least one file. The
                // dictionary then holds only the key "files", and other parameters follow the
                // missing-name rules below.
                if (!string.IsNullOrEmpty(contentType) && contentType.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase)
                    && HttpContext.Current?.Request?.Files != null && HttpContext.Current.Request.Files.Count > 0)
                {
                    // For multipart/form-data with files, pass the uploaded files
                    rdic = new Dictionary<string, object>() { { "files", HttpContext.Current.Request.Files } };
                }
                else
                {
                    // Default: JSON/text input (application/json, text/plain, etc.)
                    var json = new StreamReader(HttpContext.Current.Request.InputStream).ReadToEnd();
                    // The body must be a JSON object, and its top-level keys are matched to
                    // parameter names.
                    rdic = ser.Deserialize<Dictionary<string, object>>(json);

                    if (rdic == null)
                    {
                        // for empty request
                        rdic = new Dictionary<string, object>();
                    }
                }
            }

            // ConvertToType<T>(object) is fetched once and made concrete per parameter with
            // MakeGenericMethod, so a runtime Type drives the generic conversion of each loosely
            // typed JSON value.
            MethodInfo convertToTypeMethod = ser.GetType().GetMethod("ConvertToType", new Type[] { typeof(object) });

            if (!isAsyncMethod)
            {
                // A synchronous method must carry WebMethod exactly once, or it is reported as not
                // found, the same as an unknown name. ProcessRequest, for example, lacks it and is
                // rejected.
                if (mi.GetCustomAttributes(typeof(WebMethodAttribute), true).Length != 1)
                {
                    throw new MissingMethodException("Method " + path + " not found.");
                }

                // Parameters are bound by name in declaration order. A name absent from the
                // request adds a null argument instead of failing.
                if (null != rdic)
                {
                    foreach (ParameterInfo pi in pis)
                    {
                        if (!rdic.ContainsKey(pi.Name))
                        {
                            paramVals.Add(null);
                            continue;
                        }

                        MethodInfo gmi = convertToTypeMethod.MakeGenericMethod(new Type[] { pi.ParameterType });

                        // A parameter named SavedReport, in any case, must arrive as a JSON object
                        // with both datetime keys. A value that does not parse, including null or
                        // empty, becomes the current local time as yyyy-MM-dd HH:mm:ss.FFF, where
                        // FFF drops trailing zeros. A missing key or a non-object value throws
                        // here, before any work is queued.
                        if (string.Compare(pi.Name, "SavedReport", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            Dictionary<string, object> savedReport = (Dictionary<string, object>)rdic[pi.Name];

                            //Attach current time for empty(in case of New Favorite) FromDateTime and ToDateTime
                            if (!DateTime.TryParse((string)savedReport["savedreport_start_datetime"], out _))
                                savedReport["savedreport_start_datetime"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.FFF");

                            if (!DateTime.TryParse((string)savedReport["savedreport_end_datetime"], out _))
                                savedReport["savedreport_end_datetime"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.FFF");
                        }

                        // Mono's serializer can't turn an object holding objects into a Hashtable and gives inner arrays as ArrayList:
                        // the object is read again as .NET hands it over (inner objects as dictionaries, arrays as object[]).
                        paramVals.Add(pi.ParameterType == typeof(System.Collections.Hashtable) && rdic[pi.Name] is System.Collections.IDictionary
                            ? new System.Collections.Hashtable((System.Collections.IDictionary)ser.DeserializeObject(ser.Serialize(rdic[pi.Name])))
                            : gmi.Invoke(ser, new object[] { rdic[pi.Name] }));
                    }
                }

                // The result carries the request context and the caller's state, so the worker
                // thread and EndProcessRequest can reach them.
                ScriptingAsyncResult sar = new ScriptingAsyncResult();
                sar.Context = HttpContext.Current;
                sar.AsyncState = extraData;
                // Captured on the request thread and reassigned on the worker, so the invoked
                // method sees the request's principal and HttpContext.Current.
                IPrincipal curPrincipal = Thread.CurrentPrincipal;

                ThreadPool.QueueUserWorkItem((obj) =>
                {
                    Thread.CurrentPrincipal = curPrincipal;
                    HttpContext.Current = sar.Context;
                    WindowsImpersonationContext imp = null;

                    // Impersonation applies only to a non-anonymous Windows identity. It is undone
                    // after the callback, so the callback also runs impersonated.
                    if (curPrincipal.Identity is WindowsIdentity && !(curPrincipal.Identity as WindowsIdentity).IsAnonymous)
                    {
                        imp = (curPrincipal.Identity as WindowsIdentity).Impersonate();
                    }

                    try
                    {
                        // Exceptions become the result instead of propagating, and a
                        // TargetInvocationException is unwrapped to the method's own exception.
                        // EndProcessRequest turns any Exception result into a 500 response.
                        var methodResult = mi.Invoke(this, paramVals.ToArray());

                        sar.Result = methodResult;
                    }
                    catch (TargetInvocationException ex)
                    {
                        sar.Result = ex.InnerException;
                    }
                    catch (Exception ex)
                    {
                        sar.Result = ex;
                    }

                    // Result and IsCompleted are set before the callback runs, so ProcessRequest's
                    // released thread finds the finished result.
                    sar.IsCompleted = true;
                    AsyncCallback callback = (AsyncCallback)obj;
                    if (null != callback)
                    {
                        callback(sar);
                    }

                    if (null != imp)
                    {
                        imp.Undo();
                    };
                }, cb);
                // Returned at once, usually before the work item has run.
                return sar;
            }
            else
            {
                if (mi.GetCustomAttributes(typeof(WebMethodAttribute), true).Length != 1)
                {
                    throw new MissingMethodException("Method " + path + " not found.");
                }

                // An asynchronous web method must return IAsyncResult and end with (AsyncCallback,
                // object). BeginExport(string name, AsyncCallback cb, object state) binds name
                // from the request and receives this handler's callback and state.
                if (mi.ReturnType != typeof(IAsyncResult))
                {
                    throw new MissingMethodException("Method " + path + " not found.");
                }

                if (pis.Length < 2)
                {
                    throw new MissingMethodException("Method " + path + " not found.");
                }

                if (pis[pis.Length - 2].ParameterType != typeof(AsyncCallback) || pis[pis.Length - 1].ParameterType != typeof(object))
                {
                    throw new MissingMethodException("Method " + path + " not found.");
                }

                if (null != rdic)
                {
                    // Only the leading parameters come from the request. Here a missing name
                    // throws ArgumentException instead of binding null.
                    for (int i = 0; i < pis.Length - 2; i++)
                    {
                        var pi = pis[i];

                        if (!rdic.ContainsKey(pi.Name))
                        {
                            throw new ArgumentException("Missing method parameter: " + pi.Name);
                        }

                        MethodInfo gmi = convertToTypeMethod.MakeGenericMethod(new Type[] { pi.ParameterType });
                        paramVals.Add(gmi.Invoke(ser, new object[] { rdic[pi.Name] }));
                    }
                }
                else if (pis.Length != paramVals.Count + 2)
                {
                    // Without a dictionary, the one or two values bound from a request object plus
                    // the two trailing parameters must account for every parameter.
                    throw new MissingMethodException("Method " + path + " not found.");
                }

                paramVals.Add(cb);
                paramVals.Add(extraData);
                try
                {
                    // From here the Begin method must complete the request by calling cb.
                    // EndProcessRequest then passes its IAsyncResult to the matching End method.
                    return (IAsyncResult)mi.Invoke(this, paramVals.ToArray());
                }
                catch (TargetInvocationException ex)
                {
                    // If Begin throws, a completed result holding the inner exception is built and
                    // the callback runs at once, so the request still ends on the 500 path.
                    var sar = new ScriptingAsyncResult()
                    {
                        Result = ex.InnerException,
                        CompletedSynchronously = true,
                        IsCompleted = true,
                        Context = context,
                        AsyncState = extraData,
                        AsyncWaitHandle = null
                    };
                    cb(sar);
                    return sar;
                }
            }
        }

        /// <summary>
        /// Finds the method from the current request's URL again, so HttpContext.Current must be
        /// the same request that BeginProcessRequest handled.
        /// </summary>
        public void EndProcessRequest(IAsyncResult result)
        {
            JavaScriptSerializer ser = new JavaScriptSerializer();
            // int.MaxValue lifts the serializer's length limit, so large results are not rejected.
            ser.MaxJsonLength = int.MaxValue;

            // Need to be able to serialize Exception object but to JSON as just a string
            // using the ExtensionDataObjectJavaScriptConverter implementation
            // as the Exception object will be treated as a DataContract
            // object with no constructors registered.
            ser.RegisterConverters(new[] { new ExtensionDataObjectJavaScriptConverter() });
            object o = null;
            MethodInfo mi;

            // BeginProcessRequest builds a ScriptingAsyncResult for plain methods and for a Begin
            // method that threw, so Result already holds the value or exception. mi is found only
            // to read its attributes.
            if (result is ScriptingAsyncResult)
            {
                string path = HttpContext.Current.Request.Url.Segments[HttpContext.Current.Request.Url.Segments.Length - 1];
                mi = GetType().GetMethod(path) ?? GetType().GetMethod("Begin" + path);
                o = (result as ScriptingAsyncResult).Result;
            }
            else
            {
                // Otherwise the Begin method's result goes to "End" plus the segment, which must
                // be a web method taking exactly that one IAsyncResult. If it does not qualify, o
                // stays null.
                string path = "End" + HttpContext.Current.Request.Url.Segments[HttpContext.Current.Request.Url.Segments.Length - 1];
                mi = GetType().GetMethod(path);

                ParameterInfo[] pis = mi.GetParameters();

                if (null != mi && mi.GetCustomAttributes(typeof(WebMethodAttribute), true).Length == 1 &&
                    pis.Length == 1 && pis[0].ParameterType == typeof(IAsyncResult))
                {
                    o = mi.Invoke(this, new object[] { result });
                }
            }

            // On the asynchronous path this reads the End method's attributes, not the Begin
            // method's. HTML methods write the value or the exception message as plain text.
            if (mi.GetCustomAttributes(typeof(HtmlMethodAttribute), true).Length == 1)
            {
                if (o is Exception)
                {
                    // JavaScript serializer does not need to be used since we aren't serializing it as a DataContract object
                    HttpContext.Current.Response.Write((o as Exception).Message);
                }
                else
                {
                    HttpContext.Current.Response.Write(o);
                }
            }
            else
            {
                // JSON methods wrap the result under "d": a method returning 5 writes {"d":5}.
                Dictionary<string, object> wrapper = new Dictionary<string, object>();

                // Errors will be returned with server error, no need to serialize exceptions here.
                if (!(o is Exception))
                {
                    wrapper["d"] = o;
                    HttpContext.Current.Response.Write(ser.Serialize(wrapper));
                }
            }

            // Any exception result sets status 500, with the exception's type name as the status
            // description, e.g. "ArgumentException".
            if (o is Exception)
            {
                try
                {
                    // Need the status code and message to return a proper error on the
                    // client side and not an OPTION request in Cross-Domain scenarios.
                    // DO NOT serialize the exception
                    HttpContext.Current.Response.StatusCode = 500;
                    HttpContext.Current.Response.StatusDescription = o.GetType().Name;
                    HttpContext.Current.Response.Write((o as Exception).Message);
                }
                catch { }
            }
        }

        /// <summary>
        /// False means ASP.NET creates a new handler instance for each request.
        /// </summary>
        public bool IsReusable
        {
            get { return false; }
        }

        #endregion

        /// <summary>
        /// Synchronous entry point. The semaphore (initial count 0, maximum 1) goes in as extraData
        /// and comes back as AsyncState, and the completion callback releases it. WaitOne then
        /// unblocks, and EndProcessRequest writes the response.
        /// </summary>
        public void ProcessRequest(HttpContext context)
        {
            Semaphore sem = new Semaphore(0, 1);
            IAsyncResult result = BeginProcessRequest(context, r =>
            {
                Semaphore waitHandle = (Semaphore)r.AsyncState;

                if (null != waitHandle)
                {
                    waitHandle.Release();
                }
            }, sem);
            sem.WaitOne();
            EndProcessRequest(result);
        }

        /// <summary>
        /// Serialize returns null for every ExtensionDataObject, so its contents are not walked.
        /// Deserializing such a value is not supported.
        /// </summary>
        public class ExtensionDataObjectJavaScriptConverter : JavaScriptConverter
        {
            public override IEnumerable<Type> SupportedTypes
            {
                get
                {
                    yield return typeof(System.Runtime.Serialization.ExtensionDataObject);
                }
            }

            public override IDictionary<string, object> Serialize(object obj, JavaScriptSerializer serializer)
            {
                // DO NOT serialize the exception - dangerous in case of information-leak - Stackoverflow etc.
                return null;
            }

            public override object Deserialize(IDictionary<string, object> dictionary, Type type, JavaScriptSerializer serializer)
            {
                throw new NotSupportedException();
            }
        }
    }
}
