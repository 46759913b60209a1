// Stands in for the FK device command SDK's FKConfig namespace: where the SDK finds its database
// (the site's master database) and the tables it queues commands in.
namespace FKConfig
{
    public static class FKDatabase
    {
        public const string ConnectionStringName = "SqlConnFkWeb";
        public const string CmdTrans = "tbl_fkcmd_trans";
        public const string CmdParam = "tbl_fkcmd_trans_cmd_param";
        public const string DeviceStatus = "tbl_fkdevice_status";
    }
}
