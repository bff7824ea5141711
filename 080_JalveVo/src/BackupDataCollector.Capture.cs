/*
 * Saves backup data from an HTTP service as files in the given directory. The customer list is
 * fetched and written first, then parsed, and CollectCustomers fills the customer list that drives
 * the second phase. For each customer found, four more resources are fetched by appending the
 * customer id to a base URI, each into its own file. Every request blocks on Wait, so calls run
 * one after another in a fixed order. Each file is created before its request is sent, so an
 * unsuccessful response leaves that file empty.
 */
using Microsoft.CSharp.RuntimeBinder;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Web.Script.Serialization;

namespace JalveVo
{
    partial class BackupDataCollector
    {
        public void WriteCapture(string path)
        {
            // Filled by CollectCustomers only when the list request succeeds; otherwise it stays
            // empty and no per-customer files are written.
            List<Customer> parents = new List<Customer>();
            string uri = customersUri;

            // Passing false for append replaces any file left from an earlier capture rather than
            // adding to it.
            using (StreamWriter writer = new StreamWriter(Path.Combine(path, customerFileName), false))
            {
                using (var response = _client.GetAsync(uri))
                {
                    // Blocking here keeps the method synchronous; a transport failure surfaces
                    // from Wait as an AggregateException and stops the whole capture.
                    response.Wait();
                    using (var content = response.Result.Content.ReadAsStringAsync())
                    {
                        content.Wait();
                        string res = content.Result;
                        // The body is read whatever the status, but only a successful response is
                        // saved and parsed, so error pages never reach the file or
                        // CollectCustomers.
                        if (response.Result.IsSuccessStatusCode)
                        {
                            writer.WriteLine(res);
                            // JavaScriptSerializer returns untyped dictionaries and arrays, and
                            // the dynamic value lets CollectCustomers be chosen at run time.
                            dynamic m = _serializer.DeserializeObject(res);
                            CollectCustomers(m, ref parents);
                        }
                    }
                }
            }
            foreach (Customer customer in parents)
            {
                // For a customer with Id 42, the request goes to advancedserverUri followed by
                // "42", and the file name is "42" followed by advancedserverFileName.
                uri = advancedserverUri + customer.Id.ToString();
                string customerFile = customer.Id.ToString() + advancedserverFileName;
                using (StreamWriter writer = new StreamWriter(Path.Combine(path, customerFile), false))
                {
                    using (var response = _client.GetAsync(uri))
                    {
                        response.Wait();
                        using (var content = response.Result.Content.ReadAsStringAsync())
                        {
                            content.Wait();
                            string res = content.Result;
                            if (response.Result.IsSuccessStatusCode)
                            {
                                writer.WriteLine(res);
                            }
                        }
                    }
                }
                // The same fetch-and-save pattern repeats for each resource; only the base URI and
                // file suffix change.
                uri = enhancedserverUri + customer.Id.ToString();
                customerFile = customer.Id.ToString() + enhancedserverFileName;
                using (StreamWriter writer = new StreamWriter(Path.Combine(path, customerFile), false))
                {
                    using (var response = _client.GetAsync(uri))
                    {
                        response.Wait();
                        using (var content = response.Result.Content.ReadAsStringAsync())
                        {
                            content.Wait();
                            string res = content.Result;
                            if (response.Result.IsSuccessStatusCode)
                            {
                                writer.WriteLine(res);
                            }
                        }
                    }
                }
                uri = backuphistoryUri + customer.Id.ToString();
                customerFile = customer.Id.ToString() + backuphistoryFileName;
                using (StreamWriter writer = new StreamWriter(Path.Combine(path, customerFile), false))
                {
                    using (var response = _client.GetAsync(uri))
                    {
                        response.Wait();
                        using (var content = response.Result.Content.ReadAsStringAsync())
                        {
                            content.Wait();
                            string res = content.Result;
                            if (response.Result.IsSuccessStatusCode)
                            {
                                writer.WriteLine(res);
                            }
                        }
                    }
                }
                // As with the other per-customer files, a failed request here still leaves an
                // empty file behind.
                uri = restoreUri + customer.Id.ToString();
                customerFile = customer.Id.ToString() + restoreFileName;
                using (StreamWriter writer = new StreamWriter(Path.Combine(path, customerFile), false))
                {
                    using (var response = _client.GetAsync(uri))
                    {
                        response.Wait();
                        using (var content = response.Result.Content.ReadAsStringAsync())
                        {
                            content.Wait();
                            string res = content.Result;
                            if (response.Result.IsSuccessStatusCode)
                            {
                                writer.WriteLine(res);
                            }
                        }
                    }
                }
                
            }
        }

    }
}
