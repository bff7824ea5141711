# Writes the Veeam PowerShell captures of TestData/Veeam (powershell-b.sql, -ip, -p): sqlite3 scripts of the
# capture store (captureData rows) the PowerShell path plays back, one row a phase tag, each the phase's output
# lines as a DataContract string[]. Usage: python3 make-powershell-captures.py b > powershell-b.sql
# Writes a CaptureUtil capture (captureData rows) of the Veeam PowerShell phases as a sqlite3 script.
import sys
from xml.sax.saxutils import escape
NS='xmlns="http://schemas.microsoft.com/2003/10/Serialization/Arrays" xmlns:i="http://www.w3.org/2001/XMLSchema-instance"'
def arr(lines):
    if not lines: return '<ArrayOfstring %s />' % NS
    return '<ArrayOfstring %s>%s</ArrayOfstring>' % (NS, ''.join('<string>%s</string>' % escape(l) for l in lines))
REPO='88888888-0000-0000-0000-000000000001'; JOB='33333333-0000-0000-0000-000000000001'
S1='66666666-0000-0000-0000-000000000001'; S2='66666666-0000-0000-0000-000000000002'
jline='|'.join(['J','Daily VMs',REPO,'Daily','False',JOB,'0','Cycles','14','','','','','Everyday','True','01:00:00','Daily VMs','14','Optimal','True','Increment','','Backup','VMware','EVmware','Backup','VMware Backup','Daily VMs.vbm','LinuxLocal'])
phases = {
 'b': [
  ('init.helpers', []), ('import', []), ('connect', []),
  ('version', ['V|12.1.2.172']),
  ('jobs', ['R|%s|Linux Repo|1|LinuxLocal|0' % REPO, jline]),
  ('sessions', [
    'S|%s|Daily VMs|2024-03-01T01:00:00Z|2024-03-01T01:45:00Z|Stopped|Failed|0|0|2147483648|6442450944|1073741824|100|2|3|1048576|2|0|%s|2147483648' % (S1, REPO),
    'T|%s|77777777-0000-0000-0000-000000000001|vm-app01|vm-app01|vm-app01|esx01.corp|2024-03-01T01:00:00Z|2024-03-01T01:30:00Z|Success|True|2147483648|2147483648|1073741824||501a1b2c-0000-0000-0000-000000000101' % S1,
    'T|%s|77777777-0000-0000-0000-000000000002|vm-db01|vm-db01|vm-db01|esx01.corp|2024-03-01T01:36:00Z|2024-03-01T01:44:00Z|Failed|True|0|4294967296|0|Failed to create VM snapshot|501a1b2c-0000-0000-0000-000000000102' % S1,
    'S|%s|Daily VMs|2024-03-02T01:00:00Z||Working|None|0|0|536870912|2147483648|268435456|25|0|0|524288|1|0|%s|536870912' % (S2, REPO),
    'T|%s|77777777-0000-0000-0000-000000000003|vm-app01|vm-app01|vm-app01|esx01.corp|2024-03-02T01:00:00Z||InProgress|False|536870912|2147483648|268435456||501a1b2c-0000-0000-0000-000000000101' % S2,
  ]),
  ('rp.seed', []),
  ('rp.bytes', ['BZ|%s|vm-app01|2024-03-01T01:30:00Z|1073741824|2147483648|1073741824|2|3|Full' % JOB]),
 ],
}
import base64
b64=lambda x: base64.b64encode(x.encode()).decode()
SCHED='<ScheduleOptions><OptionsDaily><Enabled>true</Enabled><Kind>Everyday</Kind><Time>2024-01-01T01:00:00</Time></OptionsDaily></ScheduleOptions>'
OPTS='<JobOptionsRoot><RetainCycles>14</RetainCycles></JobOptionsRoot>'
phases['ip'] = phases['b'][:6]
phases['p'] = [('policy.init.helpers', []), ('policy.import', []), ('policy.connect', []),
  ('policy.collect', ['V|12.1.2.172',
    '|'.join(['P','Daily VMs','Daily VMs',JOB,JOB,'True',b64(SCHED),b64(OPTS),'vm-app01','vm-app01','Daily VMs','VMware','VMware Backup']),
    '|'.join(['P','Daily VMs','Daily VMs',JOB,JOB,'True',b64(SCHED),b64(OPTS),'vm-db01','vm-db01','Daily VMs','VMware','VMware Backup'])])]
which = sys.argv[1]
print("CREATE TABLE captureData ( id INTEGER PRIMARY KEY AUTOINCREMENT, time TEXT, tag TEXT, data BLOB );")
print("INSERT INTO captureData (time, tag, data) VALUES ('2024-03-02 00:00:00Z', '<start/>', 'Veeam PowerShell plugin, build: 26E34708');")
for tag, lines in phases[which]:
    print("INSERT INTO captureData (time, tag, data) VALUES ('2024-03-02 00:00:00Z', 'PowerShell.%s', '%s');" % (tag, arr(lines).replace("'", "''")))
