/*
 * Holds a SOCKS rule for a server and port range, and turns the comma-separated SOCKS server id
 * list into integers as the value is assigned.
 */
using Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Entities
{
    public class SocksRule
    {
        public SocksRule()
        {
            ServerIds = new List<int>();
        }
        [FieldName("rule_id")]
        public int Id { get; set; }
        /// <summary>
        /// Has no FieldName tag, and the constructor makes it an empty list. SocksServerIds and
        /// SocksServerGuids, by contrast, stay null until assigned.
        /// </summary>
        public List<int> ServerIds { get; set; }
        [FieldName("server_id")]
        public int ServerId { get; set; }
        [FieldName("ServerName")]
        public string ServerName { get; set; }
        [FieldName("rule_group_id")]
        public int? RuleGroupId { get; set; }
        [FieldName("port_range_min")]
        public int PortRangeMin { get; set; }
        [FieldName("port_range_max")]
        public int PortRangeMax { get; set; }
        private string _socksServerIdsCsv;
        [FieldName("SocksServerIdsCsv")]
        public string SocksServerIdsCsv
        {
            get
            {
                return _socksServerIdsCsv;
            }
            private set
            {
                _socksServerIdsCsv = value;
                // Rebuilds SocksServerIds on every assignment, e.g. "4,9" gives [4, 9]. A null
                // value, an empty string or any non-numeric piece makes Split or int.Parse throw.
                this.SocksServerIds = value.Split(',').Select(it => int.Parse(it)).ToList();
            }
        }
        public List<int> SocksServerIds { get; set; }

        public List<Guid> SocksServerGuids { get; set; }
    }
}
