using UnityEngine;

using BraviVik.SAM;
#if UNITY_ANDROID
using JsonFx.Json;
#endif

public class RequestObject {
	public string cmd = string.Empty;
	public string url = string.Empty;
	public object data;
	public bool isComp;
	public RequestComplete onReqComplete;
	public bool isAsync;
	
	public RequestObject(string _cmd , string _url, object _data, bool _comp, RequestComplete reqComplete, bool _async) {
		cmd = _cmd;
		url = _url;
		data = _data;
		isComp = _comp;
		onReqComplete = reqComplete;
		isAsync = _async;
	}	
}

public class RequestLogObject {
	public string cmd = string.Empty;
	public string url = string.Empty;
	public object data;
	public bool isComp;
	
	public RequestLogObject(string _cmd , string _url, object _data, bool _comp) {
		cmd = _cmd;
		url = _url;
		data = _data;
		isComp = _comp;
	}	
}
