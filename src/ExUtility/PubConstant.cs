using System.Configuration;
namespace BralaRia.ClassManager.ExUtility
{
	/// <summary>
    /// 数据库连接字符串
    /// </summary>
	public class PubConstant
	{
		/// <summary>
		/// 得到调用程序配置文件(App.config 或 Web.config)中该实例名的连接字符串
		/// </summary>
		public static string GetConnectionString(string InstanceName)
		{
			return ConfigurationManager.ConnectionStrings[InstanceName].ConnectionString;
		}
	}
}
