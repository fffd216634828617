/*
 * Holds a share callback result with one extra-info string. ParseJson maps it from JSON and logs
 * and returns null on failure.
 */
using UnityEngine;
using System;
using LitJson;

namespace Msdk {
	public class ShareRet : CallbackRet
	{
		public string extInfo = string.Empty;

		public ShareRet() : base()
		{}

		public string _extInfo {
			get {
				return this.extInfo;
			}

			set {
				this.extInfo = value;
			}
		}

		public static new ShareRet ParseJson(string json)
		{
			try {
				return JsonMapper.ToObject<ShareRet>(json);
			} catch (Exception e) {
				Debug.Log("errro:"+e.Message+"\n"+e.StackTrace);
			}
			return null;
		}

		public override string ToString ()
		{
			// Appends extInfo after the base text.
			return base.ToString() + "; extInfo: " + this.extInfo;
		}
	}
}
