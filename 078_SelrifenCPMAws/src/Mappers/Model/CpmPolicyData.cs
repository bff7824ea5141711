/*
 * Bundles one protection policy with its list of targets, marked serializable.
 */
using Selrifen.CPMAws.Api.Model;
using System;
using System.Collections.Generic;

namespace Selrifen.CPMAws.Mappers.Model
{
    [Serializable]
    public class CpmPolicyData
    {
        public ProtectionPolicy Policy { get; set; }
        public List<CpmPolicyTarget> Targets { get; set; }
    }
}
