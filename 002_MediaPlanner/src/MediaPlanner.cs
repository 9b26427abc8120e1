/*
 * Exposes a plug-in entry point under fixed GUIDs: the component implements the interface
 * explicitly and forwards each call to one control it creates at construction, so callers reach
 * the control only through the interface.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Resources;
using Dspot_Plugin;

namespace MediaPlanner
{
	[GuidAttribute("61304808-4112-4bc3-AC28-64EADE91FD58")]
	public class MediaPlannerComponent : MediaPlannerInterface 
	{
		/// <summary>
		/// Created in the constructor and never replaced, so every interface call reaches the same
		/// control instance.
		/// </summary>
		MediaPlannerControl control;

		public MediaPlannerComponent()
		{
			control = new MediaPlannerControl();
		}

		void MediaPlannerInterface.Initialize(IntPtr parentWindow, string dbConnectionString, int userId, int langId , ISolrovanCallbackInterface dsptCBT)
		{
			control.Initialize(parentWindow, dbConnectionString, userId, langId,dsptCBT);
		}

		string MediaPlannerInterface.GetVersion()
		{
			return control.GetVersion();
		}
		
		void MediaPlannerInterface.SetWindowPosition(int left, int top, int width, int height)
		{
			// The four values pass straight to SetBounds, which takes position then size in the
			// same order.
			control.SetBounds(left, top, width, height);
		}

		void MediaPlannerInterface.SetSettingsNode(IDSSettingsNode node)
		{
			control.SetSettingsNode(node);
		}

		bool MediaPlannerInterface.Destroy(IntPtr parentWindow)
		{
			return control.Destroy(parentWindow);
		}
		
		/// <summary>
		/// Returns the control's answer unchanged; the component adds no check of its own before
		/// Destroy.
		/// </summary>
		bool MediaPlannerInterface.CanDestroy(IntPtr parentWindow)
		{
			return control.CanDestroy(parentWindow);
		}
	}
	[GuidAttribute("33B0DEB9-7D38-4bf8-B7CF-E495E579B81E")]
	public interface MediaPlannerInterface
	{
		void Initialize(IntPtr parentWindow, string dbConnectionString, int userId, int langId, ISolrovanCallbackInterface dsptCBT);
		string GetVersion();
		void SetWindowPosition(int left, int top, int width, int height);
		void SetSettingsNode(IDSSettingsNode node);
		bool Destroy(IntPtr parentWindow);
		bool CanDestroy(IntPtr parentWindow);
	}
}
