/*
 * Wraps a list of NoticeInfo entries, reachable both as the field and through the _notice_list
 * property.
 */
using System.Collections.Generic;

namespace Msdk{
	public class NoticeInfoList
	{

		public List<NoticeInfo> list = new List<NoticeInfo>();

		public NoticeInfoList()
		{
			
		}

		public List<NoticeInfo> _notice_list {
			get { return this.list; }
			set { this.list = value; }
		}


	}
}
