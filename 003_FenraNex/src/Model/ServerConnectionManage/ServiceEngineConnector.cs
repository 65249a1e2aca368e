/*
 * Wraps the ServiceEngine singleton behind its own single shared instance, forwarding start and
 * stop calls unchanged.
 */
using System.Windows;
using RealPresenceContent.ServiceEngine;

namespace RealPresenceContent.Model.ServerConnectionManage
{
	public class ServiceEngineConnector
	{
		private static readonly ServiceEngineConnector _instance = new ServiceEngineConnector();
		public static ServiceEngineConnector Instance { get { return _instance; } }

		public bool Start()
		{
			return ServiceEngine.ServiceEngine.Instance.Start();
		}

		/// <summary>
		/// Behaves identically to Start, returning the engine's start result.
		/// </summary>
		public bool SyncStart()
		{
			return Start();
		}

		public void Stop()
		{
			ServiceEngine.ServiceEngine.Instance.Stop();
		}
	}
}
