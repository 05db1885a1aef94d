/*
 * Asks the update server for the latest version of this product and partner, saves the answer in
 * the app configuration and notifies listeners. Check builds the request address from
 * configuration and may attach the proxy-authentication callback. Only when the status is
 * successful and the body deserializes does it copy the fields into AppConfig.Version, save them
 * and raise VersionCheckCompleted.
 */
using System;
using System.Net;
using Domain.Enums;
using Domain.Http;
using Domain.Configuration;
using Newtonsoft.Json;
using Common.Logging;
using Common.Models;
using Domain.EventClasses;
using Domain.Configuration.Constants;
using Domain.Models;

namespace UI.Services
{
	public class VersionCheckService
	{
		/// <summary>
		/// When set, this is attached to the connection's ProxyAuthRequired event before the
		/// request; when null, no handler is attached.
		/// </summary>
		public Func<bool> ProxyAuthRequired;

		public event EventHandler VersionCheckCompleted;
		
		public bool Check(out VersionModel result)
		{
			result = null;
			var versionCheckUrl = string.Format("{0}{1}/{2}", AppConfig.Cloud.UpdateServerBaseUrl, AppConfig.Global.ProductId, AppConfig.Global.PartnerId);

			ResponseObject responseObject;

			using (var connection = ConnectionChecker.Connect())
			{
				if (ProxyAuthRequired != null)
				{
					connection.ProxyAuthRequired += ProxyAuthRequired;
				}				

				Logger.Debug("Sending version check requst to update server...");
				responseObject = connection.GetData(versionCheckUrl);
				Logger.Debug(
					"Response received from update server. HttpStatusCode: {0} Response: {1}",
					responseObject.StatusCode,
					responseObject.StringResponseAsUTF8);
			}
			
			// The response is read after the connection is disposed; an error status returns false
			// with result still null.
			if (!responseObject.IsSuccessStatusCode)
			{
				Logger.Error(
					"Update server responded with an error code. Version check has been cancelled. HttpStatusCode: {0}, Response: {1}",
					responseObject.StatusCode,
					responseObject.StringResponseAsUTF8);
				return false;
			}

			result = JsonConvert.DeserializeObject<VersionModel>(responseObject.StringResponseAsUTF8);

			// A null deserialization result counts as failure and leaves the configuration
			// unchanged.
			if(result == null)
			{
				Logger.Error("Could not deserialize version result");
				return false;
			}

			Logger.Debug("Version check completed successfuly.");
			AppConfig.Version.Forced = result.Forced;
			AppConfig.Version.LatestVersion = result.LatestVersion;
			AppConfig.Version.SetupUrl = result.SetupUrl;
			AppConfig.Version.SetupToken = result.SetupToken;
			AppConfig.Version.Params = result.Params;
			AppConfig.Update();

			// Listeners are notified only after AppConfig.Update, with null event args.
			VersionCheckCompletedEvent();
			return true;
		}

		public virtual void VersionCheckCompletedEvent(EventArgs args = null)
		{
			if (VersionCheckCompleted != null)
			{
				VersionCheckCompleted(this, args);
			}
		}
	}
}
