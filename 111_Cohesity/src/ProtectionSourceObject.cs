/*
 * Describes one protection source: an id, a name, a start time value, an environment string, and
 * one property per source kind, each typed as its own ProtectionSourceData subclass. Because all
 * those slots share that base type, the object can be passed to ProtectionSourceData.Get with a
 * list of property names, which returns the first slot that is set without any switch over kinds.
 * Nothing in this class ties the Environment string to which slot is filled, or prevents several
 * slots from being set at once.
 */
namespace Cohesity
{
  public class ProtectionSourceObject
  {
    public long Id { get; set; }
    public string Name { get; set; }
    public long StartedTimeUsecs { get; set; }
    public string Environment { get; set; }
    /// <summary>
    /// These property names are what ProtectionSourceData.Get looks up by reflection, so renaming
    /// one silently breaks any name list passed there; Get then skips the name and returns null if
    /// nothing else matches.
    /// </summary>
    public AcropolisProtectionSource AcropolisProtectionSource { get; set; }
    public AdProtectionSource AdProtectionSource { get; set; }
    public AwsProtectionSource AwsProtectionSource { get; set; }
    public AzureProtectionSource AzureProtectionSource { get; set; }
    public CassandraProtectionSource CassandraProtectionSource { get; set; }
    public CouchbaseProtectionSource CouchbaseProtectionSource { get; set; }
    public ElastifileProtectionSource ElastifileProtectionSource { get; set; }
    public ExchangeProtectionSource ExchangeProtectionSource { get; set; }
    public FlashBladeProtectionSource FlashBladeProtectionSource { get; set; }
    public GcpProtectionSource GcpProtectionSource { get; set; }
    public GpfsProtectionSource GpfsProtectionSource { get; set; }
    public HbaseProtectionSource HbaseProtectionSource { get; set; }
    public HdfsProtectionSource HdfsProtectionSource { get; set; }
    public HiveProtectionSource HiveProtectionSource { get; set; }
    public HyperFlexProtectionSource HyperFlexProtectionSource { get; set; }
    public HypervProtectionSource HypervProtectionSource { get; set; }
    public IbmFlashSystemProtectionSource IbmFlashSystemProtectionSource { get; set; }
    public IsilonProtectionSource IsilonProtectionSource { get; set; }
    public KubernetesProtectionSource KubernetesProtectionSource { get; set; }
    public KvmProtectionSource KvmProtectionSource { get; set; }
    public MongodbProtectionSource MongodbProtectionSource { get; set; }
    public NasProtectionSource NasProtectionSource { get; set; }
    public NetappProtectionSource NetappProtectionSource { get; set; }
    public NimbleProtectionSource NimbleProtectionSource { get; set; }
    public Office365ProtectionSource Office365ProtectionSource { get; set; }
    public OracleProtectionSource OracleProtectionSource { get; set; }
    public PhysicalProtectionSource PhysicalProtectionSource { get; set; }
    public PureProtectionSource PureProtectionSource { get; set; }
    public SfdcProtectionSource SfdcProtectionSource { get; set; }
    public SqlProtectionSource SqlProtectionSource { get; set; }
    public UdaProtectionSource UdaProtectionSource { get; set; }
    public ViewProtectionSource ViewProtectionSource { get; set; }
    public VmWareProtectionSource VmWareProtectionSource { get; set; }
  }
}
