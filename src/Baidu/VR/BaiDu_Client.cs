/*
 * Socket client that reports the inherited debug flag, ignores process-destroy requests and uses
 * the running process name as its package name.
 */
using UnityEngine;
using System.Diagnostics;

namespace Baidu.VR{
	/// <summary>
	/// 相关客户端基础设施
	/// </summary>
	public class BaiDu_Client : SocketClient{
		public override bool IsDebug(){
			return debug;
		}

		public override void destroyCurrentProcess(){
		}

		/// 获取当前进程的名称
		public override string getPackageName(){
			return Process.GetCurrentProcess().ProcessName;
		}


	}
}
