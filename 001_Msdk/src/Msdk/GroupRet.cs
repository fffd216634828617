/*
 * Holds a callback result with an error code and QQ group details. ParseJson maps it from JSON,
 * and ToString flattens it to text by appending the group info's own ToString after the base text.
 */
using System;
using UnityEngine;
using LitJson;

namespace Msdk
{
	public class GroupRet : CallbackRet
	{
		public int errorCode = 0;
		public QQGroupInfo mGroupInfo = new QQGroupInfo();

		public GroupRet() : base()
		{}

		public int _errorCode {
			get {
				return this.errorCode;
			}

			set {
				this.errorCode = value;
			}
		}

		public QQGroupInfo _mGroupInfo {
			get {
				return this.mGroupInfo;
			}

			set {
				this.mGroupInfo = value;
			}
		}
			
		/// <summary>
		/// On any mapping exception the error is logged and null is returned, so callers must check
		/// for null.
		/// </summary>
		public static new GroupRet ParseJson(string json)
		{
			try {
				return JsonMapper.ToObject<GroupRet>(json);
			} catch (Exception e) {
				Debug.Log("errro:"+e.Message+"\n"+e.StackTrace);
			}
			return null;
		}

		public override string ToString ()
		{
			string result = string.Empty;
			if (this != null)
			{
				result = base.ToString();
				result += "errorCode: " + this.errorCode + ";";

				if (mGroupInfo != null)
				{
					result += "mGroupInfo: " +  this.mGroupInfo.ToString()   + ";";
				}
				else
				{
					result = "no GroupInfo";
				}
			}
			return result;
		}
	}
}
