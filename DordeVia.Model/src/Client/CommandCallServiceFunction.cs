using ZalmeRix.Model.Client;
using ZalmeRix.Model.Server;
using Newtonsoft.Json;
using System;

namespace DordeVia.Model.Client
{
    /// <summary>
    /// Subclasses turn their own class name into the function name, so the class name is part of
    /// the wire protocol.
    /// </summary>
    public abstract class CommandCallServiceFunction : ClientCommand
    {
        public CommandCallServiceFunction(EventHandler receiveResponseEventAction = null) : base(receiveResponseEventAction: receiveResponseEventAction)
        {
            CommandName = "CallServiceFunction";
        }

        /// <summary>
        /// 序列化为CallServiceFunction，调用指定service及function
        /// </summary>
        protected void GenerateData(ServiceName serviceName, int serviceVersion, object functionParams = null)
        {
            // The "Command" prefix is removed, for example CommandGetInfo becomes "GetInfo".
            String functionName = this.GetType().Name;
            if (functionName.StartsWith("Command"))
            {
                functionName = functionName.Remove(0, 7);
            }

            // Add throws if it is called twice on the same command, since "Data" would already be
            // present.
            _attachedContent.Add("Data", new CallServiceFunctionData(functionName, serviceName, serviceVersion, functionParams));
        }
    }

    //==============================================================================

    public class CallServiceFunctionResponseData : IServerResponseData
    {
        public string Payload { get; set; }
    }

    public class CallServiceFunctionData
    {
        private ServiceName _serviceName;
        private string _functionParams;
        private Object _functionParamsObject;

        public string FunctionName { get; private set; }

        public string ServiceName
        {
            get { return _serviceName.ToString(); }
        }

        public int ServiceVersion { get; private set; }

        /// <summary>
        /// Computed once and cached: null gives an empty string, a string passes through unchanged,
        /// and any other object becomes JSON.
        /// </summary>
        public string FunctionParams
        {
            get
            {
                if (_functionParams == null)
                {
                    if (_functionParamsObject == null)
                    {
                        _functionParams = string.Empty;
                    }
                    else if (_functionParamsObject.GetType() == typeof(string))
                    {
                        _functionParams = _functionParamsObject as string;
                    }
                    else
                    {
                        _functionParams = Newtonsoft.Json.JsonConvert.SerializeObject(_functionParamsObject);
                    }
                }

                return _functionParams;
            }
        }

        public CallServiceFunctionData(string functionName, ServiceName serviceName, int serviceVersion, object functionParams)
        {
            FunctionName = functionName;
            _serviceName = serviceName;
            ServiceVersion = serviceVersion;
            _functionParamsObject = functionParams;
        }
    }

    /// <summary>
    /// 调用指定serivce中function后的返回值
    /// </summary>
    public class CommandCallServiceFunctionResponseData : IServerResponseData
    {
        public String Payload { get; set; }
    }
}
