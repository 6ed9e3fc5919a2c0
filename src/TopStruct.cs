/*
 * A serializable list of entries, each holding a time and a uid string.
 */
using UnityEngine;
using System;

[Serializable]
public class TopStruct {
	public TopItemStruct[] top;
	[Serializable]
	public struct TopItemStruct {
		public string time;
		public string uid;
	}
}
