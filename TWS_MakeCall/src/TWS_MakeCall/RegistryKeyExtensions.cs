/*
 * Registry helpers that walk a key path, opening each level writable and creating it when missing,
 * and that set or remove a key's default value; Program uses them for all its handler
 * registration.
 */
using Microsoft.Win32;
using System.Linq;

namespace TWS_MakeCall
{
    /// <summary>
    /// 注册表扩展
    /// </summary>
    public static class RegistryKeyExtensions
    {

        /// <summary>
        /// 获得子节点, 如果不存在会自动创建
        /// </summary>
        public static RegistryKey GetSubKey(this RegistryKey registryKey, string name)
        {
            // Opening with writable true is what lets callers set and delete values on the
            // returned key.
            var subKey = registryKey.OpenSubKey(name, true);
            if (subKey == null)
                subKey = registryKey.CreateSubKey(name, RegistryKeyPermissionCheck.ReadWriteSubTree);
            return subKey;
        }

        /// <summary>
        /// 递归获取子节点
        /// </summary>
        public static RegistryKey GetSubKey(this RegistryKey registryKey, params string[] names)
        {
            // names must hold at least one element; ("tel","shell","open","command") yields
            // tel\shell\open\command, creating each absent level.
            var subKey = registryKey.GetSubKey(names[0]);
            foreach (var name in names.Skip(1))
            {
                subKey = subKey.GetSubKey(name);
            }

            return subKey;
        }

        /// <summary>
        /// 设置默认值，注册表编辑器上显示为（默认）
        /// </summary>
        public static void SetDefaultValue(this RegistryKey registryKey, string value)
        {
            registryKey.SetValue("", value);
        }

        /// <summary>
        /// 删除默认值，注册表编辑器上显示为（默认）
        /// </summary>
        public static void DeleteDefaultValue(this RegistryKey registryKey)
        {
            registryKey.DeleteValue("", false);
        }
    }
}
