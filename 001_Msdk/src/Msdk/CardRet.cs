/*
 * Holds a callback result with an open id, a card list string and a list of key/value extras.
 * ParseJson builds it from JSON and ToString turns it into a log line. Each public field has an
 * underscore-named property that reads and writes that same field.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

namespace Msdk{
	public class CardRet : CallbackRet
	{
		public string open_id = string.Empty;
		public string wx_card_list = string.Empty;
		public List<KVPair> extInfo = new List<KVPair>();

		public CardRet() : base()
		{}

		public string _open_Id {
			get {
				return this.open_id;
			}

			set {
				this.open_id = value;
			}
		}

		public string _wx_card_list {
			get {
				return this.wx_card_list;
			}

			set {
				this.wx_card_list = value;
			}
		}

		public List<KVPair> _extInfo {
			get {
				return this.extInfo;
			}

			set {
				this.extInfo = value;
			}
		}

		/// <summary>
		/// Returns null instead of throwing when LitJson cannot map the text, after logging the
		/// message and stack trace.
		/// </summary>
		public static new CardRet ParseJson(string json)
		{
			try {
				return JsonMapper.ToObject<CardRet>(json);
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
				result += "open_id: " + this.open_id + ";";
				result += "wx_card_list: " + this.wx_card_list + ";";
				if (this.extInfo != null) {
					foreach (var item in extInfo) {
						// Pairs are appended with no separator between them.
						result += "key:" + item.key + "value:" + item.value;
					}
				}
				else {
					result = "no GroupInfo";
				}
			}
			return result;
		}
	}
}
