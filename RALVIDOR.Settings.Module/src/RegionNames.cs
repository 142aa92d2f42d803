using RALVIDOR.Infrastructure;

namespace RALVIDOR.Settings.Module
{
    /// <summary>
    /// 定义Region常量
    /// </summary>
    public class RegionNames : Infrastructure.RegionNames
    {
        /// <summary>
        /// 网络设置视图
        /// </summary>
        public const string NetworkConfigTab = "Settings_NetworkConfigRegion";
        /// <summary>
        /// 多向场参数设置
        /// </summary>
        public const string MultiFieldConfigTab = "Settings_MultiFieldConfigRegion";
        /// <summary>
        /// 硬件参数配置视图
        /// </summary>
        public const string HardwareConfigTab = "Settings_HardwareConfigRegion";
        /// <summary>
        /// 远程备份视图
        /// </summary>
        public const string BackupConfigTab = "Settings_BackupConfigRegion";
        /// <summary>
        /// 数据同步视图
        /// </summary>
        public const string SyncConfigTab = "Settings_SyncConfigRegion";
        /// <summary>
        /// 通用数据设置视图
        /// </summary>
        public const string DataConfigTab = "Settings_DataConfigRegion";
    }
}
