/*
 * Declares the calls used to reach the SnapCenter API: a POST with an object body or a GET with
 * string key-value parameters. Each returns a T, which must be a class with a parameterless
 * constructor.
 */
using System;
using System.Collections.Generic;

namespace NetAppSnapCenter.Api
{
    public interface ISnapCenterRequestManager
    {
        Uri BaseAddress { get; set; }
        T ExecutePostRequest<T>(string methodUrl, object requestParams, bool isAuthRequired = true, Dictionary<string, string> defaultHeaders = null) where T : class, new();
        T ExecuteGetRequest<T>(string methodUrl, Dictionary<string, string> requestParams, bool isAuthRequired = true, Dictionary<string, string> defaultHeaders = null) where T : class, new();
    }
}
