/*
 * Captures one VPG at a snapshot time and turns it into repository rows. The constructor resolves
 * the numeric status through ZertoDataCollector.VpgStatusMap, falling back to "Unrecognized Status
 * Code" plus the number. GetManagedState then emits one DrState, and GetManagedStateData emits six
 * DrStateData rows; all of them use the VPG identifier as their group key.
 */
using System;
using System.Collections.Generic;
using Selrifen.ManagedAPI;
namespace Zerto
{
    /// <summary>
    /// This object is used to capture the VPG RPO status at a point in time.
    /// </summary>
    public class ZertoVpgStatus
    {
        private Vpg _vpg;
        public Vpg Vpg
        {
            get { return _vpg; }
        }

        private DateTime _snapshotDate;
        public DateTime SnapshotDate
        {
            get { return _snapshotDate; }
        }
        private string _vpgRpoStatus;
        public string VpgRpoStatus
        {
            get { return _vpgRpoStatus; }
        }
        public override string ToString()
        {
            // Single-line text that the collector logs, with RPO values given in seconds.
            string ret = "VPG RPO STATUS: VPG[" + _vpg.VpgName +
            "] VpgIdentifier[" + _vpg.VpgIdentifier+
            "] RPO Status[" + _vpgRpoStatus +
            "] " + String.Format("Organization[{0}], ActualRPO[{1} s], ", _vpg.OrganizationName, _vpg.ActualRPO) +
            String.Format("ConfiguredRpoSeconds[{0} s], RPO StatusCode[{1}], ", _vpg.ConfiguredRpoSeconds, _vpg.Status) +
            "LastTest[" + _vpg.LastTest + "]";
            return ret;
        }
        public ZertoVpgStatus(Vpg vpg, DateTime snapshotDate)
        {
            _vpg = vpg;
            _snapshotDate = snapshotDate;
            // Look up the descriptive value in our map.
            if (ZertoDataCollector.VpgStatusMap.ContainsKey(_vpg.Status))
            {
                _vpgRpoStatus = ZertoDataCollector.VpgStatusMap[_vpg.Status];
            }
            else
            {
                // An unknown code is kept as text, so code 99 gives "Unrecognized Status Code 99"
                // and the VPG is not dropped.
                _vpgRpoStatus = String.Format("Unrecognized Status Code {0}", _vpg.Status);
            }
        }

        public DrState GetManagedState()
        {
            // StateType is the fixed tag VPG_RPO. The time is the snapshot time converted by
            // SelrifenUtils.ToSelrifenDate.
            DrState state = new DrState()
            {
                StateType = "VPG_RPO",
                StateGroupKey = Vpg.VpgIdentifier,
                StateTimeUtc = SelrifenUtils.ToSelrifenDate(this.SnapshotDate),
                Description = this.Vpg.VpgName
            };
            return state;
        }
        public List<DrStateData> GetManagedStateData()
        {
            // Builds six rows, one per key, each grouped by VpgIdentifier. Numeric values are
            // stored as their plain text form.
            List<DrStateData> stateData = new List<DrStateData>();
            DrStateData item;

            // VpgRpoStatus
            item = new DrStateData();
            item.StateGroupKey = Vpg.VpgIdentifier;
            item.DrStateKey = "VpgRpoStatus";
            item.DrStateValue = VpgRpoStatus;
            stateData.Add(item);

            // VpgName
            item = new DrStateData();
            item.StateGroupKey = Vpg.VpgIdentifier;
            item.DrStateKey = "VpgName";
            item.DrStateValue = Vpg.VpgName;
            stateData.Add(item);

            // VpgActualRPOSeconds
            item = new DrStateData();
            item.StateGroupKey = Vpg.VpgIdentifier;
            item.DrStateKey = "VpgActualRPOSeconds";
            item.DrStateValue = String.Format("{0}", Vpg.ActualRPO);
            stateData.Add(item);

            // VpgConfiguredRPOSeconds
            item = new DrStateData();
            item.StateGroupKey = Vpg.VpgIdentifier;
            item.DrStateKey = "VpgConfiguredRPOSeconds";
            item.DrStateValue = String.Format("{0}", Vpg.ConfiguredRpoSeconds);
            stateData.Add(item);

            // VpgStatusCode
            item = new DrStateData();
            item.StateGroupKey = Vpg.VpgIdentifier;
            item.DrStateKey = "VpgStatusCode";
            item.DrStateValue = String.Format("{0}", Vpg.Status);
            stateData.Add(item);

            // LastTest
            item = new DrStateData();
            item.StateGroupKey = Vpg.VpgIdentifier;
            item.DrStateKey = "LastTest";
            // A null LastTest is stored as an empty string.
            item.DrStateValue = Vpg.LastTest ?? "";
            stateData.Add(item);

            return stateData;
        }
    }
}
