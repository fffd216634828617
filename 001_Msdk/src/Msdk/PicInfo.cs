/*
 * Describes a picture by its path, orientation code and hash, and ToString names the orientation.
 */
using UnityEngine;

namespace Msdk
{
	public class PicInfo
	{
		public string picPath; 
		public int screenDir; //图片的方向,OrientationEnum.O_SENSOR,OrientationEnum.O_PORTRAIT,OrientationEnum.O_LANDSCAPE
		public string hashValue;

		public PicInfo()
		{
			this.screenDir = 0;
		}

		public string _picPath {
			get {
				return this.picPath;
			}
			set {
				this.picPath = value;
			}
		}

		public string _hashValue {
			get {
				return this.hashValue;
			}
			set {
				this.hashValue = value;
			}
		}

		public int _screenDir {
			get {
				return this.screenDir;
			}
			set {
				this.screenDir = value;
			}
		}

		public override string ToString(){
			string tmp = string.Empty;
			// Code 2 maps to LANDSCAPE and 1 to PORTRAIT. Every other value, including the
			// constructor's default 0, prints SENSOR, so a code of 5 also shows SENSOR.
			if (this.screenDir == 2) {
				tmp = "LANDSCAPE";
			} else if (this.screenDir == 1) {
				tmp = "PORTRAIT";
			} else {
				tmp = "SENSOR";
			}
			return "PicUrl:" + this.picPath + "; ScreenDir: " + tmp + "; PicHash: " + this.hashValue;
		}
	}

}
