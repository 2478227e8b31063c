/*
 * Holds one named server variable whose value starts as a supplied default and is then replaced by
 * a remote API call that returns a value option. The constructor stores the default and raises the
 * change path, then posts a request through the shared AzureSerivceClient singleton carrying the
 * name, catalog, upper-cased country code and device ID. The response callback ends every path by
 * calling loadCallback: error text or missing data leave the default in place and pass false. Any
 * exception while parsing or applying the option is logged and also passed as false.
 */
#region Usings

using Assets.Extensions.Argo.AzureService.AzureServices;
using Assets.Extensions.Argo.AzureService.AzureServices.Request;
using Assets.Extensions.Argo.AzureService.AzureServices.Results;
using Assets.ArgoFramework.Scripts.Core.GeoLocations;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.VarServers.Vars;
using ArgoFramework;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

#endregion

namespace Assets.Extensions.Argo.ArgoVarServer.VarServerProvider
{
    public class ArgoTestVar : ILogContext, IServerVar
    {
        /// <summary>
        /// Sent as the request's ApiName; the client hands it to the platform implementation
        /// unchanged.
        /// </summary>
        public static readonly string API_NAME = "Device/GetValueOption";

        private event Action valueChanged;
        /// <summary>
        /// The Synchronized attribute locks on this instance for each add and remove; raising the
        /// event in changeValue takes no lock.
        /// </summary>
        public event Action ValueChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { valueChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { valueChanged -= value; }
        }

        /// <summary>
        /// Null until a response has been parsed into valueOption, and also when the name was empty
        /// and no request was sent.
        /// </summary>
        public string ValueGeo
        {
            get { return valueOption == null ? null : valueOption.GeoLocation; }
        }

        public string ValueName
        {
            get { return valueOption == null ? null : valueOption.VarValueName; }
        }

        public string Value
        {
            get { return value; }
        }

        /// <summary>
        /// Stays null while the request is pending or after any failed response.
        /// </summary>
        public ArgoTestVarValueOption ValueOption
        {
            get { return valueOption; }
        }

        private readonly string name;
        private string value;
        private ArgoTestVarValueOption valueOption;

        internal ArgoTestVar(string name, string defaultValue, IArgoVarServerSettings settings,
                             Action<bool> loadCallback)
        {
            // An empty or null name stops construction here: no request is sent, loadCallback is
            // never called, and Value stays null.
            if (string.IsNullOrEmpty(name))
            {
                return;
            }

            this.name = name;
            value = defaultValue;

            // No handler can be subscribed yet because no caller holds this instance, so this call
            // in effect only logs the default.
            changeValue(value);

            // Sent last so that name and value are set before the response callback can read them.
            callValue(settings, loadCallback);
        }

        private void callValue(IArgoVarServerSettings settings, Action<bool> loadCallback)
        {
            AzureApiRequest apiRequest;
            {
                var req = new AzureApiRequest();
                req.ApiName = API_NAME;
                req.HttpMethod = HttpMethod.POST;
                {
                    var param = new Dictionary<string, string>();
                    param.Add(("varName"), name);
                    param.Add(("version"), settings.GetArgoAzureCatalog());
                    param.Add(("geo"), GeoLocation.CountryCode.ToUpper());
                    param.Add(("deviceID"), DeviceHelper.GetDeviceID());
                    req.Parameters = param;
                }
                apiRequest = req;
            }

            // The lambda runs only when the client completes this request; if the client has no
            // implementation, InvokeApi does nothing and loadCallback is never called.
            Singleton<AzureSerivceClient>.Instance.InvokeApi(apiRequest,
                                                            apiResult =>
                                                            {
                                                                // Error text from the service takes priority over
                                                                // any data that came with it.
                                                                if (!string.IsNullOrEmpty(apiResult.Error))
                                                                {
                                                                    DebugController.LogError(apiResult.Error);
                                                                    loadCallback(false);
                                                                    return;
                                                                }

                                                                if (apiResult.Data == null)
                                                                {
                                                                    DebugController.LogError("Error! ArgoTestVar<" + name +
                                                                        ">.callValue(): empty service responce (value remains the same as default)");
                                                                    loadCallback(false);
                                                                    return;
                                                                }

                                                                try
                                                                {
                                                                    // The cast throws if Data is not a string-keyed
                                                                    // dictionary, and that exception is caught below and
                                                                    // reported as false.
                                                                    valueOption = new ArgoTestVarValueOption((Dictionary<string, object>)apiResult.Data);
                                                                    changeValue(valueOption.VarValue);

                                                                    loadCallback(true);
                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    DebugController.LogError("Error! ArgoTestVar<" + name +
                                                                        ">.callValue(): " + ex.Message +
                                                                        " | " + ex.StackTrace);

                                                                    loadCallback(false);
                                                                }
                                                            });
        }

        private void changeValue(string source)
        {
            value = source;
            DebugController.Log(GetType(), string.Format("{0} change value to \n{1}", name, value));

            if (valueChanged != null)
            {
                valueChanged();
            }
        }
    }
}
