/*
 * Keeps a list of named events, each holding one multicast Event_CallBack, so listeners can be
 * added, removed and fired by event name. Adding to a name that already exists combines the
 * delegates, and removing the last listener drops the entry. Dispose walks the list backwards, so
 * removing entries never shifts ones not yet visited.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseVo
{

	private List<EventArg> callbackList = new List<EventArg>();
	///注册事件侦听
	public void AddEventListener(string eventName, Event_CallBack listener) {
		EventArg arg = callbackList.Find(a => a.ArgName == eventName);
		if (arg == null) {
			arg = new EventArg();
			arg.ArgName = eventName;
			arg.CallBack = listener;
			callbackList.Add(arg);
		}
		else {
			arg.CallBack += listener;
		}
	}
	///移除事件侦听
	public void RemoveEventListener(string eventName, Event_CallBack listener) {
		EventArg arg = callbackList.Find(a => a.ArgName == eventName);
		if (arg != null) {
			arg.CallBack -= listener;
			if (arg.CallBack == null) {
				callbackList.Remove(arg);
			}
		}
	}

	///派发事件消息(需要参数)
	public void DispatchEvent(string eventName, object sender = null) {
		EventArg arg = callbackList.Find(a => a.ArgName == eventName);
		if (arg != null) {
			// Every listener registered under the name runs with the same sender; a name with no
			// entry does nothing.
			arg.CallBack(sender);
		}

	}

	///移除所有带此对象注册的侦听
	public void Dispose() {
		for (int i = callbackList.Count-1; i >= 0 ;i-- ) {
			RemoveEventListener(callbackList[i].ArgName, callbackList[i].CallBack);
		}
	}
}
