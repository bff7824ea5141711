/*
 * Builds the OpenText SOCKS client configuration from the SOCKS servers and rules held in the
 * business and data layers, and can also read such a configuration back into those layers.
 * ApplySocksRules loads servers and rules and narrows them to one request's host node when asked.
 * It then stops running client processes, writes a fresh INI-format profile in the working
 * directory, copies it to the settings path found in the registry and starts the client again.
 * ImportOpenTextConfig walks the numbered server and rule sections of an existing profile and
 * stores each one through the data layer. The nested IniFile wraps the Win32 private profile
 * functions used in both directions.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using System.Text;
using System.Runtime.InteropServices;

using Entities;
using BLL;
using DAL;
using Common.Enums;

namespace TalbeLix
{
    public static class SocksConfugurationHelper
    {
        private static void TraceLog(string logMessage)
        {
            TalbeLixTrace.TraceSource.TraceInformation(DateTime.Now.ToString() + ": " + logMessage);
            Console.WriteLine(DateTime.Now.ToString() + ": " + logMessage);
        }
        /// <summary>
        /// The name is relative, so the generated profile is written to, and copied from, the
        /// process's current working directory.
        /// </summary>
        static string OpenTextConfigFileName = "SelrifenOpenTextConfiguration.cscp";

        /// <summary>
        /// Sections are numbered from 1 by appending the index to these prefixes, e.g. "HumSocks -
        /// Servers - Server 1". Writing produces consecutive numbers, and importing stops at the
        /// first missing number.
        /// </summary>
        static string ServerSectionPrefix = "HumSocks - Servers - Server ";
        static string RuleSectionPrefix = "HumSocks - Rules - Rule ";
        /// <summary>
        /// Process name without extension; it is used to find running client processes and, with
        /// ".exe" appended, to build the path of the executable to start.
        /// </summary>
        static string OpenTextClientExeName = "HumCSCConsole";

        public static void ApplySocksRules(int requestId)
        {
            List<SocksServer> socksServers = SocksServerBLL.GetSocksServerList();
            TraceLog("ALL Socks Server count is: " + socksServers.Count);

            List<SocksRule> socksRules = SocksRuleDAL.Instance.GetSocksRuleList();
            TraceLog("ALL Socks Rules count is: " + socksRules.Count);

            // For a specific request, a rule is kept only when its backup server is on the
            // request's host node, and a SOCKS server is kept only when a kept rule lists it.
            // Example: with rules on servers 5 and 7 and only 7 on the host node, only the rules
            // for 7 remain, along with the SOCKS servers those rules reference.
            if (requestId != -1)
            {
                Request request = RequestBLL.GetRequestById(requestId);

                var backupServerIds = socksRules.Select(sr => sr.ServerId).Distinct().ToList();
                TraceLog("Backup servers affected by all rules count: " + backupServerIds.Count);

                // A null result from the data layer is treated as an empty list, which leaves no
                // rules and no servers after filtering.
                var backupServerList = ServerDAL.Instance.GetServersByIds(backupServerIds.ToArray()) ?? new List<Server>();

                // backupServerIds is reused to hold only the ids of the backup servers that are on
                // the request's host node.
                backupServerIds = backupServerList.Where(bs => bs.HostNodeId == request.HostNodeId).Select(bs => bs.Id.Value).ToList();
                TraceLog(string.Format("Backup servers affected by rules for host node id {0}, count: {1}", request.HostNodeId, backupServerIds.Count));

                socksRules = socksRules.Where(sr => backupServerIds.Contains(sr.ServerId)).ToList();
                TraceLog(string.Format("SOCKS Rules for host node id {0}, count: {1}", request.HostNodeId, socksRules.Count));

                var socksServerWithRulesIds = socksRules.SelectMany(sr => sr.SocksServerIds).ToList();
                TraceLog(string.Format("SOCKS Servers with SOCKS rules attached for host node id {0}, count: {1}", request.HostNodeId, socksRules.Count));
                socksServers = socksServers.Where(ss => socksServerWithRulesIds.Contains(ss.Id)).ToList();
            }

            // 1. End OpenText SOCKS Client process
            StopOpenTextApplication();

            // 2. Create OpenText SOCKS Client Configuration file (xml .cscp)
            CreateOpenTextConfigurationFile(socksServers, socksRules);

            // 3. Copy client generated file to SOCKS Client configuration folder 
            // Grab OpenText settings
            RegistryKey openTextKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Open Text\SOCKS Client\");
            // first look in local machine location
            if (openTextKey == null)
            {
                // When the default registry view finds nothing, the 64-bit view of HKLM is tried
                // explicitly; this matters when a 32-bit process runs on 64-bit Windows and its
                // registry reads are redirected.
                openTextKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                openTextKey = openTextKey.OpenSubKey(@"SOFTWARE\Open Text\SOCKS Client\");
            }
            // we can't find OpenText, stop
            if (openTextKey == null)
            {
                throw new ApplicationException("Could not find OpenText registry key");
            }

            // SettingsFile gives the destination path, and File.Copy with overwrite set to true
            // replaces any profile already there.
            string openTextConfigPath = openTextKey.GetValue("SettingsFile") as string;

            // Copy file to OpenText
            File.Copy(OpenTextConfigFileName, openTextConfigPath, true);

            // The client is restarted only after the new profile is in place, so it loads the new
            // rules on start.
            StartOpenTextApplication(openTextKey);
        }

        private static void StartOpenTextApplication(RegistryKey openTextKey)
        {
            // InstallDir from the same registry key gives the folder of the client executable.
            string appFilePath = Path.Combine(openTextKey.GetValue("InstallDir") as string, OpenTextClientExeName + ".exe");
            TraceLog("Starting OpenText Client");
            Process openTextProcess = new Process();
            openTextProcess.StartInfo.FileName = appFilePath;
            openTextProcess.StartInfo.WindowStyle = ProcessWindowStyle.Minimized;
            // The client is started minimized and left running; this method does not wait for it.
            if (openTextProcess.Start())
            {
                TraceLog("OpenText Client was successfully started");
            }
            else
            {
                TraceLog("OpenText Client start failed, exit code:" + openTextProcess.ExitCode);
            }
        }

        /// <summary>
        /// The previous profile is deleted first because WritePrivateProfileString only adds or
        /// replaces keys, so without the delete, sections left over from an earlier, longer server
        /// or rule list would survive.
        /// </summary>
        private static void CreateOpenTextConfigurationFile(List<SocksServer> socksServers, List<SocksRule> socksRules)
        {
            TraceLog("Recreating OpenText Client config");

            if (System.IO.File.Exists(OpenTextConfigFileName))
                System.IO.File.Delete(OpenTextConfigFileName);

            var file = new IniFile(OpenTextConfigFileName);

            // The general, server and rule header sections hold fixed values; each server and each
            // rule then gets its own numbered section.
            string sectionName = "HumSocks - General";
            file.Write(sectionName, "ProfileVersion", "2");

            sectionName = "HumSocks - Servers";
            file.Write(sectionName, "LoadBalancing", "0");

            sectionName = "HumSocks - Rules";
            file.Write(sectionName, "Action", "1");

            for (int i = 0; i < socksServers.Count; i++)
            {
                sectionName = ServerSectionPrefix + (i + 1);
                SocksServer server = socksServers[i];
                file.Write(sectionName, "Enable", "1");
                file.Write(sectionName, "Name", server.Description);
                // The Guid is written in braces and upper case; rules refer to servers through
                // this same string.
                file.Write(sectionName, "ID", server.Guid.ToString("B").ToUpper());
                file.Write(sectionName, "IPAddress", server.Address);
                file.Write(sectionName, "Port", server.Port.ToString());
                // Enum values are stored as their integer codes, which ImportOpenTextConfig casts
                // back to the same enum types.
                file.Write(sectionName, "Type", ((int)server.Type).ToString());
                file.Write(sectionName, "RemoteDNS", ((int)server.DnsResolutionType).ToString());
                file.Write(sectionName, "AuthenticationType", ((int)server.AuthenticationType).ToString());
                file.Write(sectionName, "KerberosProtectionLevel", "0");
                file.Write(sectionName, "KerberosUseLoggedInCredentials", "1");
                file.Write(sectionName, "HttpProxyUseSocksServerIPAddress", "1");
                file.Write(sectionName, "HttpProxyPort", "8080");
                file.Write(sectionName, "HttpProxyRefreshTime", "0");
            }

            for (int i = 0; i < socksRules.Count; i++)
            {
                sectionName = RuleSectionPrefix + (i + 1);
                SocksRule rule = socksRules[i];
                file.Write(sectionName, "Enable", "1");
                file.Write(sectionName, "Type", "1");
                file.Write(sectionName, "Action", "0");
                // The rule's ServerName becomes the section Name, which ImportOpenTextConfig later
                // splits on '/' into an address and a mask.
                file.Write(sectionName, "Name", rule.ServerName);
                file.Write(sectionName, "StartPort", rule.PortRangeMin.ToString());
                if (rule.PortRangeMax == 65535 
                    && rule.PortRangeMin == 0)
                {
                    //Full default port range, end port is written as 0
                    file.Write(sectionName, "EndPort", "0");
                }
                else
                {
                    file.Write(sectionName, "EndPort", rule.PortRangeMax.ToString());

                }
                file.Write(sectionName, "LookupType", "0");
                // Each SOCKS server id on the rule is mapped to the Guid string of the matching
                // server in the list being written, so every referenced id must be present in
                // socksServers or First throws InvalidOperationException. Several ids are joined
                // with commas, e.g. "{A},{B}".
                List<string> openTextServerId = new List<string>();
                foreach (var socksServerId in rule.SocksServerIds)
                {
                    openTextServerId.Add(socksServers.First(ss => ss.Id == socksServerId).Guid.ToString("B").ToUpper());
                }
                file.Write(sectionName, "ProxyServerID", string.Join(",", openTextServerId));
            }

            TraceLog("OpenText Client config was recreated");
        }

        private static void StopOpenTextApplication()
        {
            TraceLog("Stopping OpenText Client");
            // Every process with the client's name is killed and waited for before the new profile
            // is written, so none is still running with the old rules.
            foreach (Process openTextProcessWithOldRules in Process.GetProcessesByName(OpenTextClientExeName))
            {
                Process processToKill = Process.GetProcessById(openTextProcessWithOldRules.Id);
                processToKill.Kill();
                processToKill.WaitForExit();
            }
            TraceLog("OpenText Client was stopped");
        }

        /// <summary>
        /// Servers are read first, then rules. Each loop starts at section 1 and stops at the first
        /// section whose key reads back empty, since a missing section or key returns the empty
        /// default from IniFile.Read.
        /// </summary>
        public static void ImportOpenTextConfig(string configFilePath)
        {
            var file = new IniFile(configFilePath);
            string sectionName = "";
            int count = 0;
            while (true)
            {
                sectionName = ServerSectionPrefix + (count + 1);
                if (file.Read(sectionName, "IPAddress") == string.Empty)
                {
                    break;
                }

                var newSocksServer = new SocksServer();
                // Guid.Parse accepts the braced format written by CreateOpenTextConfigurationFile.
                // A malformed ID, port or type code throws and ends the rest of the import.
                newSocksServer.Guid = Guid.Parse( file.Read(sectionName, "ID"));
                newSocksServer.Address = file.Read(sectionName, "IPAddress");
                newSocksServer.Description = file.Read(sectionName, "Name");
                newSocksServer.Port = int.Parse(file.Read(sectionName, "Port"));
                newSocksServer.Type = (ESocksServerType)int.Parse(file.Read(sectionName, "Type"));
                newSocksServer.DnsResolutionType = (ESocksServerDnsResolutionType)int.Parse(file.Read(sectionName, "RemoteDNS"));
                newSocksServer.AuthenticationType = (ESocksServerAuthenticationType)int.Parse(file.Read(sectionName, "AuthenticationType"));

                SocksServerDAL.Instance.AddImported(newSocksServer);
                count++;
            }

            count = 0;
            while (true)
            {
                sectionName = RuleSectionPrefix + (count + 1);
                if (file.Read(sectionName, "Name") == string.Empty)
                {
                    break;
                }
                var netNetworkCidr = file.Read(sectionName, "Name").Split('/');

                var serverAddress = netNetworkCidr[0];
                var serverMask = 32;
                if (netNetworkCidr.Length == 2)
                {
                    serverMask = int.Parse(netNetworkCidr[1]);
                }


                var startPort = int.Parse(file.Read(sectionName, "StartPort"));
                // EndPort is passed on exactly as read, so a stored 0 reaches AddImported as 0.
                var endtPort = int.Parse(file.Read(sectionName, "EndPort"));

                // ProxyServerID is split on commas and each part is parsed as a Guid; these are
                // the server references handed to the data layer with the rule.
                var serverids = file.Read(sectionName, "ProxyServerID").Split(',').Select(it => Guid.Parse(it)).ToList();

                SocksRuleDAL.Instance.AddImported(serverAddress, serverMask, serverids, startPort, endtPort);
                count++;
            }

        }

        /// <summary>
        /// Thin wrapper over the Win32 private profile (INI) API, bound to one file path.
        /// </summary>
        class IniFile
        {
            string Path;

            [DllImport("kernel32", CharSet = CharSet.Unicode)]
            static extern long WritePrivateProfileString(string Section, string Key, string Value, string FilePath);

            [DllImport("kernel32", CharSet = CharSet.Unicode)]
            static extern int GetPrivateProfileString(string Section, string Key, string Default, StringBuilder RetVal, int Size, string FilePath);

            public IniFile(string iniPath)
            {
                // The path is made absolute at construction because the profile functions look up
                // a bare file name in the Windows directory rather than in the working directory.
                Path = new FileInfo(iniPath).FullName.ToString();
            }

            public void Write( string section,string key, string value)
            {
                WritePrivateProfileString(section, key, value, this.Path);
            }

            public string Read( string section, string key)
            {
                // Values are read into a 1024-character buffer, so longer values come back
                // truncated, and a missing key yields the empty default.
                var RetVal = new StringBuilder(1024);
                GetPrivateProfileString(section, key, "", RetVal, 1024, Path);
                return RetVal.ToString();
            }
        }
    }
}
