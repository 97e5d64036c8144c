using System;
using System.Linq;
using Microsoft.Win32;
using System.Management;

namespace RepairOfficeVersion
{
   internal class Program
   {
      private static void Main(string[] args)
      {
         WriteReg(@"Microsoft\Office\14.0\Common\InstallRoot", @"C:\Program Files (x86)\Microsoft Office\Office14\");
      }

      private static void WriteReg(string subKey, string content)
      {
         try
         {
            // On 64-bit Windows the 32-bit Office settings live under Wow6432Node, so the path is
            // built explicitly instead of relying on registry redirection.
            var regKey = Is64BitOperatingSystem() ? @"SOFTWARE\Wow6432Node\" : @"SOFTWARE\";
            regKey += subKey;
            var baseKey = Registry.LocalMachine;
            // Opening with write access first keeps an existing key; CreateSubKey runs only when
            // it is absent. Both need administrator rights on HKLM; a failure is written to the
            // error output and the tool exits with code 1.
            var key = baseKey.OpenSubKey(regKey, true) ?? baseKey.CreateSubKey(regKey);

            if (key == null)
            {
               return;
            }

            key.SetValue("path", content);
         }
         catch (Exception e)
         {
            Console.Error.WriteLine(e.Message);
            Environment.ExitCode = 1;
         }
      }

      public static bool Is64BitOperatingSystem()
      {
         // 检查操作系统是否为64位
         string addressWidth = string.Empty;

         // 创建一个连接选项对象
         var options = new ConnectionOptions();

         // 创建一个管理范围对象，指定计算机名和连接选项
         var scope = new ManagementScope("//localhost", options);

         // 创建一个对象查询，指定要查询的WMI类和属性
         var query = new ObjectQuery("select AddressWidth from Win32_Processor");

         // 创建一个管理对象搜索器，用管理范围和对象查询
         var searcher = new ManagementObjectSearcher(scope, query);

         // 使用搜索器执行查询，并遍历结果集
         foreach (var obj in searcher.Get())
         {
            // 将结果对象转换为管理对象
            var managementObject = (ManagementObject)obj;

            // 获取AddressWidth属性的值
            addressWidth = managementObject["AddressWidth"].ToString();
         }

         // Only the last processor row returned is kept; if the query yields no rows the width
         // stays empty and the result is false, so the non-Wow6432Node path is used.
         return addressWidth == "64";
      }
   }
}
