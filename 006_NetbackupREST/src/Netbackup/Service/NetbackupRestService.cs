namespace Netbackup.Service { }
